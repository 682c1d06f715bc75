// Stand-in for the Unity engine (not Unity's code): the run-time world. The one stand-in-only class that the
// start program and the tests drive: it resets the world, registers and loads scenes and runs frames. Each
// frame (1/60 s of game time) moves bodies and raises contacts, then calls Start, Update, due Invokes and
// coroutines, plays animations, and last carries out destroys and a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        public const float FrameTime = 1f / 60f;
        const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly HashSet<GameObject> _kept = new HashSet<GameObject>();
        static readonly List<(MonoBehaviour owner, double due, string method)> _invokes = new List<(MonoBehaviour, double, string)>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string, string), MethodInfo> _methods = new Dictionary<(Type, string, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        static bool _building;
        static int? _pendingLoad;
        static long _frame;

        static double Now => _frame * (double)FrameTime;

        public static bool QuitRequested { get; internal set; }
        public static int SceneCount => _scenes.Count;
        public static int LoadedScene { get; private set; }

        /// <summary>Every live object, active or not, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => _objects.ToList();

        /// <summary>Destroys every object at once and starts game time, input and scenes afresh.</summary>
        public static void Reset()
        {
            foreach (var go in _objects.ToList()) MarkDestroyed(go);
            _objects.Clear();
            _toDestroy.Clear();
            _kept.Clear();
            _invokes.Clear();
            _coroutines.Clear();
            _scenes.Clear();
            _contacts.Clear();
            _pendingLoad = null;
            _frame = 0;
            LoadedScene = 0;
            QuitRequested = false;
            Time.time = 0f;
            Time.deltaTime = FrameTime;
            Input.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
        }

        public static void RegisterScene(string name, Action build) => _scenes.Add((name, build));

        internal static int SceneIndex(string name) => _scenes.FindIndex(s => s.name == name);

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= _scenes.Count) Debug.LogError("Scene " + index + " couldn't be loaded: it is not registered");
            else _pendingLoad = index;
        }

        /// <summary>
        /// Destroys what DontDestroyOnLoad does not keep, builds the scene, then calls Awake on its active
        /// behaviours in creation order.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (var go in _objects.Where(g => g.transform.parent == null && !_kept.Contains(g)).ToList()) DestroyNow(go);
            LoadedScene = index;
            _building = true;
            try { _scenes[index].build(); }
            finally { _building = false; }
            foreach (var mb in _objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
                if (!mb.awoken && mb) Awake(mb);
        }

        /// <summary>Runs frames for the given game time, stopping early once the application quits.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--) Step();
        }

        public static void Step()
        {
            _frame++;
            Time.time = (float)Now;
            // Every frame lasts exactly 1/60 s of game time here, whereas Unity's deltaTime
            // follows the real frame time.
            Time.deltaTime = FrameTime;
            Physics();
            var behaviours = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var mb in behaviours.Where(b => b.awoken && !b.started))
                if (Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (var mb in behaviours.Where(b => b.started))
                if (Runs(mb)) Call(mb, "Update");
            foreach (var due in _invokes.Where(i => i.due <= Now + 1e-9).OrderBy(i => i.due).ToList())
            {
                _invokes.Remove(due);
                if (due.owner) Call(due.owner, due.method);
            }
            foreach (var c in _coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) _coroutines.Remove(c);
                else if (c.lastFrame < _frame && Now + 1e-9 >= c.resumeAt) Advance(c);
            }
            foreach (var animation in Live<Animation>()) animation.Advance(FrameTime);
            Input.EndFrame();
            foreach (var obj in _toDestroy.ToList()) DestroyNow(obj);
            _toDestroy.Clear();
            if (_pendingLoad is int load)
            {
                _pendingLoad = null;
                LoadScene(load);
            }
        }

        static bool Runs(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<T> Live<T>() => ActiveObjects().SelectMany(g => g.components.OfType<T>()).ToList();

        internal static IEnumerable<GameObject> ActiveObjects() => _objects.Where(g => g.activeInHierarchy);

        internal static void Register(GameObject go) => _objects.Add(go);

        internal static void Added(MonoBehaviour mb)
        {
            if (!_building && mb.gameObject.activeInHierarchy) Awake(mb);
        }

        /// <summary>Awake for the behaviours that an activation has just made active.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (_building || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken) Awake(mb);
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            // Only Awake is called; OnEnable, which Unity calls right after Awake for an enabled
            // behaviour, never runs in this stub.
            Call(mb, "Awake");
        }

        internal static MethodInfo FindMethod(Type type, string name, Type[] argumentTypes)
        {
            var key = (type, name, string.Join(",", argumentTypes.Select(t => t.FullName)));
            if (_methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argumentTypes.Length &&
                    m.GetParameters().Zip(argumentTypes, (p, a) => p.ParameterType.IsAssignableFrom(a)).All(ok => ok));
            return _methods[key] = found;
        }

        static void Call(MonoBehaviour mb, string method)
        {
            var m = FindMethod(mb.GetType(), method, Type.EmptyTypes);
            if (m != null) Call(mb, m, null);
            else if (method != "Awake" && method != "Start" && method != "Update")
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
        }

        /// <summary>As in the engine, an exception in a script is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, MethodInfo method, object[] arguments)
        {
            try { method.Invoke(mb, arguments); }
            catch (TargetInvocationException e)
            {
                var inner = e.InnerException;
                var at = inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " " + at);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => _invokes.Add((owner, Now + delay, method));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = _frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more) _coroutines.Remove(c);
            else c.resumeAt = Now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            // A Transform passed on its own is kept without any message; Unity also keeps it but
            // logs an error.
            if (obj == null) return;
            if (obj is GameObject go)
            {
                go.transform.parentTransform?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Transform)) obj.destroyed = true;
        }

        /// <summary>
        /// Destroyed behaviours get no OnDisable or OnDestroy call here, while Unity calls both.
        /// </summary>
        static void MarkDestroyed(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            _objects.Remove(go);
            _kept.Remove(go);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject)?.transform ?? (target as Component)?.transform;
            while (t?.parent != null) t = t.parent;
            if (t != null) _kept.Add(t.gameObject);
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            var found = ActiveObjects().SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).Cast<Object>()).ToList();
            var array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }

        /// <summary>
        /// Copies an object with its children and components as a root object at the original's world position.
        /// Fields that point into the original's hierarchy point to the matching copies; a script's public
        /// fields are copied, its private ones start as new, as the engine serialises them.
        /// </summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject ?? throw new NotSupportedException("Instantiate " + original);
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map, null);
            copy.transform.localPosition = source.transform.position;
            foreach (var (from, to) in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList()) CopyFields(from, to, map);
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            if (source.transform is RectTransform) copy.ReplaceTransform();
            copy.transform.CopyFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, map, copy.transform);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == typeof(World).Assembly;
                foreach (var f in t.GetFields(Members).Where(f => !f.IsInitOnly && (engine || f.IsPublic)))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                // Other references, such as an instance of a serialisable class, stay shared with
                // the original; a copy made by Unity gets its own instance.
                default: return value;
            }
        }

        /// <summary>Bodies move by their velocity; collider pairs that start to overlap raise contact messages.</summary>
        static void Physics()
        {
            // Bodies only move by their velocity here, with no gravity, drag, rotation or
            // push-back on contact. In Unity a dynamic Rigidbody2D falls under gravity and is kept
            // from passing through other colliders.
            foreach (var body in Live<Rigidbody2D>())
            {
                var p = body.transform.position;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) == 0) p.x += body.velocity.x * FrameTime;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) == 0) p.y += body.velocity.y * FrameTime;
                body.transform.position = p;
            }
            var colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var started = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if ((BodyOf(pair.Item1) == null && BodyOf(pair.Item2) == null) || !Overlap(pair.Item1, pair.Item2)) continue;
                    touching.Add(pair);
                    if (!_contacts.Contains(pair)) started.Add(pair);
                }
            _contacts = touching;
            foreach (var (a, b) in started)
            {
                if (!a || !b) continue;
                // Messages go only to the colliders' own objects and only when contact begins.
                // Unity also sends them to the object holding the attached Rigidbody2D, and it
                // sends Stay and Exit messages too.
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        }

        static void Send(GameObject go, string method, object argument)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                var m = FindMethod(mb.GetType(), method, new[] { argument.GetType() });
                if (m != null && mb) Call(mb, m, new[] { argument });
            }
        }

        static Rigidbody2D BodyOf(Collider2D c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
            return null;
        }

        /// <summary>Circles and axis-aligned boxes at their world position, sized by their own scale.</summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            var (aCircle, aCentre, aHalf) = Shape(a);
            var (bCircle, bCentre, bHalf) = Shape(b);
            var d = bCentre - aCentre;
            if (aCircle && bCircle) return d.sqrMagnitude < (aHalf.x + bHalf.x) * (aHalf.x + bHalf.x);
            // Boxes stay aligned to the axes whatever the transform's rotation, unlike Unity,
            // where a box collider turns with its transform.
            if (!aCircle && !bCircle) return Math.Abs(d.x) < aHalf.x + bHalf.x && Math.Abs(d.y) < aHalf.y + bHalf.y;
            var (centre, radius, boxCentre, half) = aCircle ? (aCentre, aHalf.x, bCentre, bHalf) : (bCentre, bHalf.x, aCentre, aHalf);
            var nearest = new Vector2(Math.Clamp(centre.x, boxCentre.x - half.x, boxCentre.x + half.x),
                                      Math.Clamp(centre.y, boxCentre.y - half.y, boxCentre.y + half.y));
            return (centre - nearest).sqrMagnitude < radius * radius;
        }

        static (bool circle, Vector2 centre, Vector2 half) Shape(Collider2D c)
        {
            var s = c.transform.localScale;
            Vector2 centre = c.transform.position;
            if (c is CircleCollider2D circle)
            {
                float r = circle.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return (true, centre, new Vector2(r, r));
            }
            var size = c is BoxCollider2D box ? box.size : Vector2.zero;
            return (false, centre, new Vector2(size.x * Math.Abs(s.x) / 2f, size.y * Math.Abs(s.y) / 2f));
        }
    }
}
