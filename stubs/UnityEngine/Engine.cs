// Plain stand-in for the Unity engine (not Unity): the frame loop, time, input and debug drawing.
// EngineHost is the host's hook and has no Unity counterpart: the program that plays the engine's
// part builds the scene, feeds input and runs frames through it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();

        /// <summary>
        /// Runs one frame: Start once before a behaviour's first Update, Update on enabled
        /// behaviours of active objects, then the destroys that are due.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(Runs))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Runs))
            {
                Call(behaviour, "Update");
            }
            var due = destroys.Where(d => d.due <= Time.time).ToList();
            destroys.RemoveAll(due.Contains);
            foreach (var d in due)
            {
                DestroyNow(d.obj);
            }
            Input.down.Clear();
            Input.up.Clear();
        }

        /// <summary>Empties the scene between runs, with no callbacks.</summary>
        public static void ClearScene()
        {
            objects.Clear();
            destroys.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Input.axes.Clear();
            Time.time = 0f;
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform)
            {
                MakePrefab(child.gameObject);
            }
        }

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key)) { Input.down.Add(key); }
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) { Input.up.Add(key); }
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) { return; }
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Kill(component);
                return;
            }
            var gameObject = (GameObject)obj;
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            Kill(gameObject);
        }

        /// <summary>A destroyed GameObject takes its children, and OnDestroy runs on its behaviours.</summary>
        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is MonoBehaviour behaviour) { Call(behaviour, "OnDestroy"); }
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                foreach (Component component in gameObject.components) { Kill(component); }
                foreach (Transform child in gameObject.transform) { Kill(child.gameObject); }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>The physics step, fixed whatever the frame rate; 0.02 s as in a new Unity project.</summary>
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
    }

    public enum KeyCode { E, R, V, Tab, Alpha1, Mouse0, Mouse1 }

    /// <summary>Keys and axes are fed by the host through EngineHost; Down and Up hold for one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    public static class Debug
    {
        /// <summary>Draws nothing: the stand-in has no renderer.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
