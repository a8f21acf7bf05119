// Stand-in for the Unity engine: sound, animation and particles on the engine's clock, and the
// renderers, materials, textures, meshes and lights that the scripts touch. Nothing is rendered
// or heard: each keeps the state that the scripts and the host read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class AudioListener : Behaviour
    {
    }

    /// <summary>Plays from Play until its clip's length has passed, for ever when looping.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        bool _playing;
        float _playStart;
        readonly List<(AudioClip clip, float end, float volume)> _oneShots = new List<(AudioClip, float, float)>();

        /// <summary>
        /// Pitch is not counted in how long the clip plays here, unlike Unity, where a pitch of 2
        /// plays the clip in half its length.
        /// </summary>
        bool ClipPlaying { get { return _playing && clip != null && (loop || Time.time < _playStart + clip.length); } }

        public bool isPlaying
        {
            get
            {
                _oneShots.RemoveAll(shot => Time.time >= shot.end);
                return ClipPlaying || _oneShots.Count > 0;
            }
        }

        internal override void EngineAwake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        public void Play()
        {
            _playing = true;
            _playStart = Time.time;
        }

        public void Stop()
        {
            _playing = false;
            _oneShots.Clear();
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            _oneShots.Add((clip, Time.time + clip.length, volumeScale));
        }

        internal void Sounding(List<string> sounds)
        {
            if (mute || !isPlaying)
            {
                return;
            }
            if (ClipPlaying)
            {
                sounds.Add(string.Format("{0} at {1:0.00}", clip.name, volume));
            }
            foreach ((AudioClip shot, float end, float scale) in _oneShots)
            {
                sounds.Add(string.Format("{0} at {1:0.00}", shot.name, volume * scale));
            }
        }
    }

    public enum WrapMode { Once = 1, Loop = 2 }

    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode = WrapMode.Once;
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        internal float start;
        internal readonly List<Transform> mixingTransforms = new List<Transform>();

        public WrapMode wrapMode;
        public int layer;
        public float weight;
        public AnimationBlendMode blendMode;

        /// <summary>Limits the clip to this transform, and with recursive to its children too.</summary>
        public void AddMixingTransform(Transform mix, bool recursive)
        {
            mixingTransforms.Add(mix);
            if (recursive)
            {
                foreach (Transform child in mix.GetComponentsInChildren<Transform>())
                {
                    if (!mixingTransforms.Contains(child))
                    {
                        mixingTransforms.Add(child);
                    }
                }
            }
        }
    }

    /// <summary>Clips by name; a clip plays until its length has passed, for ever when it loops.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                _states.TryGetValue(name, out state);
                return state;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _states[newName] = new AnimationState { clip = clip, wrapMode = clip.wrapMode, weight = 1 };
        }

        /// <summary>Stops the other clips of its layer and starts this one.</summary>
        public void Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return;
            }
            foreach (AnimationState other in _states.Values)
            {
                if (other.layer == state.layer)
                {
                    other.playing = false;
                }
            }
            state.playing = true;
            state.start = Time.time;
        }

        /// <summary>No blending is shown, so it plays at once.</summary>
        public void CrossFade(string animation) { Play(animation); }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.playing && (state.wrapMode == WrapMode.Loop || Time.time < state.start + state.clip.length);
        }
    }

    /// <summary>Plays for its duration, for ever when it loops.</summary>
    /// <summary>Plays for its duration, for ever when looping; with playOnAwake it plays when its object wakes or is activated.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        public bool playOnAwake = true;

        bool _playing;
        float _start;

        public bool isPlaying { get { return _playing && (loop || Time.time < _start + duration); } }

        public void Play()
        {
            _playing = true;
            _start = Time.time;
        }

        public void Stop() { _playing = false; }

        internal override void EngineAwake() { EngineActivate(); }

        internal override void EngineActivate()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        /// <summary>No particles are simulated, so there are none to remove.</summary>
        public void Clear() { }
    }

    /// <summary>The first read of material after an assignment gives this renderer its own copy; sharedMaterial makes none.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ReferenceEquals(sharedMaterial.owner, this))
                {
                    // The copy keeps the source's name in this stub, unlike Unity, where the
                    // renderer's own material instance gets " (Instance)" added to its name.
                    sharedMaterial = new Material(sharedMaterial) { owner = this };
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        internal Renderer owner;

        public Texture mainTexture;

        public Material(string name)
        {
            this.name = name;
            color = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
        }

        /// <summary>The "_Color" colour.</summary>
        public Color color { get { return _colors["_Color"]; } set { _colors["_Color"] = value; } }

        public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
    }

    public abstract class Texture : Object
    {
        public abstract int width { get; }
        public abstract int height { get; }
    }

    /// <summary>Real pixels, row by row from the bottom-left.</summary>
    public class Texture2D : Texture
    {
        readonly int _width;
        readonly int _height;
        Color[] _pixels;

        public Texture2D(int width, int height)
        {
            _width = width;
            _height = height;
            _pixels = new Color[width * height];
        }

        public override int width { get { return _width; } }
        public override int height { get { return _height; } }

        public void SetPixel(int x, int y, Color color) { _pixels[y * _width + x] = color; }

        public void SetPixels(Color[] colors) { _pixels = (Color[])colors.Clone(); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(_pixels, (y + row) * _width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        /// <summary>There is no GPU copy to send the pixels to.</summary>
        public void Apply() { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
        /// <summary>
        /// Normals can be set only through RecalculateNormals in this stub, unlike Unity, where
        /// Mesh.normals has a public setter.
        /// </summary>
        public Vector3[] normals { get; private set; }

        /// <summary>Each vertex gets the mean of the normals of the triangles it belongs to.</summary>
        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            for (int i = 0; i < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]];
                Vector3 face = Vector3.Cross(vertices[triangles[i + 1]] - a, vertices[triangles[i + 2]] - a);
                for (int k = 0; k < 3; k++)
                {
                    normals[triangles[i + k]] = normals[triangles[i + k]] + face;
                }
            }
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = normals[i].normalized;
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Light : Behaviour
    {
    }
}
