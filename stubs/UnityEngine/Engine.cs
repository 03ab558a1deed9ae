// Stands in for Unity's engine (see README.md): the host's side, which Unity itself would play.
// Not part of Unity's API; only the example and the tests call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The mouse or a finger: the object it is on and the texture coordinate there.</summary>
        public class Pointer
        {
            internal GameObject target;
            internal Vector2 uv;
            internal bool pressed, held, released;
            internal Vector3 screenPoint;
        }

        /// <summary>Each scene's builder by name: it makes the scene's objects.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        public static float frameStep = 0.02f;
        /// <summary>FixedUpdate runs once for each fixedStep of scaled time that has passed, so
        /// none, one or several times a frame.</summary>
        const float fixedStep = 0.02f;
        static float fixedTime;
        public static bool quit;
        /// <summary>The GUI labels of the last frame.</summary>
        public static readonly List<string> labels = new List<string>();
        public static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        // Input for the next frame: keys stay held and the tilt stays until changed; the rest
        // lasts one frame.
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 tilt;
        public static float mouseX, mouseY;
        public static string typed;
        internal static readonly Pointer mouse = new Pointer { screenPoint = new Vector3(100, 100, 0) };
        internal static readonly Pointer touch = new Pointer { screenPoint = new Vector3(200, 200, 0) };
        static readonly List<Action> triggers = new List<Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string nextScene;

        public static IEnumerable<GameObject> Active() { return objects.Where(o => o.activeInHierarchy).ToList(); }
        public static string Path(GameObject obj) { return obj.transform.Path; }

        /// <summary>Destroys every object and builds the named scene; an unknown name is logged
        /// as an error and changes nothing.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name ?? "", out Action build))
            {
                Console.WriteLine("error: scene '" + name + "' is not known");
                return;
            }
            foreach (GameObject obj in objects.ToList())
                Remove(obj);
            scene = name;
            Console.WriteLine("scene " + name);
            build();
        }

        /// <summary>A press on obj at the texture coordinate uv; released with Release.</summary>
        public static void Press(GameObject obj, Vector2 uv)
        {
            mouse.target = obj;
            mouse.uv = uv;
            mouse.pressed = mouse.held = true;
        }
        /// <summary>The held button moves over obj to uv, pressed first if it was up.</summary>
        public static void Drag(GameObject obj, Vector2 uv)
        {
            if (!mouse.held)
                Press(obj, uv);
            mouse.target = obj;
            mouse.uv = uv;
        }
        public static void Release() { mouse.released = mouse.held; }
        public static void Touch(GameObject obj, Vector2 uv)
        {
            touch.target = obj;
            touch.uv = uv;
        }
        /// <summary>OnTriggerEnter or OnTriggerExit reaches each object with the other's collider.</summary>
        public static void Trigger(bool enter, GameObject a, GameObject b)
        {
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            triggers.Add(() =>
            {
                SendAll(a, message, b.GetComponent<Collider>());
                SendAll(b, message, a.GetComponent<Collider>());
            });
        }

        /// <summary>A remote player joins the host: a copy of the manager's playerPrefab that is
        /// not the local player.</summary>
        public static GameObject Join(NetworkManager manager) { return manager.Spawn(false, true); }

        /// <summary>Delivers a SyncVar's value as UNet does: to its hook, or else to the field.</summary>
        public static void Sync(GameObject obj, string field, object value)
        {
            foreach (NetworkBehaviour behaviour in obj.GetComponents<NetworkBehaviour>())
            {
                FieldInfo info = behaviour.GetType().GetField(field);
                string hook = info?.GetCustomAttribute<SyncVarAttribute>()?.hook;
                if (hook != null)
                    Method(behaviour, hook).Invoke(behaviour, new[] { value });
                else
                    info?.SetValue(behaviour, value);
            }
        }

        /// <summary>One frame as Unity runs it: Start, FixedUpdate, triggers, mouse messages,
        /// Update, LateUpdate and OnGUI; then destroys and a scene load.</summary>
        public static void Frame()
        {
            labels.Clear();
            Time.deltaTime = frameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0;)
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            for (fixedTime += Time.deltaTime; fixedTime >= fixedStep; fixedTime -= fixedStep)
                Each("FixedUpdate");
            foreach (Action trigger in triggers)
                trigger();
            if (mouse.target)
            {
                if (mouse.pressed)
                    SendAll(mouse.target, "OnMouseDown");
                SendAll(mouse.target, "OnMouseOver");
                if (mouse.released)
                    SendAll(mouse.target, "OnMouseUp");
            }
            Each("Update");
            Each("LateUpdate");
            Each("OnGUI");

            foreach (Object obj in destroyQueue.ToList())
                if (obj is GameObject gameObject)
                    Remove(gameObject);
                else
                    obj.destroyed = true;
            destroyQueue.Clear();
            string next = nextScene;
            nextScene = null;
            if (next != null)
                Load(next);

            triggers.Clear();
            mouse.held &= !mouse.released;
            mouse.pressed = mouse.released = false;
            touch.target = null;
            mouseX = mouseY = 0;
            typed = null;
        }

        /// <summary>Clears every object, preference and input, and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToList())
                Remove(obj);
            prefs.Clear();
            keys.Clear();
            triggers.Clear();
            destroyQueue.Clear();
            mouse.target = touch.target = null;
            mouse.pressed = mouse.held = mouse.released = false;
            tilt = new Vector3();
            mouseX = mouseY = 0;
            typed = scene = nextScene = null;
            quit = false;
            Time.time = fixedTime = 0;
            Time.timeScale = 1;
            frameStep = 0.02f;
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            objects.Remove(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (Component component in obj.components)
                component.destroyed = true;
            foreach (Transform child in obj.transform.children.ToList())
                Remove(child.gameObject);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }
        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && Live(behaviour))
                    Send(behaviour, message);
        }
        static void SendAll(GameObject obj, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in obj.GetComponents<MonoBehaviour>())
                if (Live(behaviour))
                    Send(behaviour, message, args);
        }

        static MethodInfo Method(object target, string name)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>Calls the message if the behaviour has it; one that throws is logged, as in Unity.</summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = Method(behaviour, message);
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
