// Stand-in for Unity's built-in components and assets (Camera, Renderer, Material, Light, Rigidbody, colliders,
// AudioSource, Animator, Skybox, clips and sprites): only the members the scripts call. Nothing is drawn or heard:
// the host prints what the screen would show and a line for each sound.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera; Camera.main is the first active one tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;

        public static Camera main =>
            Host.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * Screen.width / Screen.height) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        internal override string Show() => $"camera {Host.Name(backgroundColor)} rect {rect} size {orthographicSize:0.##}";
    }

    public class Material
    {
        public string name;
        public Color color = Color.white;

        internal Material Copy() => (Material)MemberwiseClone();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        internal bool seen;
        Material shared;
        bool own;

        /// <summary>
        /// The first read gives this renderer its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (!own) shared = shared?.Copy();
                own = true;
                return shared;
            }
            set
            {
                shared = value;
                own = false;
            }
        }

        internal override string Show() => (enabled ? "" : "off ") + (shared == null ? "no material" : shared.name + " " + Host.Name(shared.color));
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;

        internal override string Show() => $"light {Host.Name(color)} {intensity:0.##}";
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal Vector3 force;

        public void AddForce(Vector3 f) => force += f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
    }

    public class AudioClip
    {
        public string name;
    }

    /// <summary>
    /// Plays by printing its clip's name, when enabled on an active object.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Say("play ");

        public void Pause() => Say("pause ");

        void Say(string what)
        {
            if (enabled && gameObject.activeInHierarchy) Host.Say(what + clip?.name);
        }

        internal override string Show() => enabled ? null : "audio off";
    }

    public class Animator : Behaviour
    {
        internal string trigger;

        public void SetTrigger(string name) => trigger = name;

        internal override string Show() => trigger == null ? null : "animator " + trigger;
    }

    public class Sprite
    {
        public string name;
    }

    public class Skybox : Behaviour
    {
        public Material material;

        internal override string Show() => "skybox " + material?.name;
    }
}
