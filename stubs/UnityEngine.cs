// Stand-in for the game engine's objects and frame loop (UnityEngine): objects in one scene, their
// components, and the loop that calls Awake, Start, Update, Invoke and coroutines as the engine does.
// Nothing is rendered; positions are world positions only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = Clone(original);
            clone.transform.SetParent(parent);
            Engine.Activate(clone);
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Activate(clone);
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once here and the argument is cast to GameObject, so passing
            // a component throws InvalidCastException; Unity accepts components and delays
            // destruction until after the current Update loop.
            var gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null);
            Engine.Remove(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
        }

        static GameObject Clone(GameObject original)
        {
            GameObject clone = CopyTree(original, null);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        // Copies the object with its children and its components' serialized fields.
        static GameObject CopyTree(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            foreach (Component component in original.components)
            {
                Component copied = copy.Add((Component)Activator.CreateInstance(component.GetType()));
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            // Field values are copied as they are, so a reference to an object
                            // inside the original tree still points at the original, unlike
                            // Unity's Instantiate, which redirects such references to the matching
                            // copies.
                            field.SetValue(copied, field.GetValue(component));
                        }
                    }
                }
            }
            copy.transform.SetParent(parent);
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity's GameObject.Find also accepts a path with
            // slashes.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // Only Awake follows activation here; OnEnable and OnDisable, which Unity calls on
            // SetActive, are never called.
            activeSelf = value;
            Engine.Activate(this);
        }

        // A Transform added later replaces the one the object had, as a RectTransform does.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = (T)Add(new T());
            Engine.Activate(this);
            return component;
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            if (component is Transform newTransform && transform != null)
            {
                newTransform.SetParent(transform.parent);
                transform.SetParent(null);
                transform.children.ToList().ForEach(child => child.SetParent(newTransform));
                components[0] = transform = newTransform;
            }
            else
            {
                transform ??= (Transform)component;
                components.Add(component);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        // Runs to the first yield at once, as the engine does, then on later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, steps = routine });
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    public class Canvas : Behaviour { }

    // Orthographic, over a fixed screen of ScreenWidth x ScreenHeight pixels.
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1920, ScreenHeight = 1080;
        public float orthographicSize = 5f;

        internal float UnitsPerPixel => 2f * orthographicSize / ScreenHeight;

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (screen.x - ScreenWidth / 2) * UnitsPerPixel, eye.y + (screen.y - ScreenHeight / 2) * UnitsPerPixel, eye.z + screen.z);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Console.WriteLine("Animator " + gameObject.name + ": trigger " + name);
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
    }

    /// <summary>
    /// The engine's part, called by the host: frames, the editor's gizmo pass, and the scene's objects.
    /// </summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float resume; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static bool quit;

        public static void RunFrames(int frames)
        {
            for (int frame = 0; frame < frames && !quit; frame++)
            {
                Time.time += Time.deltaTime;
                Routine[] waiting = routines.ToArray();
                // A frame here calls only Start, Update, due Invoke methods and coroutines,
                // without Unity's FixedUpdate, LateUpdate or OnDestroy.
                foreach (MonoBehaviour behaviour in Running().Where(b => !b.started).ToArray())
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                foreach (MonoBehaviour behaviour in Running().ToArray())
                {
                    Call(behaviour, "Update");
                }
                foreach (Invocation call in invokes.ToArray())
                {
                    if (call.due > Time.time || !invokes.Contains(call) || call.target.gameObject.destroyed) continue;
                    if (call.repeat < 0) invokes.Remove(call);
                    else call.due = Time.time + call.repeat;
                    Call(call.target, call.method);
                }
                foreach (Routine routine in waiting)
                {
                    routines.Remove(routine);
                    if (!routine.owner.gameObject.activeInHierarchy || routine.owner.gameObject.destroyed) continue;
                    if (routine.resume > Time.time) routines.Add(routine);
                    else Step(routine);
                }
            }
        }

        // What the editor draws over the scene.
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour behaviour in Running().ToArray())
            {
                Call(behaviour, "OnDrawGizmos");
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
        }

        // Awake runs once, when a component's object is first active.
        internal static void Activate(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Step(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext()) return;
                routine.resume = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
                routines.Add(routine);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        internal static void Clear()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            invokes.Clear();
            routines.Clear();
        }

        // An exception is written to the console and the frame goes on.
        static void Call(MonoBehaviour target, string method)
        {
            try
            {
                target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
