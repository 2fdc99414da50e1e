// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.SocialPlatforms), no part
// of the game: only the members that src/ and the host call. Engine is the host's side: the build list, the
// loaded scene's objects, taps and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Engine
    {
        // Each scene's name and the code that lays it out, in build order
        public static readonly List<(string name, Action layout)> buildList = new();
        // The loaded scene's objects
        public static readonly List<GameObject> objects = new();
        internal static int scene = -1, sceneToLoad = -1;
        internal static AsyncOperation loading;
        internal static bool tapped;
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new();
        internal static readonly List<IEnumerator> coroutines = new();

        public static void Tap() => tapped = true;

        // One frame of the given seconds: a pending scene, Start, Update, due Invokes, coroutines
        public static void Frame(float seconds)
        {
            if (loading != null && loading.allowSceneActivation) sceneToLoad = loading.scene;
            if (sceneToLoad >= 0) Load(sceneToLoad);
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = tapped;
            tapped = false;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                if (!b.gameObject.activeInHierarchy) continue;
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.gameObject.activeInHierarchy) b.Call("Update");
            while (invokes.Count > 0)
            {
                var due = invokes.MinBy(i => i.time);
                if (due.time > Time.time) break;
                invokes.Remove(due);
                due.target.Call(due.method);
            }
            // Whatever a coroutine yields is ignored, so every yield waits exactly one frame, and
            // coroutines keep running when their object is switched off; Unity waits on a yielded
            // instruction such as WaitForSeconds and stops coroutines on deactivation.
            coroutines.RemoveAll(c => !c.MoveNext());
            Input.down = false;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Load(int index)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            loading = null;
            sceneToLoad = -1;
            scene = index;
            buildList[index].layout();
            foreach (GameObject o in objects.ToList())
                if (o.activeInHierarchy) o.Enable();
        }
    }

    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Switching off calls no OnDisable, and switching on calls Awake and OnEnable only on this
        /// object's own behaviours, not on children that become active with it; Unity does both.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (activeInHierarchy) Enable();
        }

        internal void Enable()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                b.Call("OnEnable");
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Calls the method, private too, on every component that has it
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is dropped silently here, while Unity's
            // SendMessage logs an error by default when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, Any);
            if (m == null) return;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.target == this && i.method == methodName);

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        // Runs the IEnumerator method to its first yield, then a step a frame
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null);
            if (routine.MoveNext()) Engine.coroutines.Add(routine);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 eulerAngles;
        /// <summary>
        /// forward stays (0, 0, 1) because Rotate never changes it; in Unity it follows the
        /// object's rotation.
        /// </summary>
        public Vector3 forward = Vector3.forward;

        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static class Time
    {
        public static float time, deltaTime;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static readonly System.Random random = new();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for one run, while Unity's PlayerPrefs persist between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum RuntimePlatform { OSXPlayer, WindowsEditor, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Input
    {
        internal static bool down;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new();
        public bool applyRootMotion;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// A trigger stays set until it is overwritten; Unity resets a trigger once a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Plays its clip until the clip's length has passed or Stop
    public class AudioSource : Component
    {
        public AudioClip clip;
        float end = float.NegativeInfinity;

        public bool isPlaying => Time.time < end;
        public void Play() => end = Time.time + (clip?.length ?? 0);
        public void Stop() => end = float.NegativeInfinity;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        /// <summary>
        /// Nothing moves a body here, since velocity is only stored, whereas Unity's physics would
        /// move the object.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) => gameObject = other;
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal int scene;
    }

    // No sign-in service here: authentication always fails
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // Scenes come in the next frame, as in Unity
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.buildList[Engine.scene].name, buildIndex = Engine.scene };

        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Engine.buildList.FindIndex(s => s.name == sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}
