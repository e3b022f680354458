// Stand-in for the Unity 4 engine (UnityEngine), only what the game's scripts call:
// the host side of the player (not a Unity API): output sink, scenes, frames, input, GUI values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Player
    {
        public static Action<string> Output = Console.WriteLine;

        public static void Print(string line) => Output?.Invoke(line);

        // Application.LoadLevel(name) runs build() with Awake deferred until it returns.
        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

        // Destroys every object (DontDestroyOnLoad too) and clears frame state; keeps scenes,
        // Resources and PlayerPrefs.
        public static void Reset() => Engine.Reset();

        // One frame of 0.02 s.
        public static void Step() => Engine.Step();

        public static void Run(float seconds)
        {
            double end = Engine.time + seconds;
            while (Engine.time < end - 1e-6) Engine.Step();
        }

        // Live scene objects and DontDestroyOnLoad ones (no prefabs), in creation order.
        public static IList<GameObject> Objects => Engine.objects.FindAll(g => !g.destroyed).AsReadOnly();

        // OnMouseDown/OnMouseDrag reach only an object with an enabled collider.
        public static void Tap(GameObject go)
        {
            if (!Hit(go)) return;
            Aim(go);
            Engine.HostEvent(() => Engine.Send(go, "OnMouseDown", false, null, false));
        }

        public static void Drag(GameObject go, float dx)
        {
            if (!Hit(go)) return;
            Aim(go);
            Engine.HostEvent(() => Engine.Send(go, "OnMouseDown", false, null, false));
            for (int i = 0; i < 10; i++)
            {
                Vector3 m = Input.mousePosition;
                Input.mousePosition = new Vector3(m.x + dx / 10f, m.y, m.z);
                Engine.HostEvent(() => Engine.Send(go, "OnMouseDrag", false, null, false));
                Engine.Step();
            }
        }

        public static void Pause(bool paused) => Engine.HostEvent(() => Engine.Broadcast("OnApplicationPause", paused));

        // Next OnGUI pass: the n-th GUI call (1-based, toggles and text fields together) returns text.
        public static void SetField(int n, string text) => GUI.SetField(n, text);

        // Next OnGUI pass: the n-th GUI call, a toggle, returns the opposite value.
        public static void FlipToggle(int n) => GUI.FlipToggle(n);

        // What the last OnGUI pass drew: "toggle on"/"toggle off"/"text VALUE", in call order.
        public static IList<string> GuiFields => GUI.drawn.AsReadOnly();

        static bool Hit(GameObject go)
        {
            Collider2D c = go?.GetComponent<Collider2D>();
            return c != null && c.enabled;
        }

        static void Aim(GameObject go)
        {
            Camera cam = Camera.main;
            if (cam != null && go != null) Input.mousePosition = cam.WorldToScreenPoint(go.transform.position);
        }
    }
}
