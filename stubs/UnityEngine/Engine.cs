// A plain stand-in for the Unity engine: the host's frame loop, physics step, time, input, cursor,
// application and scene loading. Engine is the host's side, which the game's scripts never call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        static HashSet<KeyCode> next = new HashSet<KeyCode>();
        internal static int? pendingScene;
        internal static int activeScene;

        /// <summary>
        /// True once Application.Quit was called.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Runs one frame: Start, the physics step, Update, LateUpdate, the destroys, then a pending
        /// scene load.
        /// </summary>
        public static void Frame()
        {
            previous = held;
            held = next;
            // Only Start, Update, LateUpdate, OnLevelWasLoaded and the enter and trigger exit
            // messages are sent here; Unity also sends Awake, OnEnable, OnDisable, FixedUpdate,
            // OnDestroy, the Stay messages and OnCollisionExit2D.
            foreach (MonoBehaviour script in Scripts().Where(started.Add))
            {
                Call(script, "Start");
            }
            // Bodies move once per frame by the frame's deltaTime, while Unity moves them in fixed
            // steps that can run zero or several times in a frame.
            Step();
            foreach (string message in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour script in Scripts().Where(started.Contains))
                {
                    Call(script, message);
                }
            }
            RemoveDestroyed();
            if (pendingScene is int scene)
            {
                pendingScene = null;
                foreach (GameObject gameObject in objects.Where(g => !Root(g).kept).ToList())
                {
                    Remove(gameObject);
                }
                activeScene = scene;
                foreach (MonoBehaviour script in Scripts())
                {
                    Call(script, "OnLevelWasLoaded", scene);
                }
                RemoveDestroyed();
            }
        }

        /// <summary>
        /// The keys held from the next frame on; no arguments for none.
        /// </summary>
        public static void Hold(params KeyCode[] keys)
        {
            next = new HashSet<KeyCode>(keys);
        }

        /// <summary>
        /// Takes the object and its children out of the scene, as a prefab asset is; Instantiate's
        /// copies of it join the scene.
        /// </summary>
        public static void Prefab(GameObject gameObject)
        {
            foreach (GameObject part in Tree(gameObject))
            {
                objects.Remove(part);
            }
        }

        /// <summary>
        /// Removes every object and restores time, cursor, keys, scene and quit, so tests start clean.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            started.Clear();
            contacts.Clear();
            overlaps.Clear();
            Hold();
            held = previous = next;
            pendingScene = null;
            activeScene = 0;
            quit = false;
            Time.timeScale = 1f;
            Cursor.visible = true;
        }

        internal static GameObject Root(GameObject gameObject)
        {
            Transform t = gameObject.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject;
        }

        static IEnumerable<GameObject> Tree(GameObject gameObject)
        {
            return new[] { gameObject }.Concat(gameObject.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.transform.parent = null;
            foreach (GameObject part in Tree(gameObject))
            {
                objects.Remove(part);
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
            }
        }

        static void RemoveDestroyed()
        {
            foreach (GameObject gameObject in destroying.ToList())
            {
                Remove(gameObject);
            }
            destroying.Clear();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static List<Collider2D> Colliders() => Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool IsLive(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject);

        static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        /// <summary>
        /// Sends a message to a live script by the name of its method, private or not; an exception
        /// is written to the console and the frame goes on.
        /// </summary>
        static void Call(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !IsLive(script))
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        static void Send(Collider2D to, string message, object arg)
        {
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(script, message, arg);
            }
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        /// <summary>
        /// Moves every body by gravity and velocity, x first and then y, stopping it flush against
        /// solid boxes, then sends the collision and trigger messages.
        /// </summary>
        static void Step()
        {
            const float eps = 1e-4f;
            List<Collider2D> colliders = Colliders();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Live().SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                // Gravity is fixed at 9.81 downward here, while Unity's Physics2D.gravity can be
                // changed.
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                var own = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
                var others = colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body).ToList();
                for (int axis = 0; axis < 2; axis++)
                {
                    float move = (axis == 0 ? body.velocity.x : body.velocity.y) * Time.deltaTime;
                    var blocks = new List<(Collider2D, Collider2D, float)>();
                    foreach (Collider2D a in own)
                    {
                        foreach (Collider2D b in others)
                        {
                            var p = a.Box;
                            var q = b.Box;
                            (float aMin, float aMax, float bMin, float bMax) = axis == 0 ? (p.minX, p.maxX, q.minX, q.maxX) : (p.minY, p.maxY, q.minY, q.maxY);
                            bool across = axis == 0 ? p.minY < q.maxY - eps && p.maxY > q.minY + eps : p.minX < q.maxX - eps && p.maxX > q.minX + eps;
                            float gap = move > 0 ? bMin - aMax : aMin - bMax;
                            if (across && move != 0 && gap >= -eps && Math.Abs(move) > gap)
                            {
                                blocks.Add((a, b, Math.Max(gap, 0f)));
                            }
                        }
                    }
                    if (blocks.Count > 0)
                    {
                        float room = blocks.Min(x => x.Item3);
                        move = Math.Sign(move) * room;
                        blocks.Where(x => x.Item3 - room < eps).ToList().ForEach(x => touching.Add(Pair(x.Item1, x.Item2)));
                        body.velocity = axis == 0 ? new Vector2(0f, body.velocity.y) : new Vector2(body.velocity.x, 0f);
                    }
                    body.transform.position = body.transform.position + (axis == 0 ? new Vector3(move, 0f, 0f) : new Vector3(0f, move, 0f));
                }
            }
            foreach (var (a, b) in touching.Where(pair => !contacts.Contains(pair)))
            {
                Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
            contacts = touching;

            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    var p = a.Box;
                    var q = b.Box;
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb
                        && p.minX < q.maxX - eps && p.maxX > q.minX + eps && p.minY < q.maxY - eps && p.maxY > q.minY + eps)
                    {
                        overlapping.Add(Pair(a, b));
                    }
                }
            }
            foreach (var (a, b) in overlapping.Where(pair => !overlaps.Contains(pair)))
            {
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
            }
            // A pair whose collider was disabled, deactivated or destroyed is dropped without a message.
            foreach (var (a, b) in overlaps.Where(pair => !overlapping.Contains(pair) && IsLive(pair.Item1) && IsLive(pair.Item2)))
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            overlaps = overlapping;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Here deltaTime is a fixed sixtieth of a second times timeScale. In Unity it is the
        /// measured time of the last frame, scaled by timeScale.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only ten keys, valued 0 to 9 in this order. Unity's KeyCode has far more members, and
        /// its values follow character codes.
        /// </summary>
        Space, A, D, W, Escape, LeftShift, LeftArrow, RightArrow, Keypad0, Keypad1
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.previous.Contains(key);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only sets a flag, while Unity's Application.Quit closes the running player.
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing: there is no renderer.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
