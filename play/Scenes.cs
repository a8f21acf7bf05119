/*
 * Registers a builder for every scene name with the host. It also supplies the placeholder art,
 * sound and object helpers that the builders share, the level's included. Register must run before
 * any scene loads: it resets the host, sets preferences, fixes the random seed, centres the
 * pointer, declares the layers and stores the shared assets, then maps names to builders. Add
 * wraps each builder so that loading a scene first prints its name. Menu scenes put their script
 * on an object named after the script type, next to a MenuSoundsManager.
 */
using System;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Builds each scene that the scripts load, as the editor's scene would: the objects, their
    /// components, the inspector fields and the links between them. Art and sound are blank
    /// placeholders named after their role.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// The full screen is sized from Config's default width and height.
        /// </summary>
        static readonly Rect FullScreen = new Rect(0, 0, Config.SCREEN_DEFAULT_WIDTH, Config.SCREEN_DEFAULT_HEIGHT);
        /// <summary>
        /// The back button rect is shared by the Credits, Help and LevelSelection scenes.
        /// </summary>
        static readonly Rect BackButton = new Rect(20, 400, 150, 60);

        /// <summary>Clears the engine and registers the scenes, the layers and the assets.</summary>
        public static void Register(string prefsFile)
        {
            // Reset comes first, so a repeated Register starts from an empty host.
            Host.Reset();
            // Program passes the first command-line argument here, or null when there is none.
            Host.UsePrefsFile(prefsFile);
            // A fixed seed makes the random choices repeat from run to run, so the same input
            // gives the same output.
            UnityEngine.Random.seed = 1;
            // The pointer starts at the screen centre, for example (400, 240) on an 800 × 480
            // screen.
            Host.Pointer(Screen.width / 2, Screen.height / 2);
            // WallsRaycast must be in this list for Level's NameToLayer call to find it.
            Host.Layers = new[] { "Default", "WallsRaycast" };
            // Assets are keyed by resource path. The menu sounds player is given as a builder, not
            // built here.
            Host.Assets["Prefabs/Other/MenuSoundsPlayer"] = Host.Asset(MenuSoundsPlayerPrefab);
            Host.Assets["Sounds/Zombie/Single/Zombie Bite"] = Sound("Zombie Bite", 0.6f);
            Add("Splash", Splash);
            Add("MainMenu", MainMenu);
            Add("Credits", Credits);
            Add("Help", Help);
            Add("LevelSelection", LevelSelection);
            Add("Intro", Intro);
            Add("Story", Story);
            // Both level names share one builder.
            Add("Level01", Level);
            Add("Level02", Level);
            Add("Score", Score);
        }

        static void Add(string name, Action build)
        {
            // Assigning by key replaces any earlier builder of the same name.
            Host.Scenes[name] = () =>
            {
                // The printed line marks each scene switch in the run's output.
                Console.WriteLine("-- scene " + name);
                build();
            };
        }

        // Placeholders

        internal static Texture2D Art(string role)
        {
            // The texture's name is what GUI.DrawTexture records, so drawn art shows up by role in
            // the look listing.
            return new Texture2D(2, 2) { name = role };
        }

        internal static AudioClip Sound(string role, float seconds)
        {
            // The clip has seconds × 1000 mono samples at 1000 Hz, so it lasts the given time. For
            // example, 0.5 gives 500 samples, or half a second.
            return AudioClip.Create(role, (int)(seconds * 1000), 1, 1000, false);
        }

        internal static GameObject Make(string name, Transform parent, Vector3 position)
        {
            GameObject go = new GameObject(name);
            // The parent is set before localPosition, so the position is relative to the parent;
            // with a null parent it is a world position.
            go.transform.parent = parent;
            go.transform.localPosition = position;
            return go;
        }

        /// <summary>A menu scene's script, with the MenuSoundsManager beside it.</summary>
        static T Menu<T>() where T : Component
        {
            // For example, Menu<MainMenu>() makes an object named "MainMenu".
            GameObject go = new GameObject(typeof(T).Name);
            go.AddComponent<MenuSoundsManager>();
            return go.AddComponent<T>();
        }

        static GameObject MenuSoundsPlayerPrefab()
        {
            // The shared menu music is the player's own source, so that Dispose stops it; the
            // effects sound from a child, out of the music's volume.
            GameObject go = new GameObject("MenuSoundsPlayer");
            AudioSource music = go.AddComponent<AudioSource>();
            music.clip = Sound("MenuMusic", 60);
            music.loop = true;
            go.AddComponent<SetMusicVolumeRatio>();
            // The effects source is a child, so its volume is separate from the music on the root.
            AudioSource sfx = Make("SfxPlayer", go.transform, Vector3.zero).AddComponent<AudioSource>();
            sfx.playOnAwake = false;
            MenuSoundsPlayer player = go.AddComponent<MenuSoundsPlayer>();
            player.SfxPlayer = sfx;
            player.SelectionSound = Sound("Selection", 0.5f);
            player.BackSound = Sound("Back", 0.5f);
            return go;
        }

        // Menus

        static void Splash()
        {
            Splash splash = Menu<Splash>();
            splash.BgShadows = Art("BgShadows");
            splash.BgShadowsPop = Art("BgShadowsPop");
            splash.Title = Art("Title");
            splash.ScreenRect = FullScreen;
            splash.TapToStartRect = new Rect(250, 380, 300, 60);
            splash.TapToStartNormal = Art("TapToStart");
            splash.TapToStartActive = Art("TapToStartActive");
            splash.StartSound = Sound("StartSound", 1);
            DeepBg deepBg = new GameObject("DeepBg").AddComponent<DeepBg>();
            deepBg.Image = Art("DeepBg");
            // The deep background covers the same full-screen rect as the splash.
            deepBg.ImageRect = FullScreen;
            new GameObject("Fps").AddComponent<Fps>();
        }

        static void MainMenu()
        {
            MainMenu menu = Menu<MainMenu>();
            menu.BackgroundRect = FullScreen;
            menu.BackgroundTexture = Art("MainMenuBackground");
            menu.FirstButtonPositionY = 200;
            menu.MenuButtonsSeparationY = 70;
            menu.PlayButtonRect = new Rect(300, 0, 200, 50);
            menu.CreditsButtonRect = new Rect(300, 0, 200, 50);
            menu.HelpButtonRect = new Rect(300, 0, 200, 50);
            RotatingRays rays = new GameObject("RotatingRays").AddComponent<RotatingRays>();
            rays.BgRays = Art("Rays");
            rays.RaysRect = new Rect(100, -160, 600, 600);
            rays.RaysRotSpeed = 10;
            GameObject lights = new GameObject("MenuLights");
            lights.AddComponent<Light>();
            lights.AddComponent<MenuLights>().RotationSpeed = 30;
            new GameObject("InstantQuit").AddComponent<InstantQuit>();
        }

        static void Credits()
        {
            Credits credits = Menu<Credits>();
            credits.CreditsImage = Art("Credits");
            credits.BackButtonRect = BackButton;
        }

        static void Help()
        {
            Help help = Menu<Help>();
            help.HelpImage = Art("Help");
            help.BackButtonRect = BackButton;
        }

        static void LevelSelection()
        {
            LevelSelection selection = Menu<LevelSelection>();
            // These must match names given to Add in Register.
            selection.LevelNames = new[] { "Level01", "Level02" };
            selection.TitleRect = new Rect(250, 20, 300, 50);
            selection.TitleText = "Select a level";
            selection.LevelButtonBasePos = new Vector2(250, 80);
            selection.LevelButtonsSize = new Vector2(300, 60);
            selection.LevelButtonSeparationY = 10;
            selection.BackButtonRect = BackButton;
            selection.BackButtonLabel = "Back";
            selection.BackButtonSceneToLoad = "MainMenu";
            selection.StartSound = Sound("LevelStart", 1);
        }

        static void Intro()
        {
            Intro intro = Menu<Intro>();
            // The normal route runs through Story; skipping jumps straight to Level01.
            intro.LevelToLoadNormal = "Story";
            intro.LevelToLoadSkip = "Level01";
            intro.Image = Art("Intro");
            intro.ImageRect = new Rect(0, 0, 800, 1024);
            intro.MoveSpeed = 200;
            intro.SkipButtonRect = new Rect(660, 420, 120, 40);
        }

        static void Story()
        {
            StorySlides story = Menu<StorySlides>();
            // There is one slide per SlideAppearOption value, and all four arrays below are sized
            // to that count.
            SlideAppearOption[] options = (SlideAppearOption[])Enum.GetValues(typeof(SlideAppearOption));
            story.AppearOptions = options;
            story.SlidesTextures = new Texture2D[options.Length];
            story.AppearDurations = new float[options.Length];
            story.Delays = new float[options.Length];
            for (int i = 0; i < options.Length; i++)
            {
                // Slides are numbered from 1, so index 0 gets "Slide1".
                story.SlidesTextures[i] = Art("Slide" + (i + 1));
                story.AppearDurations[i] = 1;
                story.Delays[i] = 2;
            }
            story.Frame = new Rect(100, 40, 600, 360);
            story.SkipButtonRect = new Rect(660, 420, 120, 40);
            story.BackgroundRect = FullScreen;
            story.BackgroundImage = Art("StoryBackground");
            StoryStillsHelpText help = story.gameObject.AddComponent<StoryStillsHelpText>();
            help.NextHelpRect = new Rect(20, 420, 200, 20);
            help.SkipHelpRect = new Rect(20, 445, 200, 20);
        }

        static void Score()
        {
            // Score is not made with Menu, so no MenuSoundsManager is added beside it.
            Score score = new GameObject("Score").AddComponent<Score>();
            score.LabelBasePosition = new Vector2(200, 20);
            score.LabelsSize = new Vector2(400, 30);
            score.NextButtonRect = new Rect(600, 420, 150, 40);
            score.NextButtonLabel = "Next";
            score.NextButtonSceneToLoad = "LevelSelection";
        }
    }
}
