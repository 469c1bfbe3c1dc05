// Stands in for the Unity engine: one scene of GameObjects, their components and lifecycle, the clock,
// Invoke and coroutines, and a plain physics step. The host (the example) steps it and delivers collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // Unity's idiom: a destroyed object tests false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = EngineHost.Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineHost.Wake(copy);
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0f) =>
            EngineHost.Schedule(obj, null, t, -1, () => EngineHost.DestroyNow(obj));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            EngineHost.scene.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes<RequireComponent>())
                if (!components.Any(r.type.IsInstanceOfType)) Attach((Component)Activator.CreateInstance(r.type));
            return (T)Attach(new T());
        }

        /// <summary>
        /// This only wakes the object on activation; unlike Unity, it never sends OnEnable or
        /// OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) EngineHost.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        public T GetComponentInParent<T>() =>
            GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.gameObject.GetComponentInParent<T>());

        public static GameObject Find(string name) => EngineHost.Active().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal Component CopyTo(GameObject owner)
        {
            // MemberwiseClone shares every reference field, so a copy's field that points to the
            // original's child still points there; Unity remaps such references to the copy's own
            // children.
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return owner.Attach(c);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 right => rotation.Right();
        /// <summary>
        /// Transform has just one position, which is neither local nor world, so a child never
        /// moves with its parent, unlike Unity.
        /// </summary>
        public void SetParent(Transform p) { parent?.children.Remove(this); parent = p; p?.children.Add(this); }
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.WriteLine(message);
        public void Invoke(string method, float time) => EngineHost.Schedule(this, method, time, -1, () => EngineHost.Send(this, method));
        public void InvokeRepeating(string method, float time, float repeatRate) =>
            EngineHost.Schedule(this, method, time, repeatRate, () => EngineHost.Send(this, method));
        public void CancelInvoke(string method) => EngineHost.timers.RemoveAll(t => t.owner == this && t.method == method);

        public void StartCoroutine(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // Anything other than WaitForSeconds waits 0, so when started before the timer loop it
            // resumes in that same step, whereas Unity waits for the next frame.
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            EngineHost.Schedule(this, null, wait, -1, () => StartCoroutine(routine));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    // For the host alone: steps the clock, delivers collisions, clears the scene.
    public static class EngineHost
    {
        internal class Timer { public object owner; public string method; public float due, repeat; public Action run; }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();

        internal static IEnumerable<GameObject> Active() => scene.Where(g => g.activeInHierarchy).ToList();
        static IEnumerable<Behaviour> Behaviours() => Active().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();

        public static void Clear()
        {
            scene.Clear();
            timers.Clear();
            Time.time = 0;
        }

        // Takes an object and its children out of the scene, to be used as a prefab.
        public static GameObject Prefab(GameObject obj)
        {
            obj.inScene = false;
            scene.Remove(obj);
            foreach (Transform c in obj.transform.children) Prefab(c.gameObject);
            return obj;
        }

        /// <summary>
        /// One call is both a fixed step and a frame, with FixedUpdate run exactly once; there is
        /// no contact detection, so bodies pass through each other and touch only when the host
        /// calls Collide.
        /// </summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (GameObject g in Active()) Wake(g);
            foreach (Behaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (Behaviour b in Behaviours()) Send(b, "FixedUpdate");
            foreach (Rigidbody r in Active().SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.isKinematic).ToList())
            {
                if (r.useGravity) r.velocity += Vector3.up * (-9.81f * dt);
                r.transform.position += r.velocity * dt;
            }
            foreach (Behaviour b in Behaviours()) Send(b, "Update");
            for (Timer t; (t = timers.Where(x => x.due <= Time.time).OrderBy(x => x.due).FirstOrDefault()) != null;)
            {
                if (t.repeat < 0) timers.Remove(t);
                else t.due += t.repeat;
                t.run();
            }
        }

        // Calls OnCollisionEnter on the scripts of both objects, each with a Collision naming the other.
        public static void Collide(GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self.activeInHierarchy)
                    foreach (Component c in self.components.ToList()) Send(c, "OnCollisionEnter", new Collision(other));
        }

        internal static void Schedule(object owner, string method, float delay, float repeat, Action run) =>
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + delay, repeat = repeat, run = run });

        internal static void Send(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            foreach (Component c in g.components.Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component c in original.components.Where(c => !(c is Transform))) c.CopyTo(copy);
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (Component c in g.components.Where(c => c.awoken)) Send(c, "OnDestroy");
            g.destroyed = true;
            scene.Remove(g);
            timers.RemoveAll(t => g.components.Contains(t.owner));
        }
    }
}
