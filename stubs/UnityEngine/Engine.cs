// Stand-in for the Unity 4 engine (UnityEngine), only what the game's scripts call:
// the engine's inside: object lifecycle, messages, Instantiate, coroutines, physics, clip events, scenes, frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(); // scene objects, creation order
        internal static readonly List<Component> all = new List<Component>();       // their components (no Transforms)
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> pending = new List<Object>();
        static List<Component> deferred = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Animator anim, double at, string message)> clipEvents = new List<(Animator, double, string)>();
        internal static int assetDepth, deferDepth, busy, frame;
        internal static double time;
        static string pendingLevel;
        const double Eps = 1e-6;

        internal static void Error(string text) => Player.Print("error " + text);

        static void Error(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            var frames = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            string at = frames.FirstOrDefault(l => !l.StartsWith("at System.")) ?? frames.FirstOrDefault() ?? "";
            Error(e.GetType().Name + ": " + e.Message + " " + at);
        }

        // ---- components and life cycle ----

        internal static Component AddComponent(GameObject g, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.types)
                    if (t != null && g.GetComponent(t) == null) AddComponent(g, t);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.comps.Add(c);
            if (c is MonoBehaviour b) Fill(b);
            Register(new List<Component> { c });
            return c;
        }

        // New components of scene objects: listed, then woken now or after the scene build.
        static void Register(List<Component> made)
        {
            made.RemoveAll(c => c.go.asset);
            all.AddRange(made);
            foreach (var c in made)
                if (deferDepth > 0) { c.pendingWake = true; deferred.Add(c); }
            if (deferDepth > 0) return;
            foreach (var c in made)
                if (!c.destroyed && c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            c.pendingWake = false;
            c.OnActivate();
            if (c is MonoBehaviour b)
            {
                Call(b, "Awake");
                if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable");
            }
        }

        static void WakeDeferred()
        {
            var list = deferred;
            deferred = new List<Component>();
            foreach (var c in list) c.pendingWake = false;
            foreach (var c in list)
                if (!c.destroyed && c.go.activeInHierarchy) Wake(c);
        }

        static void Subtree(GameObject g, List<Component> into)
        {
            into.AddRange(g.comps.Where(c => !(c is Transform)));
            foreach (var t in g.transform.children) Subtree(t.go, into);
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now || g.asset || g.destroyed) return;
            var list = new List<Component>();
            Subtree(g, list);
            // Deactivation here only stops the coroutines of objects now inactive and calls no
            // OnDisable, unlike Unity, which calls OnDisable on each enabled behaviour that goes
            // inactive.
            if (!now)
            {
                foreach (var r in routines.ToArray())
                    if (!r.owner.go.activeInHierarchy) Stop(r);
                return;
            }
            foreach (var c in list)
            {
                if (c.destroyed || !c.go.activeInHierarchy) continue;
                if (!c.awoken) { if (!c.pendingWake) Wake(c); continue; }
                c.OnActivate();
                if (c is MonoBehaviour b && b.enabled) Call(b, "OnEnable");
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            // Disabling returns at once here, so no OnDisable is called, unlike Unity, which calls
            // it on each behaviour switched off while its object is active.
            if (!value || b.destroyed || !b.awoken || b.go.asset || !b.go.activeInHierarchy) return;
            if (b is MonoBehaviour m) Call(m, "OnEnable");
            else if (b is Animator a) Trigger(a, "");
        }

        // ---- destroy ----

        internal static void Destroy(Object o)
        {
            if (Object.Dead(o)) return;
            if (o is Transform) { Error("Can't destroy Transform component of " + o.name); return; }
            GameObject g = o as GameObject ?? (o as Component)?.go;
            if (g is null || g.asset) return;
            if (!pending.Contains(o)) pending.Add(o);
        }

        /// <summary>
        /// Neither OnDisable nor OnDestroy is called on what this destroys, unlike Unity, which
        /// calls them on the awake behaviours of a destroyed object.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.children.ToArray()) Kill(t.go);
                g.transform.parentT?.children.Remove(g.transform);
                foreach (var c in g.comps) c.destroyed = true;
                g.destroyed = true;
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
        }

        static void FlushDestroy()
        {
            while (pending.Count > 0)
            {
                var list = pending.ToArray();
                pending.Clear();
                foreach (var o in list) Kill(o);
            }
            Sweep();
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.destroyed);
            all.RemoveAll(c => c.destroyed);
            foreach (var r in routines.ToArray())
                if (r.owner.destroyed) Stop(r);
            clipEvents.RemoveAll(e => e.anim.destroyed);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            GameObject clone = CloneTree(src, map, made);
            foreach (var kv in map)
                if (kv.Key is Component s && !(s is Transform)) CopyFields(s, (Component)kv.Value, map);
            clone.name = src.name + "(Clone)";
            Transform t = clone.transform;
            t.localPosition = position ?? src.transform.position;
            t.localRotation = rotation ?? src.transform.rotation;
            t.localScale = src.transform.localScale;
            Register(made);
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(s.name) { layer = s.layer, tag = s.tag };
            g.self = s.self;
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (var c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
                made.Add(n);
            }
            foreach (var ct in s.transform.children)
            {
                Transform t = CloneTree(ct.go, map, made).transform;
                t.parentT = g.transform;
                g.transform.children.Add(t);
                t.localPosition = ct.localPosition;
                t.localRotation = ct.localRotation;
                t.localScale = ct.localScale;
            }
            return g;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // MonoBehaviours: the fields Unity serializes (+ enabled); stand-in components: all their state.
        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            bool mb = typeof(MonoBehaviour).IsAssignableFrom(type);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var k = type; k != typeof(Component) && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (var f in k.GetFields(flags))
                    if (!mb || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, false)))
                        list.Add(f);
            if (mb) list.Add(typeof(Behaviour).GetField("_enabled", BindingFlags.Instance | BindingFlags.NonPublic));
            return fieldCache[type] = list;
        }

        /// <summary>
        /// Fields of the game's own [Serializable] classes and structs, and of engine types not
        /// listed here, count as not serialized, so Instantiate leaves them at their defaults,
        /// unlike Unity, which serializes and copies them.
        /// </summary>
        static bool Serializable(Type t, bool element)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color)
                || t == typeof(Color32) || t == typeof(Rect) || t == typeof(Quaternion) || typeof(Object).IsAssignableFrom(t)) return true;
            if (element) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), true);
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], true);
        }

        // Serialized strings, lists and arrays are never null on a Unity scene object.
        static void Fill(MonoBehaviour b)
        {
            foreach (var f in Fields(b.GetType()))
            {
                if (f.GetValue(b) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(b, "");
                else if (t.IsArray) f.SetValue(b, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(b, Activator.CreateInstance(t));
            }
        }

        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(s.GetType())) f.SetValue(d, Dup(f.GetValue(s), map));
        }

        // References inside the original point at the clone's counterparts; collections are copied.
        static object Dup(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out var r) ? r : o;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) na.SetValue(Dup(a.GetValue(i), map), i);
                    return na;
                case IDictionary dct:
                    var nd = (IDictionary)Activator.CreateInstance(dct.GetType());
                    foreach (DictionaryEntry e in dct) nd[e.Key] = Dup(e.Value, map);
                    return nd;
                case IList l when l.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var x in l) nl.Add(Dup(x, map));
                    return nl;
                default:
                    return v;
            }
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // The method Unity would call: runtime type or its bases, public or not; argument count preferred.
        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out var m)) return m;
            MethodInfo any = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var k = type; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (var x in k.GetMethods(flags))
                {
                    if (x.Name != name || x.IsGenericMethodDefinition) continue;
                    int n = x.GetParameters().Length;
                    if (n == (withArg ? 1 : 0)) { m = x; break; }
                    if (n <= 1 && any == null) any = x;
                }
            return methods[key] = m ?? any;
        }

        // Calls a message; true when the behaviour has it. An IEnumerator result runs as a coroutine.
        internal static bool Call(MonoBehaviour b, string name, bool withArg = false, object arg = null)
        {
            var m = Method(b.GetType(), name, withArg);
            if (m == null) return false;
            if (b.destroyed) return true;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { withArg ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                if (m.Invoke(b, args) is IEnumerator e) StartCoroutine(b, e, null);
            }
            catch (Exception e) { Error(e); }
            return true;
        }

        // SendMessage: every MonoBehaviour of an active object.
        internal static void Send(GameObject g, string name, bool withArg, object arg, bool requireReceiver)
        {
            if (Object.Dead(g) || !g.activeInHierarchy) return;
            bool got = false;
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) got |= Call(b, name, withArg, arg);
            if (!got && requireReceiver) Error("SendMessage " + name + " has no receiver on " + g.name);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.go.activeInHierarchy;

        static void Phase(string message)
        {
            foreach (var c in all.ToArray())
                if (c is MonoBehaviour b && b.started && Method(b.GetType(), message, false) != null && Live(b))
                    Call(b, message);
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (var c in all.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.destroyed && b.go.activeInHierarchy) Call(b, message, true, arg);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (b.destroyed || !b.go.activeInHierarchy)
            {
                Error("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine, name = name };
            routines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next yield and files what it waits on.
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Error(e); more = false; }
            if (c.done) return;
            if (!more) { Finish(c); return; }
            c.frame = frame + 1;
            c.at = 0;
            c.endOfFrame = false;
            switch (c.routine.Current)
            {
                case WaitForSeconds w:
                    c.at = time + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    c.endOfFrame = true;
                    break;
                case Coroutine k:
                    if (!k.done) { c.child = k; k.waiter = c; }
                    break;
                case IEnumerator e:
                    var n = StartCoroutine(c.owner, e, null);
                    if (n != null && !n.done) { c.child = n; n.waiter = c; }
                    break;
            }
        }

        static void Finish(Coroutine c)
        {
            Stop(c);
            var w = c.waiter;
            c.waiter = null;
            if (w != null && !w.done) { w.child = null; Advance(w); }
        }

        static void Stop(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour b, string name)
        {
            foreach (var c in routines.ToArray())
                if (ReferenceEquals(c.owner, b) && c.name == name) Stop(c);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Stop(c); continue; }
                if (c.child != null || c.endOfFrame != endOfFrame) continue;
                if (!endOfFrame && (c.frame > frame || time + Eps < c.at)) continue;
                Advance(c);
            }
        }

        // ---- animator clip events ----

        internal static void Trigger(Animator a, string trigger)
        {
            // Animation here is a list of timed messages for each trigger: a trigger only
            // schedules its events, with no states, transitions or clip playback as in Unity's
            // Animator.
            if (!a.enabled || a.go.asset || a.destroyed || !a.go.activeInHierarchy) return;
            foreach (var e in a.events)
                if (e.trigger == trigger) clipEvents.Add((a, time + e.seconds, e.message));
        }

        static void FireClipEvents()
        {
            var due = clipEvents.Where(e => time + Eps >= e.at).OrderBy(e => e.at).ToList();
            clipEvents.RemoveAll(e => time + Eps >= e.at);
            foreach (var e in due)
                if (!e.anim.destroyed) Send(e.anim.go, e.message, false, null, true);
        }

        // ---- physics, lookups ----

        static void PhysicsStep()
        {
            // Bodies here only speed up from gravity and added force and slow down from drag.
            // Force is not divided by mass, and there are no collisions, rotation or sleeping,
            // unlike Unity's 2D physics.
            float dt = Time.fixedDeltaTime;
            foreach (var c in all.ToArray())
            {
                if (!(c is Rigidbody2D r) || r.destroyed || r.isKinematic || !r.go.activeInHierarchy) continue;
                r.velocity += (Physics2D.gravity * r.gravityScale + r.force) * dt;
                r.force = Vector2.zero;
                r.velocity *= 1f / (1f + r.drag * dt);
                r.transform.position += new Vector3(r.velocity.x * dt, r.velocity.y * dt, 0f);
            }
        }

        internal static Collider2D OverlapPoint(Vector2 p)
        {
            // Only enabled BoxCollider2Ds are tested, the first in creation order wins, and layers
            // are ignored; Unity's OverlapPoint tests every 2D collider shape.
            foreach (var c in all)
                if (c is BoxCollider2D b && !b.destroyed && b.enabled && b.go.activeInHierarchy && b.Contains(p)) return b;
            return null;
        }

        // The first enabled camera on an active object, one tagged "MainCamera" first.
        internal static Camera MainCamera()
        {
            // Unlike Unity's Camera.main, which gives null when no enabled camera is tagged
            // "MainCamera", this falls back to the first enabled camera.
            Camera first = null;
            foreach (var c in all)
                if (c is Camera cam && !cam.destroyed && cam.enabled && cam.go.activeInHierarchy)
                {
                    if (cam.go.tag == "MainCamera") return cam;
                    first = first ?? cam;
                }
            return first;
        }

        // Active objects only; "A/B/C" is an object C whose parent is B whose parent is A.
        internal static GameObject Find(string path)
        {
            var parts = path.Split('/');
            foreach (var g in objects)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; ok && i >= 0; i--)
                {
                    if (i == 0 && parts[0] == "") { ok = t.parentT is null; break; }
                    t = t.parentT;
                    ok = !(t is null) && t.name == parts[i];
                }
                if (ok) return g;
            }
            return null;
        }

        // ---- scenes and assets ----

        internal static GameObject BuildAsset(Func<GameObject> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        internal static void LoadLevel(string name)
        {
            if (!scenes.ContainsKey(name)) { Error("Level '" + name + "' couldn't be loaded: not registered"); return; }
            if (busy > 0) { pendingLevel = name; return; }
            DoLoad(name);
        }

        static void DoLoad(string name)
        {
            busy++;
            try
            {
                FlushDestroy();
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && !Kept(g)) Kill(g);
                Sweep();
                deferred.Clear();
                Application.loadedLevelName = name;
                deferDepth++;
                try { scenes[name](); }
                finally { deferDepth--; }
                WakeDeferred();
            }
            finally { busy--; }
            EndOfFrame();
        }

        static bool Kept(GameObject g)
        {
            for (var t = g.transform; !(t is null); t = t.parentT)
                if (t.go.keep) return true;
            return false;
        }

        // ---- frames ----

        internal static void Step()
        {
            busy++;
            try
            {
                frame++;
                // Each frame lasts exactly Time.fixedDeltaTime and FixedUpdate runs once per
                // frame; in Unity frames vary in length and FixedUpdate may run zero or several
                // times in one frame.
                time += Time.fixedDeltaTime;
                foreach (var c in all.ToArray())
                    if (c is MonoBehaviour b && !b.started && Live(b)) { b.started = true; Call(b, "Start"); }
                Phase("FixedUpdate");
                PhysicsStep();
                Phase("Update");
                Resume(false);
                FireClipEvents();
                Phase("LateUpdate");
                GUI.Begin();
                // OnGUI runs once per frame here, while Unity calls it once per GUI event, at
                // least for a layout and a repaint pass each frame.
                Phase("OnGUI");
                GUI.End();
                Resume(true);
            }
            finally { busy--; }
            EndOfFrame();
        }

        // Host input (tap, drag, pause) happens inside a frame: destroys and a level load follow it.
        internal static void HostEvent(Action action)
        {
            busy++;
            try { action(); }
            finally { busy--; }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            if (busy > 0) return;
            FlushDestroy();
            if (pendingLevel == null) return;
            string n = pendingLevel;
            pendingLevel = null;
            DoLoad(n);
        }

        internal static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            objects.Clear();
            all.Clear();
            pending.Clear();
            deferred.Clear();
            foreach (var r in routines.ToArray()) Stop(r);
            clipEvents.Clear();
            pendingLevel = null;
            busy = deferDepth = assetDepth = frame = 0;
            time = 0;
            Application.loadedLevelName = "";
            Input.mousePosition = Vector3.zero;
            GUI.Reset();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Social.Reset();
            FB.Reset();
        }
    }
}
