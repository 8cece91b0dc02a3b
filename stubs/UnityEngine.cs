// Stand-in for the Unity engine (4.x API), which cannot run here. It holds only the members that
// the game's scripts call, each doing the engine's work, and the Host, which plays the engine's
// part: frames at a fixed step, game time, coroutines, messages, GUI, the pointer and levels.
// Bodies move at their velocity; the host reports the contacts. Art and sound are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A new object in the scene with the original's tag and copies of its components.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Components after the transform are copied field by field, so a list or other
            // reference field is shared with the original. Unity's clone, by contrast, gets its
            // own copies of serialized lists and arrays.
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
                clone.Add((Component)c.MemberwiseClone());
            return original is GameObject ? clone : clone.GetComponent(original.GetType());
        }

        // Marked at once, so nothing more is called on it; it leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null)
                obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            Add(new Transform());
        }

        public Transform transform => (Transform)components[0];
        public Animation animation => GetComponent<Animation>();
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => !o.destroyed && o.name == name);

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Host.Call(c, "Awake");
            return c;
        }

        // Calls the method on each component that has it; one that returns IEnumerator runs as a coroutine.
        public void SendMessage(string methodName, object value)
        {
            // A component without the method is skipped silently. Unity's SendMessage logs an
            // error when no component receives the message.
            foreach (Component c in components.ToArray())
                Host.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StartCoroutine_Auto(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public static void print(object message) => Host.Log(message.ToString());
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    // y up, z forward, as in Unity.
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        N.Vector3 n => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        internal static N.Vector3 To(Vector3 v) => v.n;
        public float magnitude => n.Length();
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.n, b.n);
        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.n + b.n);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.n - b.n);
        public static Vector3 operator *(Vector3 a, float d) => From(a.n * d);
    }

    public struct Quaternion
    {
        N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Turns z forward onto the direction, keeping y up: yaw about y, then pitch about x.
        public static Quaternion LookRotation(Vector3 forward) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(
            MathF.Atan2(forward.x, forward.z), MathF.Atan2(-forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)), 0));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        public static Vector3 operator *(Quaternion rotation, Vector3 v) => Vector3.From(N.Vector3.Transform(Vector3.To(v), rotation.q));
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Bodies feel no gravity here, and Frame only moves them by their velocity. In Unity a
        /// Rigidbody falls under gravity by default.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
        public Transform transform => gameObject.transform;
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class Animation : Behaviour
    {
        string playing;

        /// <summary>
        /// Play always returns true, and the clip counts as playing until the next Play. Unity
        /// returns false for a clip it cannot play and stops a clip that has ended.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            if (playing != animation)
                Host.Log(gameObject.name + " plays \"" + animation + "\"");
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Log("sound " + clip.name);
    }

    public class Texture2D : Object
    {
        public Texture2D(string name) { this.name = name; }
    }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class GUIStyle { }

    // GUI coordinates: x right, y down from the top left, as the pointer's.
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class GUI
    {
        public static void Box(Rect position, string text, GUIStyle style) => Host.labels.Add(text);

        // True on the frame a press starts inside the rect, for the first button drawn there.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.labels.Add(text);
            // Here the button answers on the press. Unity's GUI.Button answers when the pointer is
            // released over it.
            if (!Host.pressStarted || !position.Contains(Input.mousePosition))
                return false;
            Host.pressStarted = false;
            return true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Host.levelToLoad = index;
        }

        public static void Quit() => Host.Log("quit");
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button number is ignored, unlike Unity, which tells the buttons apart. Unity's
        /// mousePosition also counts y up from the bottom of the screen, not down from the top as
        /// the pointer does here.
        /// </summary>
        public static bool GetMouseButton(int button) => down;
    }

    // The engine's part, driven by the example or a test.
    public static class Host
    {
        public const float step = 0.02f;
        public static Action<int> buildLevel;
        public static readonly List<string> lines = new List<string>();
        public static List<string> labels = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int? levelToLoad;
        internal static bool pressStarted;
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Log(string text)
        {
            string line = $"[{Time.time,6:0.00}s] {text}";
            lines.Add(line);
            Console.WriteLine(line);
        }

        static bool Alive(Component c) => !c.destroyed && !c.gameObject.destroyed;

        internal static void Call(Component c, string method, params object[] args)
        {
            if (!Alive(c))
                return;
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine && c is MonoBehaviour owner)
                StartCoroutine(owner, routine);
        }

        // Runs at once to the first yield; WaitForSeconds resumes it after that much game time.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Alive(owner) && routine.MoveNext())
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public static void Frame()
        {
            // Every frame advances a fixed 0.02 s before scaling, unlike Unity, whose frame time
            // varies.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] live = objects.ToArray().SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in live.Where(b => b.enabled && started.Add(b)))
                Call(b, "Start");
            foreach (MonoBehaviour b in live.Where(b => b.enabled))
                Call(b, "Update");
            foreach (Rigidbody r in objects.SelectMany(o => o.components).OfType<Rigidbody>())
                r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
            foreach (var c in coroutines.ToArray())
            {
                if (Alive(c.owner) && c.due > Time.time)
                    continue;
                coroutines.Remove(c);
                StartCoroutine(c.owner, c.routine);
            }
            labels = new List<string>();
            foreach (MonoBehaviour b in live.Where(b => b.enabled))
                Call(b, "OnGUI");
            pressStarted = false;
            objects.RemoveAll(o => o.destroyed);
            objects.ForEach(o => o.components.RemoveAll(c => c.destroyed));
            if (levelToLoad is int level)
            {
                Clear();
                Log("level " + level + " loaded");
                buildLevel?.Invoke(level);
            }
        }

        // The pointer, in GUI coordinates.
        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = pressStarted = true;
        }

        public static void Release() => Input.down = false;

        // Physics' reports, to both objects of a contact.
        public static void Collide(GameObject a, GameObject b)
        {
            a.SendMessage("OnCollisionEnter", new Collision(b));
            b.SendMessage("OnCollisionEnter", new Collision(a));
        }

        public static void Trigger(string message, GameObject trigger, GameObject other)
        {
            trigger.SendMessage(message, other.GetComponent<Collider>());
            other.SendMessage(message, trigger.GetComponent<Collider>());
        }

        static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            levelToLoad = null;
        }

        // Empties the scene and restores time and the pointer, for the next test.
        public static void Reset()
        {
            Clear();
            lines.Clear();
            labels.Clear();
            buildLevel = null;
            Time.timeScale = 1;
            Time.time = Time.deltaTime = 0;
            Application.loadedLevel = 0;
            Input.down = pressStarted = false;
        }
    }
}
