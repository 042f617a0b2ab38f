// Stand-in for the Unity engine, which no registry serves and which cannot run here. It holds only
// the members that src/ and the host in example/ call, and does the engine's work plainly: frames,
// messages, sphere colliders with triggers and ray casts, scenes, input and a text screen. It draws
// and plays nothing: sounds and animations are printed. Engine is the host's handle on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene, the scene builders the host registers in build order, and the frame loop.
    /// </summary>
    public static class Engine
    {
        public static readonly List<Action> scenes = new List<Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> drawn = new List<string>();
        public static int level = -1;
        public static bool quit;
        internal static int pending = -1;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.gameObject.activeSelf)
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }

        static void SendAll(string message) => Live<MonoBehaviour>().ForEach(b => Send(b, message));

        static void SendTrigger(string message, Collider to, Collider other) => to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, other));

        /// <summary>
        /// One frame of 0.02 s: Start for new components, FixedUpdate and a physics step unless time
        /// is stopped, Update, OnGUI; then destroyed objects leave and a requested scene loads.
        /// </summary>
        public static void Frame()
        {
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Step();
            }
            SendAll("Update");
            drawn.Clear();
            GUI.clickTaken = false;
            SendAll("OnGUI");
            objects.RemoveAll(o => o.destroyed);
            Input.keys.Clear();
            Input.click = null;
            Input.mouseX = Input.mouseY = 0;
            if (pending >= 0) Load(pending);
        }

        static void Load(int n)
        {
            pending = -1;
            level = n;
            objects = new List<GameObject>();
            touching.Clear();
            scenes[n]();
            Console.WriteLine("Loaded scene " + n);
        }

        static void Step()
        {
            foreach (var rb in Live<Rigidbody>()) rb.transform.position += rb.velocity * Time.deltaTime;
            var colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool touch = (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    bool was = touching.Contains((a, b));
                    if (touch) now.Add((a, b));
                    string message = touch ? (was ? "OnTriggerStay" : "OnTriggerEnter") : (was ? "OnTriggerExit" : null);
                    if (message == null) continue;
                    SendTrigger(message, a, b);
                    SendTrigger(message, b, a);
                }
            touching = now;
        }
    }

    /// <summary>Base of everything in a scene.</summary>
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var component = (Component)c.MemberwiseClone();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;
    }

    /// <summary>An object of the scene; it joins the loaded scene when made.</summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>A script; the engine calls its messages by name.</summary>
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>Position and rotation, following the parent's.</summary>
    public class Transform : Component
    {
        public Transform parent;
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);

        public void LookAt(Transform target)
        {
            var d = (target.position - position).normalized;
            if (float.IsNaN(d.x)) return;
            rotation = Quaternion.Euler(new Vector3((float)(-Math.Asin(d.y) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0));
        }
    }

    /// <summary>A camera; nothing is rendered.</summary>
    public class Camera : Component { }

    /// <summary>A sphere of radius at its object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    /// <summary>A collider moved by its script, never below the ground at y = 0.</summary>
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            transform.position = new Vector3(p.x, Math.Max(p.y, 0), p.z);
        }
    }

    /// <summary>A body that each physics step moves by its velocity; its mass is 1.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    /// <summary>Prints what it plays, standing in for the speakers.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine(gameObject.name + " plays " + clip.name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine(clip.name + " plays at " + position);
    }

    /// <summary>A sound, known by its name.</summary>
    public class AudioClip : Object { }

    /// <summary>Prints what it plays, standing in for the animation system.</summary>
    public class Animation : Component
    {
        public void CrossFade(string animation) => Console.WriteLine(gameObject.name + " animates " + animation);
    }

    /// <summary>A point or direction.</summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public Vector3 normalized => this * (1 / magnitude);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>A rotation.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float s = (float)Math.Sin(angle * Math.PI / 360);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(angle * Math.PI / 360));
        }

        /// <summary>Degrees about z, then x, then y, as Unity turns.</summary>
        public static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, Vector3.forward);

        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            var c = Vector3.Cross(from, to);
            float w = from.magnitude * to.magnitude + Vector3.Dot(from, to);
            float n = (float)Math.Sqrt(Vector3.Dot(c, c) + w * w);
            return n == 0 ? new Quaternion(1, 0, 0, 0) : new Quaternion(c.x / n, c.y / n, c.z / n, w / n);
        }
    }

    /// <summary>A half-line with a unit direction.</summary>
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    /// <summary>What a ray cast hit.</summary>
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
    }

    /// <summary>Ray casts against the scene's colliders.</summary>
    public static class Physics
    {
        /// <summary>
        /// The nearest non-trigger collider along the ray within maxDistance, leaving out those the
        /// ray starts inside.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            foreach (var c in Engine.Live<Collider>().Where(c => !c.isTrigger))
            {
                var center = c.transform.position;
                var oc = ray.origin - center;
                float b = Vector3.Dot(oc, ray.direction), inside = Vector3.Dot(oc, oc) - c.radius * c.radius;
                if (inside <= 0 || b * b < inside) continue;
                float t = -b - (float)Math.Sqrt(b * b - inside);
                if (t < 0 || t > maxDistance) continue;
                maxDistance = t;
                hit.collider = c;
                hit.point = ray.origin + ray.direction * t;
                hit.normal = (hit.point - center).normalized;
            }
            return hit.collider != null;
        }
    }

    /// <summary>Keys the scripts read.</summary>
    public enum KeyCode { E, L, P, Tab, Escape, Mouse0 }

    /// <summary>The input the host passes for the current frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouse;
        public static float mouseX, mouseY;
        public static Vector3? click;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouse;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    /// <summary>A screen rectangle, from the top left.</summary>
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {width}, {height})");
    }

    /// <summary>Records what is drawn for the host; a button takes the frame's click once.</summary>
    public static class GUI
    {
        internal static bool clickTaken;

        public static void Box(Rect position, string text) => Engine.drawn.Add($"box {position} {text}");

        public static bool Button(Rect r, string text)
        {
            Engine.drawn.Add($"button {r} {text}");
            if (clickTaken || !(Input.click is Vector3 c) || c.x < r.x || c.y < r.y || c.x >= r.x + r.width || c.y >= r.y + r.height) return false;
            return clickTaken = true;
        }
    }

    /// <summary>The screen's size in pixels.</summary>
    public static class Screen
    {
        public static int width = 1024, height = 768;
    }

    /// <summary>The mouse cursor.</summary>
    public static class Cursor
    {
        public static bool visible = true;
    }

    /// <summary>Scene loading and quitting, both at the end of the frame.</summary>
    public static class Application
    {
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Game time; a frame is 0.02 s scaled by timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    /// <summary>Random numbers.</summary>
    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Math helpers.</summary>
    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }
}
