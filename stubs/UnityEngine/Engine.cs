// Stand-in for the Unity engine (not Unity itself): the small part of the host that loads scene 0 and plays its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> screenText = new List<string>();
        internal static string click;
        internal static bool loading;
        // Objects to remove, with the seconds left before they go (0: at the end of this frame).
        static readonly Dictionary<GameObject, float> destroying = new Dictionary<GameObject, float>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Action scene;

        public static int FrameCount { get; private set; }
        public static bool HasQuit { get; internal set; }
        // What the last frame's OnGUI drew.
        public static IReadOnlyList<string> ScreenText => screenText;

        // Starts afresh with the scene that build makes: every object goes, those kept on load too.
        public static void Load(Action build)
        {
            scene = build;
            objects.ToList().ForEach(Remove);
            Input.held.Clear();
            Input.before.Clear();
            touching.Clear();
            screenText.Clear();
            FrameCount = 0;
            HasQuit = false;
            Build();
        }

        // Takes an object and its children out of the scene: only what Instantiate makes of it plays.
        public static GameObject Prefab(GameObject g)
        {
            foreach (GameObject part in g.Tree())
                objects.Remove(part);
            return g;
        }

        // Presses the on-screen button whose caption starts with caption, in the next frame.
        public static void Click(string caption) => click = caption;

        public static void Frame(params KeyCode[] keys)
        {
            Input.held = new HashSet<KeyCode>(keys);
            for (List<MonoBehaviour> fresh; (fresh = Components<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0;)
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Bodies move and contacts are found once per frame, using the frame's deltaTime and
            // before Update. Unity instead steps 2D physics on its own fixed timestep.
            Physics();
            foreach (MonoBehaviour b in Started())
                Send(b, "Update");
            foreach (Animator a in Components<Animator>())
                a.Advance();
            foreach (AudioSource s in Components<AudioSource>())
                s.Advance();
            screenText.Clear();
            foreach (MonoBehaviour b in Started())
                Send(b, "OnGUI");
            click = null;
            foreach (GameObject g in destroying.Keys.ToList())
                if ((destroying[g] -= Time.deltaTime) < 0 && destroying.Remove(g))
                    Remove(g);
            if (loading)
            {
                loading = false;
                objects.Where(g => !g.kept).ToList().ForEach(Remove);
                Build();
            }
            Input.before = Input.held;
            FrameCount++;
        }

        internal static IEnumerable<T> Components<T>() => objects.SelectMany(g => g.components).OfType<T>().ToList();

        static List<MonoBehaviour> Started() => Components<MonoBehaviour>().Where(b => b.started).ToList();

        static void Build()
        {
            int first = objects.Count;
            scene();
            objects.Skip(first).ToList().ForEach(Awake);
        }

        /// <summary>
        /// This sends no Awake message to scripts, unlike Unity, which calls Awake on every new
        /// behaviour. It only starts each AudioSource that has a clip, as Unity's play-on-awake
        /// would.
        /// </summary>
        internal static void Awake(GameObject g)
        {
            foreach (AudioSource s in g.components.OfType<AudioSource>().Where(s => s.clip))
                s.Play();
        }

        internal static void Destroy(GameObject g, float t) => destroying[g] = Math.Min(t, destroying.GetValueOrDefault(g, t));

        static void Remove(GameObject g)
        {
            g.transform.SetParent(null);
            foreach (GameObject part in g.Tree().ToList())
            {
                objects.Remove(part);
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
            }
        }

        // Bodies move by their velocity (no gravity, no bounce); circles that begin to overlap touch.
        static void Physics()
        {
            foreach (Rigidbody2D body in Components<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            CircleCollider2D[] circles = Components<CircleCollider2D>().ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < circles.Length; i++)
                for (int j = i + 1; j < circles.Length; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    Vector3 gap = a.transform.position - b.transform.position;
                    // Any two circles can touch here, with or without a Rigidbody2D, unlike Unity,
                    // where at least one of them needs a body. No Stay or Exit message is ever
                    // sent.
                    if (MathF.Sqrt(gap.x * gap.x + gap.y * gap.y) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }

        internal static void SendAll(GameObject g, string message, object argument = null)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                Send(b, message, argument);
        }

        // Calls a message by name, private ones too; an exception goes to standard error and the frame goes on.
        static void Send(MonoBehaviour b, string message, object argument = null)
        {
            (Type, string) key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{key.Item1.Name}.{message}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}
