// Stand-in for the Unity engine's player loop: lifecycle messages, frames, coroutines, Invoke,
// the plain 2D physics step, queued Android answers, and the host calls that example/ and the
// tests use (Frame, Pointer, Focus, Unload). Not Unity's code.
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        const float FrameTime = 1f / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(string target, string method, object value, int at)> messages = new List<(string, string, object, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        // Calls a message method by name, private or protected, declared on the type or a base.
        internal static object Call(Component c, string name, object value)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return methods[(type, name)] = found;
        }

        internal static void Enable(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        static void Disable(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            coroutines.RemoveAll(co => co.owner == mb);
            Call(mb, "OnDisable", null);
        }

        // The object's activeInHierarchy changed to `on`: its components and its active children's hear it.
        internal static void Activate(GameObject go, bool on)
        {
            if (!on) touching.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || go.activeInHierarchy != on) continue;
                if (on) Enable(c); else Disable(c);
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static void DestroyObject(GameObject go)
        {
            foreach (Transform child in go.transform) Object.Destroy(child.gameObject);
            bool wasActive = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray()) Remove(c, wasActive);
            go.destroyed = true;
            go.transform.SetParent(null, true);
            objects.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            Remove(c, c.gameObject.activeInHierarchy);
            c.gameObject.components.Remove(c);
        }

        static void Remove(Component c, bool active)
        {
            if (active) Disable(c);
            c.destroyed = true;
            if (c is MonoBehaviour mb && mb.awoken) Call(c, "OnDestroy", null);
            invokes.RemoveAll(i => i.owner == c);
        }

        // Instantiate: a new object with a copy of each component and of its serialized fields;
        // references to the source object's own components point at the copy's.
        internal static GameObject Copy(GameObject source)
        {
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.SetActive(false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            for (int i = 1; i < source.components.Count; i++)
                for (Type t = source.components[i].GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!(f.IsPublic && !f.IsNotSerialized) && f.GetCustomAttribute<SerializeField>() == null) continue;
                        object value = f.GetValue(source.components[i]);
                        if (value is Component vc && vc.gameObject == source) value = copy.components[source.components.IndexOf(vc)];
                        if (value is GameObject vg && vg == source) value = copy;
                        f.SetValue(copy.components[i], value);
                    }
            copy.SetActive(source.activeSelf);
            return copy;
        }

        // Runs a coroutine to its next yield; false when it has ended.
        internal static bool Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) return false;
            co.frame = frame;
            // A yielded Coroutine or IEnumerator only waits one frame here; Unity waits until it
            // has finished.
            co.until = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) yield return mb;
        }

        static void Begin(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            Call(mb, "Start", null);
        }

        // One frame of 1/60 s: queued messages, Start, physics, Update, coroutines and Invoke.
        public static void Frame()
        {
            frame++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (var m in messages.ToArray())
                if (m.at <= frame && messages.Remove(m)) GameObject.Find(m.target)?.SendMessage(m.method, m.value);

            foreach (MonoBehaviour mb in Behaviours().ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Begin(mb);
            // Physics runs once a frame on the scaled deltaTime, not on Unity's fixed timestep.
            Physics();
            foreach (MonoBehaviour mb in Behaviours())
            {
                Begin(mb);
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update", null);
            }

            foreach (Coroutine co in coroutines.ToArray())
                if (coroutines.Contains(co) && co.frame < frame && Time.time >= co.until && !Step(co)) coroutines.Remove(co);
            foreach (var i in invokes.ToArray())
                if (Time.time >= i.at && invokes.Remove(i)) Call(i.owner, i.method, null);
            Input.up = false;
        }

        public static void Frames(float seconds)
        {
            for (int i = 0; i < (int)System.Math.Round(seconds / FrameTime); i++) Frame();
        }

        // Bodies move; a body's box that overlaps a box without a body triggers, or is pushed out.
        static void Physics()
        {
            float dt = Time.deltaTime;
            List<BoxCollider2D> statics = new List<BoxCollider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (body != null) { if (body.simulated) bodies.Add(body); }
                else if (box != null) statics.Add(box);
            }
            // Bodies are only tested against boxes without a body, so two bodies pass through each
            // other, unlike Unity.
            foreach (Rigidbody2D body in bodies)
            {
                if (!body.gameObject.activeInHierarchy) continue;
                Transform t = body.transform;
                t.position += (Vector3)(body.velocity * dt);
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                if (box == null) continue;
                foreach (BoxCollider2D other in statics)
                {
                    if (!body.gameObject.activeInHierarchy) break;
                    if (!other.gameObject.activeInHierarchy) continue;
                    Vector3 d = t.position - other.transform.position;
                    // The box size ignores the transform's scale and the collider offset, both of
                    // which Unity applies.
                    float ox = (box.size.x + other.size.x) / 2 - System.Math.Abs(d.x);
                    float oy = (box.size.y + other.size.y) / 2 - System.Math.Abs(d.y);
                    if (ox <= 0 || oy <= 0) { touching.Remove((box, other)); continue; }
                    if (box.isTrigger || other.isTrigger)
                    {
                        // A trigger pair enters once until it separates. No OnTriggerExit2D is
                        // ever sent, unlike Unity.
                        if (!touching.Add((box, other))) continue;
                        body.gameObject.SendMessage("OnTriggerEnter2D", other);
                        other.gameObject.SendMessage("OnTriggerEnter2D", box);
                        continue;
                    }
                    // The body is pushed out and keeps its full speed, as if perfectly bouncy.
                    // Unity's default material does not bounce.
                    Vector2 v = body.velocity;
                    if (ox < oy)
                    {
                        float s = d.x != 0 ? System.Math.Sign(d.x) : -System.Math.Sign(v.x);
                        t.position += new Vector3(s * ox, 0, 0);
                        body.velocity = new Vector2(s * System.Math.Abs(v.x), v.y);
                    }
                    else
                    {
                        float s = d.y != 0 ? System.Math.Sign(d.y) : -System.Math.Sign(v.y);
                        t.position += new Vector3(0, s * oy, 0);
                        body.velocity = new Vector2(v.x, s * System.Math.Abs(v.y));
                    }
                    body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
                    other.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(box));
                }
            }
        }

        // The Android side answers with UnitySendMessage, half a second (30 frames) later.
        internal static void Answer(string target, string method, object value)
        {
            messages.Add((target, method, value, frame + 30));
        }

        // The pointer: held down at a screen x, or lifted (a tap on the play field).
        public static void Pointer(float x, bool down)
        {
            Input.mousePosition = new Vector3(x, Input.mousePosition.y, 0);
            Input.up = Input.down && !down;
            Input.down = down;
        }

        public static void Focus(bool focus)
        {
            foreach (GameObject go in objects.ToArray()) go.SendMessage("OnApplicationFocus", focus);
        }

        // Destroys every object of the scene, so that the next Scene.Load starts afresh.
        public static void Unload()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) Object.Destroy(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            messages.Clear();
            touching.Clear();
            Input.down = Input.up = false;
        }
    }
}
