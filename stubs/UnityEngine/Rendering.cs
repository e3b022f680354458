// Stand-in for the Unity 4 engine (UnityEngine), only what the game's scripts call:
// Camera, Screen, Sprite, renderers, TextMesh, ParticleSystem, Animator, 2D colliders and rigidbodies.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which switches to a perspective projection when orthographic is false, this
    /// stub projects every camera orthographically.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true; // only the orthographic projection is modelled
        Rect _rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera on an active object.
        public static Camera main => Engine.MainCamera();

        // Viewport rect, clamped to 0..1 as Unity does.
        public Rect rect
        {
            get => _rect;
            set
            {
                float x0 = Mathf.Clamp01(value.x), y0 = Mathf.Clamp01(value.y);
                float x1 = Mathf.Clamp01(value.x + value.width), y1 = Mathf.Clamp01(value.y + value.height);
                _rect = new Rect(x0, y0, x1 - x0, y1 - y0);
            }
        }

        internal Rect pixelRect => new Rect(_rect.x * Screen.width, _rect.y * Screen.height, _rect.width * Screen.width, _rect.height * Screen.height);

        internal float aspect
        {
            get { Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; }
        }

        // Orthographic projection: half height = orthographicSize, half width = that times aspect.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Rect pr = pixelRect;
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            float nx = pr.width > 0f ? (p.x - pr.x) / pr.width * 2f - 1f : 0f;
            float ny = pr.height > 0f ? (p.y - pr.y) / pr.height * 2f - 1f : 0f;
            return new Vector3(c.x + nx * halfW, c.y + ny * halfH, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Rect pr = pixelRect;
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            float nx = halfW != 0f ? (w.x - c.x) / halfW : 0f;
            float ny = halfH != 0f ? (w.y - c.y) / halfH : 0f;
            return new Vector3(pr.x + (nx + 1f) / 2f * pr.width, pr.y + (ny + 1f) / 2f * pr.height, w.z - c.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 640;
        public static int height { get; private set; } = 960;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; }

        /// <summary>
        /// Unity has no public Sprite constructor and makes sprites through Sprite.Create. This
        /// stub builds one directly from a name and a size.
        /// </summary>
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(0f, 0f, width, height);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 1f;
        double startTime;

        internal override void OnActivate() => startTime = Engine.time;

        // Alive until `duration` has passed since the object was made or enabled.
        public bool IsAlive(bool withChildren)
        {
            // Unity also keeps a system alive while it loops or has living particles. This stub
            // counts only the time since activation against duration.
            if (Engine.time - startTime < duration - 1e-6) return true;
            if (withChildren)
                foreach (Transform t in transform)
                {
                    var p = t.GetComponent<ParticleSystem>();
                    if (p != null && t.gameObject.activeInHierarchy && p.IsAlive(true)) return true;
                }
            return false;
        }

    }

    internal struct ClipEvent
    {
        public string trigger, message;
        public float seconds;
    }

    public sealed class Animator : Behaviour
    {
        internal List<ClipEvent> events = new List<ClipEvent>();

        // Last trigger set, or "Name=True"/"Name=False" for the last SetBool (for the host's screen).
        public string Last { get; private set; } = "";

        public void SetTrigger(string name)
        {
            Last = name;
            Engine.Trigger(this, name);
        }

        public void SetBool(string name, bool value)
        {
            Last = name + "=" + (value ? "True" : "False");
            Engine.Trigger(this, Last);
        }

        // Host side, as a clip's event: `seconds` after SetTrigger(trigger), SendMessage(message).
        // Trigger "" fires when `enabled` goes from false to true; "Name=True" on SetBool.
        public void AddEvent(string trigger, float seconds, string message) =>
            events.Add(new ClipEvent { trigger = trigger ?? "", seconds = seconds, message = message });
    }

    public class Collider2D : Behaviour { }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        /// <summary>
        /// Unity rotates the box with its transform. This stub tests an axis-aligned box, scaled by
        /// lossyScale and ignoring rotation.
        /// </summary>
        internal bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale, c = transform.position;
            float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
            float hw = Mathf.Abs(size.x * s.x) / 2f, hh = Mathf.Abs(size.y * s.y) / 2f;
            return p.x >= cx - hw && p.x <= cx + hw && p.y >= cy - hh && p.y <= cy + hh;
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, drag;
        internal Vector2 force;
        bool kinematic;

        // A kinematic body is left to the scripts: it stops and ignores forces.
        public bool isKinematic
        {
            get => kinematic;
            set { kinematic = value; if (value) { velocity = Vector2.zero; force = Vector2.zero; } }
        }

        public void AddForce(Vector2 force)
        {
            if (!kinematic) this.force += force;
        }
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

        public static Collider2D OverlapPoint(Vector2 point) => Engine.OverlapPoint(point);
    }
}
