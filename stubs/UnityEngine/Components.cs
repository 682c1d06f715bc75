// Stand-in for the Unity engine (not Unity's code): camera, audio, animation, physics bodies and colliders,
// sprites, textures and particles. Nothing is drawn or heard; each keeps the state the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Orthographic: the screen spans 2 x size in height, and the screen z is the distance in front.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            var p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                               p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
                               p.z + position.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent clip of the given number of samples at the given frequency.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float _startedAt = float.NaN;

        /// <summary>Playing from Play until Stop or until the clip's length has passed.</summary>
        public bool isPlaying => clip != null && Time.time - _startedAt < clip.length;
        public void Play() { _startedAt = Time.time; }
        public void Stop() { _startedAt = float.NaN; }
    }

    public class AnimationCurve
    {
        readonly List<(float time, float value)> _keys = new List<(float, float)>();

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            var curve = new AnimationCurve();
            curve.AddKey(timeStart, valueStart);
            curve.AddKey(timeEnd, valueEnd);
            return curve;
        }

        internal float lastTime => _keys.Count == 0 ? 0f : _keys[_keys.Count - 1].time;

        public int AddKey(float time, float value)
        {
            int index = _keys.FindIndex(k => k.time > time);
            if (index < 0) index = _keys.Count;
            _keys.Insert(index, (time, value));
            return index;
        }

        /// <summary>Linear between keys, held at the first and last key outside them.</summary>
        public float Evaluate(float time)
        {
            if (_keys.Count == 0) return 0f;
            if (time <= _keys[0].time) return _keys[0].value;
            for (int i = 1; i < _keys.Count; i++)
            {
                var (t1, v1) = _keys[i];
                if (time > t1) continue;
                var (t0, v0) = _keys[i - 1];
                return v0 + (v1 - v0) * (time - t0) / (t1 - t0);
            }
            return _keys[_keys.Count - 1].value;
        }
    }

    public class AnimationClip : Object
    {
        internal readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

        public float length => curves.Values.Select(c => c.lastTime).DefaultIfEmpty(0f).Max();

        /// <summary>Only the object's own localPosition.x, .y and .z curves are played.</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => curves[propertyName] = curve;

        internal void Apply(Transform target, float time)
        {
            var p = target.localPosition;
            foreach (var (property, curve) in curves)
            {
                float v = curve.Evaluate(time);
                if (property == "localPosition.x") p.x = v;
                else if (property == "localPosition.y") p.y = v;
                else if (property == "localPosition.z") p.z = v;
            }
            target.localPosition = p;
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        AnimationClip _playing;
        float _time;

        public bool isPlaying => _playing != null;

        /// <summary>Plays the default clip; false when there is none.</summary>
        public bool Play() => Start(clip);
        public bool Play(string animation) => Start(GetClip(animation));
        public void Stop() { _playing = null; }
        public AnimationClip GetClip(string name) => _clips.TryGetValue(name, out var c) ? c : null;
        public void AddClip(AnimationClip clip, string newName) { _clips[newName] = clip; }
        public void RemoveClip(string clipName) { _clips.Remove(clipName); }

        bool Start(AnimationClip c)
        {
            if (c == null) return false;
            _playing = c;
            _time = 0f;
            return true;
        }

        internal void Advance(float deltaTime)
        {
            if (_playing == null) return;
            _time += deltaTime;
            // Frame times summed in floats fall a hair short of a key's time; that hair counts as reached.
            bool ended = _time >= _playing.length - 1e-4f;
            _playing.Apply(transform, ended ? _playing.length : _time);
            if (ended) _playing = null;
        }
    }

    /// <summary>Nothing is drawn, so the pose that SetBool picks is not kept.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    /// <summary>Moved by its velocity each frame unless its position is frozen; no gravity, no bounce.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum SpriteMeshType { FullRect, Tight }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector4 border { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0,
            SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default) =>
            new Sprite { texture = texture, rect = rect, border = border };
    }

    public class Texture2D : Object
    {
        readonly Color[] _pixels;
        bool _readable = true;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }

        public void SetPixel(int x, int y, Color color) => _pixels[Index(x, y)] = color;

        /// <summary>Coordinates are clamped to the edges; throws once Apply made the texture unreadable.</summary>
        public Color GetPixel(int x, int y)
        {
            if (!_readable) throw new UnityException("Texture '" + name + "' is not readable.");
            return _pixels[Index(x, y)];
        }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { _readable &= !makeNoLongerReadable; }

        int Index(int x, int y) => Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
    }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit;
    }
}
