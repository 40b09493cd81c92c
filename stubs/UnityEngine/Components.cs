// Stand-in for the Unity engine (UnityEngine): cameras, renderers, materials, textures, text, audio
// and animation, each doing the plain thing the scripts rely on. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        Rect? rect;
        /// <summary>Defaults to the whole screen.</summary>
        public Rect pixelRect { get => rect ?? new Rect(0, 0, Screen.width, Screen.height); set => rect = value; }
        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.running).Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);

        float TanHalf => Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => pixelRect.width / pixelRect.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Rect r = pixelRect;
            return new Vector3(r.x + (0.5f + l.x / (l.z * TanHalf * Aspect) / 2) * r.width, r.y + (0.5f + l.y / (l.z * TanHalf) / 2) * r.height, l.z);
        }

        Vector3 ViewDirection(Vector3 s)
        {
            Rect r = pixelRect;
            return new Vector3(((s.x - r.x) / r.width * 2 - 1) * TanHalf * Aspect, ((s.y - r.y) / r.height * 2 - 1) * TanHalf, 1);
        }

        /// <summary>z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + transform.rotation * (ViewDirection(s) * s.z);
        public Ray ScreenPointToRay(Vector3 s) => new Ray(transform.position, transform.rotation * ViewDirection(s));
    }

    public class Texture : Object
    {
        public int width = 256, height = 256;
    }
    /// <summary>Blank placeholder art: a size and nothing else.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>(), offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;
        public Material() { }
        public Material(Material m)
        {
            mainTexture = m.mainTexture; name = m.name;
            colors = new Dictionary<string, Color>(m.colors); scales = new Dictionary<string, Vector2>(m.scales); offsets = new Dictionary<string, Vector2>(m.offsets);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string prop) => colors.TryGetValue(prop, out var c) ? c : Color.white;
        public void SetColor(string prop, Color c) => colors[prop] = c;
        public void SetTextureScale(string prop, Vector2 v) => scales[prop] = v;
        public void SetTextureOffset(string prop, Vector2 v) => offsets[prop] = v;
        public Vector2 GetTextureScale(string prop) => scales.TryGetValue(prop, out var v) ? v : new Vector2(1, 1);
        public Vector2 GetTextureOffset(string prop) => offsets.TryGetValue(prop, out var v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        internal bool seen;
        public Material material { get => mat ??= new Material(); set => mat = value; }
        internal override void AfterCopy() { if (mat != null) mat = new Material(mat); seen = false; }

        /// <summary>A renderer entering or leaving Camera.main's view gets OnBecameVisible or OnBecameInvisible.</summary>
        internal static void CheckVisibility()
        {
            Camera cam = Camera.main;
            foreach (var r in Engine.Active<Renderer>())
            {
                bool now = false;
                if (cam != null && r.enabled)
                {
                    Vector3 s = cam.WorldToScreenPoint(r.transform.position);
                    now = s.z > 0 && cam.pixelRect.Contains(s);
                }
                if (now == r.seen) continue;
                r.seen = now;
                r.gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In this stub, isPlaying stays true after Play until Stop, however long the clip is; in
        /// Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Does nothing in this stub; in Unity it plays the clip once on this source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) => events.Add(e);
    }

    /// <summary>Plays its clip over the clip's length (scaled time) and sends the clip's events to its
    /// object by name, as Unity's animation events do.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        float t;
        bool playing, autoDone;
        public bool isPlaying => playing;
        public void Play() { playing = clip != null; t = 0; }
        public void Stop() => playing = false;

        internal static void StepAll()
        {
            foreach (var a in Engine.Active<Animation>())
            {
                if (!a.enabled) continue;
                if (a.playAutomatically && !a.autoDone) { a.autoDone = true; a.Play(); }
                if (!a.playing) continue;
                float from = a.t;
                a.t += Time.deltaTime;
                foreach (var e in a.clip.events.Where(e => (e.time > from || from == 0) && e.time <= a.t).ToList())
                    a.gameObject.SendMessage(e.functionName);
                if (a.t >= a.clip.length) a.playing = false;
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        /// <summary>
        /// The trigger and the integer are only stored in this stub, with nothing reading them; in
        /// Unity they drive the Animator's state transitions.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetInteger(string name, int value) => ints[name] = value;
    }

    /// <summary>Effect particles: nothing is drawn.</summary>
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Emits nothing in this stub, unlike Unity, where Emit adds count particles to the system.
        /// </summary>
        public void Emit(int count) { }
    }

    /// <summary>Legacy particles that fly with their velocity for their energy; one that enters a
    /// collider outside its emitter's own hierarchy ends there and the hit object gets
    /// OnParticleCollision(the emitter's GameObject).</summary>
    public class ParticleEmitter : Component
    {
        internal class Particle { public Vector3 position, velocity; public float energy; }
        public Vector3 localVelocity, worldVelocity, rndVelocity;
        public float minEnergy = 1, maxEnergy = 1;
        internal List<Particle> particles = new List<Particle>();
        /// <summary>
        /// Seeded with a fixed value in this stub, so every run gives the same spread of velocities
        /// and energies, unlike Unity's emitter.
        /// </summary>
        static readonly System.Random random = new System.Random(1);
        public int particleCount => particles.Count;

        internal override void AfterCopy() => particles = new List<Particle>();

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Vector3 rnd = new Vector3(rndVelocity.x * (float)(random.NextDouble() - 0.5), rndVelocity.y * (float)(random.NextDouble() - 0.5), rndVelocity.z * (float)(random.NextDouble() - 0.5));
                Emit(transform.position, worldVelocity + transform.rotation * localVelocity + rnd, 1, minEnergy + (maxEnergy - minEnergy) * (float)random.NextDouble(), Color.white);
            }
        }

        /// <summary>
        /// The size and color arguments are dropped in this stub; Unity's legacy emitter keeps both
        /// on each particle.
        /// </summary>
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) =>
            particles.Add(new Particle { position = pos, velocity = velocity, energy = energy });
    }
}
