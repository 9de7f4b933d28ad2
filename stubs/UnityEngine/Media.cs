// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, meshes, audio and
// animation. Nothing is drawn or heard; what is set and played is kept for the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            // Any name gives a shader, made on first request and then reused; Unity returns null
            // for a shader it cannot find.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Shader shader;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = { new Material() };
        bool instanced;

        public Material sharedMaterial { get { return sharedMaterials.FirstOrDefault(); } set { sharedMaterials = new[] { value }; instanced = false; } }

        /// <summary>This renderer's own copy of its first material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    Material copy = sharedMaterial == null ? new Material() : (Material)sharedMaterial.Copy();
                    sharedMaterials = new[] { copy }.Concat(sharedMaterials.Skip(1)).ToArray();
                    instanced = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }

        internal override void Cloned() { instanced = false; sharedMaterials = (Material[])sharedMaterials.Clone(); }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        List<int[]> submeshes = new List<int[]> { new int[0] };

        public int[] triangles { get { return submeshes.SelectMany(t => t).ToArray(); } set { submeshes = new List<int[]> { value }; } }
        public int subMeshCount { get { return submeshes.Count; } }
        public int[] GetTriangles(int submesh) { return submeshes[submesh]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Returns the shared mesh itself; Unity's mesh getter gives this filter its own copy of
        /// it.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        float endTime = -1;
        /// <summary>Every clip started on this source, in order.</summary>
        public List<string> played = new List<string>();

        void Awake() { if (playOnAwake) Play(); }
        public bool isPlaying { get { return clip != null && Time.time < endTime; } }
        public void Play() { if (clip != null) { endTime = Time.time + clip.length; played.Add(clip.name); } }
        public void Stop() { endTime = -1; }
        public void PlayOneShot(AudioClip one) { played.Add(one.name); }
        internal override void Cloned() { base.Cloned(); played = new List<string>(); }
    }

    public class Animation : Behaviour
    {
        /// <summary>Clip lengths in seconds set by the host (a looping clip: infinity); any other clip lasts one second.</summary>
        public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        /// <summary>The clip played on waking and by Play() without a name.</summary>
        public string clip;
        string current;
        float endTime;
        Queue<string> queued = new Queue<string>();

        void Begin(string name, float at)
        {
            current = name;
            endTime = at + (lengths.TryGetValue(name, out float l) ? l : 1f);
        }

        void Catch()
        {
            while (current != null && Time.time >= endTime && queued.Count > 0) Begin(queued.Dequeue(), endTime);
        }

        void Awake() { Play(); }
        public bool Play() { if (clip != null) Play(clip); return clip != null; }
        /// <summary>
        /// Always reports success, even for a name the host never set a length for; Unity returns
        /// false when no such clip can be played.
        /// </summary>
        public bool Play(string name) { queued.Clear(); Begin(name, Time.time); return true; }
        public void Stop() { current = null; queued.Clear(); }
        public void CrossFadeQueued(string name) { Catch(); if (current == null) Begin(name, Time.time); else queued.Enqueue(name); }
        public bool IsPlaying(string name) { Catch(); return current == name && Time.time < endTime; }
        internal override void Cloned() { base.Cloned(); queued = new Queue<string>(); }
    }
}
