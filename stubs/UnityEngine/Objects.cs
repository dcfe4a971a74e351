// A stand-in for the Unity engine: game objects, components and the player loop that the host calls once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal Scene scene = SceneManager.active;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub returns components on inactive children as well. Unity's
        /// GetComponentInChildren skips objects that are not active unless told otherwise.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? scene.objects.Where(o => o.transform.parent == transform).Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public static GameObject Find(string name) => SceneManager.active.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => SceneManager.active.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        /// <summary>
        /// In this stub, position is a plain field that does not move with the parent. In Unity, a
        /// child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Transform parent;
        Vector3 euler;

        public Vector3 up
        {
            get
            {
                var r = MathF.PI / 180;
                var u = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitY, System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * r, euler.x * r, euler.z * r));
                return new Vector3(u.X, u.Y, u.Z);
            }
        }

        public void Rotate(float x, float y, float z) => euler = new Vector3(euler.x + x, euler.y + y, euler.z + z);
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? (float)value : 0f;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
    }

    /// The engine's frame: the host calls Frame once a frame with its time step.
    public static class PlayerLoop
    {
        static List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>
        /// This stub calls only Start and Update. Unity also calls Awake, OnEnable and the other
        /// event methods.
        /// </summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = SceneManager.active.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts)
                if (Runs(script) && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            foreach (var script in scripts)
                if (Runs(script) && script.started)
                    Call(script, "Update");
            foreach (var coroutine in coroutines.ToList())
                if (Time.time >= coroutine.wake)
                {
                    coroutines.Remove(coroutine);
                    // Coroutines stop only when their owner's scene is no longer active. Unity
                    // also stops them when the owner's object is deactivated.
                    if (coroutine.owner.gameObject.scene == SceneManager.active)
                        Resume(coroutine.owner, coroutine.routine);
                }
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour script) =>
            script.enabled && script.gameObject.activeInHierarchy && script.gameObject.scene == SceneManager.active;

        static void Call(MonoBehaviour script, string method) => Try(() =>
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
            return true;
        });

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (Try(routine.MoveNext))
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // An exception in a script is written to standard error and the frame goes on, as in Unity's console.
        static bool Try(Func<bool> run)
        {
            try { return run(); }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
                return false;
            }
        }
    }
}
