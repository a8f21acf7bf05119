/*
 * Builds the level scene. A camera is aimed at the hero's start, and a pause manager, a scene
 * manager and looping music are set up. The scene gets the hero, three zombies, four trigger
 * pickups, a see-through wall, a roof with a hidden area under it, the boom box with its HUD, five
 * wave prefabs and a container of one-shot impact effects. Make places an object, Show adds a
 * renderer and Solid adds a box collider, and the other builders are stacked from these three
 * helpers. Prefabs are handed to Host.Asset as builder delegates rather than built here. Level01
 * and Level02 are both registered to this one builder, so they get the same layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The level, seen from above and behind the hero, who starts at the origin. Everything that
    /// pausing stops stands under MainParent.
    /// </summary>
    public static partial class Scenes
    {
        static void Level()
        {
            // The camera sits 15 up and 10 behind the origin.
            GameObject cameraObject = Make("Main Camera", null, new Vector3(0, 15, -10));
            // Camera.main finds a camera by this tag.
            cameraObject.tag = "MainCamera";
            // The direction (0, -14, 10) from (0, 15, -10) lands on (0, 1, 0), which is the hero's
            // start position in Hero, so the hero starts centred in view.
            cameraObject.transform.rotation = Quaternion.LookRotation(new Vector3(0, -14, 10));
            cameraObject.AddComponent<Camera>();
            GameCamera gameCamera = cameraObject.AddComponent<GameCamera>();
            // This matches the 10-unit z gap between the camera and the hero's start.
            gameCamera.DistanceToPlayerZ = 10;
            // Pairs with the LookThroughViewed added to the wall below, which is given a
            // transparent material.
            cameraObject.AddComponent<LookThroughViewer>();

            // MainParent stays at the origin with no rotation, so every localPosition given to
            // Make under it is also the world position.
            Transform main = new GameObject("MainParent").transform;

            PauseManager pause = new GameObject("PauseManager").AddComponent<PauseManager>();
            pause.gameObject.AddComponent<AudioListener>().enabled = false;
            pause.gameObject.AddComponent<AudioSource>().playOnAwake = false;
            pause.MainParent = main;
            // The two buttons are stacked at the same x: 180 + 60 tall leaves a 20-pixel gap above
            // the one at 260.
            pause.PlayButtonRect = new Rect(300, 180, 200, 60);
            pause.MainMenuButtonRect = new Rect(300, 260, 200, 60);
            pause.PauseBackgroundImage = Art("PauseBackground");
            pause.ResumeSound = Sound("Resume", 0.5f);
            pause.BackToMenuSound = Sound("BackToMenu", 0.5f);

            // The method group is passed rather than its result, so the GameManager object is
            // built by the host when the asset is used.
            new GameObject("SceneManager").AddComponent<SceneManager>().GameManagerPrefab = Host.Asset(GameManagerPrefab);

            AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
            // A 60-second placeholder clip, looped.
            music.clip = Sound("LevelMusic", 60);
            music.loop = true;
            music.gameObject.AddComponent<SetMusicVolumeRatio>();

            // The floor has a renderer but no collider.
            Show(Make("Floor", main, Vector3.zero));
            Hero hero = Hero(main, gameCamera);
            // These two zombies get no path points, so their PathPoints and StopDurations arrays
            // are empty.
            Zombie("Zombie", main, new Vector3(9, 1, 0));
            Zombie("Zombie2", main, new Vector3(9, 1, -5));
            // The first path point coincides with the zombie's start. Both points are made under
            // MainParent, not under the zombie, so they stay in place while it moves.
            Zombie("PatrolZombie", main, new Vector3(-10, 1, 4), Make("PathPoint1", main, new Vector3(-10, 1, 4)).transform, Make("PathPoint2", main, new Vector3(-10, 1, -2)).transform);
            Pickup<Battery>("Battery", main, new Vector3(3, 1, -1));
            Pickup<EnergyDrink>("EnergyDrink", main, new Vector3(-3, 1, -1));
            Pickup<Extinguisher>("Extinguisher", main, new Vector3(0, 1, -3));
            // Pickup returns the added component, which is how the door's destination can be set
            // in the same statement.
            Pickup<ExitDoor>("ExitDoor", main, new Vector3(4, 1, -9)).DestinationScene = "Score";

            // The wall is 6 wide, 4 tall and 1 thick. It is centred 2 up, so its base rests at y
            // 0. It is not a trigger, so it blocks movement.
            GameObject wall = Solid("Wall", main, new Vector3(0, 2, 6.5f), new Vector3(6, 4, 1), false);
            Show(wall);
            // WallsRaycast is one of the layers registered in Scenes.Register, so the name
            // resolves to a layer.
            wall.layer = LayerMask.NameToLayer("WallsRaycast");
            LookThroughViewed viewed = wall.AddComponent<LookThroughViewed>();
            // This is the renderer that Show added on the line above.
            viewed.TargetRenderer = wall.renderer;
            viewed.TransparentMaterial = new Material("Transparent");

            // The roof has no collider of its own.
            GameObject roof = Make("Roof", main, new Vector3(-6, 4, -7));
            Show(roof);
            // The chimney is a child of the roof: local (1, 1, 0) puts it at world (-5, 5, -7).
            Show(Make("Chimney", roof.transform, new Vector3(1, 1, 0)));
            // A 3 × 2 × 3 trigger right under the roof, from the floor up to y 2.
            HiddenArea hiddenArea = Solid("HiddenArea", main, new Vector3(-6, 1, -7), new Vector3(3, 2, 3), true).AddComponent<HiddenArea>();
            // Only the roof object is listed as a target; the chimney is reached, if at all, only
            // as the roof's child.
            hiddenArea.Targets = new[] { roof };
            hiddenArea.TransparentMaterial = new Material("Transparent");

            // The boom box object also carries the game HUD.
            BoomBox(main);
            WaveManager waves = Make("WaveManager", main, Vector3.zero).AddComponent<WaveManager>();
            // Wave needs a name, so each prefab is a lambda wrapping Wave with its own name.
            waves.ExcellentWavePrefab = Host.Asset(() => Wave("ExcellentWave"));
            waves.GoodWavePrefab = Host.Asset(() => Wave("GoodWave"));
            waves.BadWavePrefab = Host.Asset(() => Wave("BadWave"));
            waves.SilentWavePrefab = Host.Asset(() => Wave("SilentWave"));
            waves.NoiseWavePrefab = Host.Asset(() => Wave("NoisyWave"));
            waves.WaveGrowthScale = 20;
            waves.WaveScaleLimit = 30;

            // The container is not under MainParent. InstantSfxManager looks it up by name and
            // searches its children.
            GameObject effects = new GameObject("ImpactSfxContainer");
            effects.AddComponent<InstantSfxManager>();
            foreach (string name in Enum.GetNames(typeof(InstantSfxNames)))
            {
                // Each child is named exactly after an InstantSfxNames member, and
                // InstantSfxManager matches child names against sfxName.ToString().
                GameObject effect = Make(name, effects.transform, Vector3.zero);
                // ReusableInstantSfx plays the particles when it is activated.
                effect.AddComponent<ParticleSystem>().playOnAwake = false;
                effect.AddComponent<AudioSource>().clip = Sound(name, 0.5f);
                effect.AddComponent<ReusableInstantSfx>();
                if (name == "ExtinguisherSpread")
                {
                    // The spray stuns the zombies that it reaches.
                    Solid(effect, new Vector3(12, 2, 12), true);
                    // This trigger effect is 12 × 2 × 12 and centred on the effect's own position.
                    effect.AddComponent<ExtinguisherSpreadTrigger>();
                }
            }
        }

        /// <summary>
        /// Names the material after the object and returns the renderer, so callers can keep it in
        /// a field.
        /// </summary>
        static Renderer Show(GameObject go)
        {
            Renderer renderer = go.AddComponent<Renderer>();
            renderer.material = new Material(go.name);
            return renderer;
        }

        /// <summary>
        /// Adds the box to an existing object and returns that same object, so calls can chain.
        /// </summary>
        static GameObject Solid(GameObject go, Vector3 size, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            return go;
        }

        /// <summary>
        /// Creates the object with Make, then adds the collider.
        /// </summary>
        static GameObject Solid(string name, Transform parent, Vector3 position, Vector3 size, bool trigger)
        {
            return Solid(Make(name, parent, position), size, trigger);
        }

        /// <summary>
        /// Every pickup is a visible 1-unit trigger cube. The caller receives the T component to
        /// set its fields.
        /// </summary>
        static T Pickup<T>(string name, Transform parent, Vector3 position) where T : Component
        {
            GameObject pickup = Solid(name, parent, position, Vector3Of(1), true);
            Show(pickup);
            return pickup.AddComponent<T>();
        }

        static Vector3 Vector3Of(float size)
        {
            return new Vector3(size, size, size);
        }

        /// <summary>
        /// The first name gets a 1.5 s clip with the default wrap mode; every later name gets a 1 s
        /// looping clip. For example, Clips(go, "Death", "Idle", "Walk") gives Death once, with
        /// Idle and Walk looping.
        /// </summary>
        static Animation Clips(GameObject go, string once, params string[] loops)
        {
            Animation animation = go.AddComponent<Animation>();
            animation.AddClip(new AnimationClip { name = once, length = 1.5f }, once);
            foreach (string loop in loops)
            {
                animation.AddClip(new AnimationClip { name = loop, length = 1, wrapMode = WrapMode.Loop }, loop);
            }
            return animation;
        }

        /// <summary>
        /// Built only when the host asks for the asset, not when the level is built.
        /// </summary>
        static GameObject GameManagerPrefab()
        {
            GameObject go = new GameObject("GameManager");
            go.AddComponent<GameManager>();
            GuiManager gui = go.AddComponent<GuiManager>();
            gui.ScreenMessageStyle = new GUIStyle();
            gui.ScreenMessageRect = new Rect(250, 120, 300, 40);
            gui.GodModeMessage = "GOD MODE";
            gui.GodModeTopLeftOffsetRect = new Rect(10, 10, 150, 30);
            return go;
        }

        static GameObject Wave(string name)
        {
            // Waves have no parent, unlike most level objects, so they are not under MainParent.
            GameObject wave = Solid(name, null, Vector3.zero, Vector3Of(1), true);
            Show(wave);
            wave.tag = "Waves";
            // Squashes the unit trigger cube to half height.
            wave.transform.localScale = new Vector3(1, 0.5f, 1);
            return wave;
        }

        static Hero Hero(Transform main, GameCamera gameCamera)
        {
            // The hero's root object gets no renderer; its visible parts are the body and hair
            // children.
            GameObject go = Make("Hero", main, new Vector3(0, 1, 0));
            go.tag = "Hero";
            go.AddComponent<CharacterController>();
            go.AddComponent<FsmDisplay>();
            go.AddComponent<AudioSource>().playOnAwake = false;
            Hero hero = go.AddComponent<Hero>();
            hero.AnimationRef = Clips(go, "Death", "Idle", "Walk");
            hero.GameCameraRef = gameCamera;
            // The field name is lower-case as the Hero class declares it.
            hero.rotationSpeed = 10;
            hero.MoveSpeed = 5;
            hero.DeathTimeDelay = 2;
            hero.BodyRenderer = Show(Make("HeroBody", go.transform, Vector3.zero));
            // The hair sits one unit above the body's centre.
            hero.HairRenderer = Show(Make("HeroHair", go.transform, new Vector3(0, 1, 0)));
            hero.HairRenderer.material.color = new Color(0.4f, 0.2f, 0.1f);
            hero.LanternSpotLight = Make("LanternSpotLight", go.transform, new Vector3(0.5f, 0.5f, 0.5f)).AddComponent<Light>();
            // Both lanterns share the same local offset, in front of the hero and to its right.
            hero.LanternPointLight = Make("LanternPointLight", go.transform, new Vector3(0.5f, 0.5f, 0.5f)).AddComponent<Light>();
            hero.ExtinguisherCarryRef = Make("ExtinguisherCarry", go.transform, new Vector3(0, 0, 0.6f));
            Show(hero.ExtinguisherCarryRef);
            // The extinguisher is built and shown, then switched off until it is needed.
            hero.ExtinguisherCarryRef.SetActive(false);
            // This 1 × 2 × 1 trigger child is tagged and linked back to the hero, so code that
            // only sees the trigger can reach the Hero.
            GameObject trigger = Solid("HeroTrigger", go.transform, Vector3.zero, new Vector3(1, 2, 1), true);
            trigger.tag = "HeroTrigger";
            trigger.AddComponent<HeroTrigger>().HeroRef = hero;
            return hero;
        }

        /// <summary>
        /// With no path points passed, params gives an empty array rather than null, so the loop
        /// below simply does nothing.
        /// </summary>
        static void Zombie(string name, Transform main, Vector3 position, params Transform[] pathPoints)
        {
            GameObject go = Make(name, main, position);
            go.AddComponent<CharacterController>();
            go.AddComponent<FsmDisplay>();
            go.AddComponent<AudioSource>().playOnAwake = false;
            Zombie zombie = go.AddComponent<Zombie>();
            // Unlike the hero, the zombie's renderer is on its root object.
            zombie.ZombieMainRenderer = Show(go);
            // "mad" is the 1.5 s clip that plays once; idle, annoy, engage and bite loop.
            zombie.AnimationRef = Clips(go, "mad", "idle", "annoy", "engage", "bite");
            zombie.PathPoints = pathPoints;
            // StopDurations runs parallel to PathPoints, with one second per point. For the patrol
            // zombie that is two entries.
            zombie.StopDurations = new float[pathPoints.Length];
            for (int i = 0; i < pathPoints.Length; i++)
            {
                zombie.StopDurations[i] = 1;
            }
            zombie.PathPointCompletionDistance = 0.5f;
            // The centre point is one unit above the zombie's origin.
            zombie.CenterTransform = Make("Center", go.transform, new Vector3(0, 1, 0)).transform;
            // Each icon floats three units above the zombie.
            zombie.AlertIcon = Icon<AlertIcon>(go);
            zombie.AnnoyedIcon = Icon<AnnoyedIcon>(go);
            zombie.StunnedIcon = Icon<StunnedIcon>(go);
            zombie.RageParticles = Make("RageParticles", go.transform, Vector3.zero);
            zombie.DanceParticles = Make("DanceParticles", go.transform, Vector3.zero);
            // The zombie shows each while it rages or dances.
            foreach (GameObject particles in new[] { zombie.RageParticles, zombie.DanceParticles })
            {
                particles.AddComponent<ParticleSystem>().loop = true;
                particles.SetActive(false);
            }
            // Each sound list holds a single placeholder clip.
            zombie.ExplodeSounds = new List<AudioClip> { Sound("ZombieExplode", 1) };
            zombie.AnnoyedSounds = new List<AudioClip> { Sound("ZombieAnnoyed", 1) };
            zombie.AlertSounds = new List<AudioClip> { Sound("ZombieAlert", 1) };
            zombie.EngageSounds = new List<AudioClip> { Sound("ZombieEngage", 1) };
            // The trigger is a cube 2 units per side, centred on the zombie.
            GameObject trigger = Solid("ZombieTrigger", go.transform, Vector3.zero, Vector3Of(2), true);
            trigger.tag = "EnemyTrigger";
            // The trigger keeps a link back to its zombie.
            trigger.AddComponent<ZombieTrigger>().ZombieRef = zombie;
        }

        static GameObject Icon<T>(GameObject zombie) where T : ZombieIcon
        {
            // The icon is named after its type, for example "AlertIcon".
            GameObject icon = Make(typeof(T).Name, zombie.transform, new Vector3(0, 3, 0));
            Show(icon);
            icon.AddComponent<T>();
            return icon;
        }

        /// <summary>
        /// The boom box arrays run in parallel groups that must keep equal lengths. There are three
        /// beats with their volume scales and delays, three songs with their scales and offsets,
        /// two mix clips, and two adverts with their scales.
        /// </summary>
        static void BoomBox(Transform main)
        {
            GameObject go = Make("BoomBox", main, Vector3.zero);
            go.AddComponent<AudioSource>().playOnAwake = false;
            BoomBox boomBox = go.AddComponent<BoomBox>();
            boomBox.VoiceBeatClips = new List<AudioClip> { Sound("Voice1", 0.5f), Sound("Voice2", 0.5f) };
            boomBox.BeatAudioClips = new[] { Sound("Beat1", 0.1f), Sound("Beat2", 0.1f), Sound("Beat3", 0.1f) };
            boomBox.BeatSoundsVolumeScales = new[] { 1f, 1f, 1f };
            boomBox.BeatDelays = new[] { 0.8f, 0.9f, 1f };
            // Each song clip is 30 s long, the same as MaxSongDuration.
            boomBox.SongsAudioClips = new[] { Sound("Song1", 30), Sound("Song2", 30), Sound("Song3", 30) };
            boomBox.SongsVolumeScales = new[] { 1f, 1f, 1f };
            boomBox.SongOffsets = new[] { 0.5f, 0.4f, 0.3f };
            boomBox.MixingAudioClips = new[] { Sound("Mix1", 3), Sound("Mix2", 4) };
            boomBox.MixingClipsVolumeScales = new[] { 1f, 1f };
            boomBox.AdvertisementAudioClips = new[] { Sound("Advert1", 6), Sound("Advert2", 7) };
            boomBox.AdvertisementVolumeScales = new[] { 1f, 1f };
            boomBox.TuningSounds = new[] { Sound("Tuning1", 2), Sound("Tuning2", 2) };
            // Long enough for the fifteen good beats in a row that explode a zombie.
            boomBox.MinSongDuration = 20;
            boomBox.MaxSongDuration = 30;

            GameHUD hud = go.AddComponent<GameHUD>();
            // The sound bar spans x 320–480 and the energy bar x 560–760, both on the row at y
            // 440.
            hud.EnergyBaseRect = new Rect(560, 440, 200, 16);
            hud.SoundBarBaseRect = new Rect(320, 440, 160, 16);
            hud.GoodEnergyTexture = Art("GoodEnergy");
            hud.LowEnergyTexture = Art("LowEnergy");
            hud.Boombox = Art("Boombox");
            hud.BoomboxOff = Art("BoomboxOff");
            hud.Dial = Art("Dial");
            hud.BlackRectangle = Art("BlackRectangle");
            hud.SpectrumImage = Art("Spectrum");
            hud.NoiseImage = Art("Noise");
            hud.Frame = Art("Frame");
            hud.BeatFrame = Art("BeatFrame");
        }
    }
}
