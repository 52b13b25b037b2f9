// Stand-in for the Unity player loop (not rebuilt here). The host calls Engine.Run to play frames
// at a fixed Time.deltaTime: Start, Update, coroutines, Invoke, end-of-frame destroys and scene
// loads, in that order. Scenes are built by the code the host registers with SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingScene;
        static int building;
        static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Plays frames until the given seconds of game time have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 0.001f));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Destroys every object, kept ones included, and clears pending work and time.</summary>
        public static void Reset()
        {
            foreach (var root in roots.ToList()) DestroyNow(root);
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingScene = null;
            Time.time = 0;
        }

        /// <summary>An object outside the scene, as a prefab in the project is; Instantiate puts copies in.</summary>
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, true);
        }

        /// <summary>Every object of the scene, roots first, each followed by its children.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(Subtree);
        }

        /// <summary>Tells every script of the scene that the application was paused or resumed.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var script in LiveScripts()) Call(script, "OnApplicationPause", paused);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var o in Subtree(child.gameObject)) yield return o;
        }

        static List<MonoBehaviour> LiveScripts()
        {
            return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToList();
        }

        static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            foreach (var script in LiveScripts().Where(b => !b.started))
            {
                if (!script.live) continue;
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in LiveScripts().Where(b => b.started))
                if (script.live) Call(script, "Update");
            foreach (var routine in coroutines.ToList())
            {
                if (routine.waitEndOfFrame || routine.frame >= frame || routine.wakeTime > Time.time) continue;
                Step(routine);
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.owner != null) Call(due.owner, due.method);
            }
            foreach (var routine in coroutines.Where(r => r.waitEndOfFrame).ToList()) Step(routine);
            foreach (var obj in pendingDestroy.ToList()) DestroyNow(obj);
            pendingDestroy.Clear();
            if (pendingScene != null) LoadPendingScene();
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            Action build;
            if (!SceneManager.builders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (var root in roots.Where(r => !r.keepOnLoad).ToList()) DestroyNow(root);
            building++;
            try { build(); }
            finally { building--; }
            foreach (var root in roots.ToList()) Refresh(root);
            SceneManager.RaiseLoaded(new Scene { name = name });
        }

        /// <summary>
        /// Brings each script under the object in line with its state: Awake the first time it is
        /// active in the scene, then OnEnable; OnDisable when it stops being active.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (building > 0) return;
            foreach (var obj in Subtree(go).ToList())
            {
                foreach (var script in obj.components.OfType<MonoBehaviour>().ToList())
                {
                    bool live = !script.destroyed && obj.InScene && obj.activeInHierarchy;
                    if (live && !script.live)
                    {
                        script.live = true;
                        if (!script.awoken)
                        {
                            script.awoken = true;
                            Call(script, "Awake");
                        }
                        if (script.live) Call(script, "OnEnable");
                    }
                    else if (!live && script.live)
                    {
                        script.live = false;
                        Call(script, "OnDisable");
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                if (component is MonoBehaviour script) Retire(script);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            foreach (var o in Subtree(go).ToList())
            {
                foreach (var script in o.components.OfType<MonoBehaviour>()) Retire(script);
                foreach (var component in o.components) component.destroyed = true;
                o.destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        static void Retire(MonoBehaviour script)
        {
            if (script.live)
            {
                script.live = false;
                Call(script, "OnDisable");
            }
            if (script.awoken) Call(script, "OnDestroy");
            script.destroyed = true;
            coroutines.RemoveAll(c => c.owner == script);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine c)
        {
            if (!c.owner.live)
            {
                Finish(c);
                return;
            }
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                Finish(c);
                return;
            }
            object current = c.routine.Current;
            c.frame = frame;
            c.wakeTime = current is WaitForSeconds wait ? Time.time + wait.seconds - 0.0001f : 0;
            c.waitEndOfFrame = current is WaitForEndOfFrame;
        }

        static void Finish(Coroutine c)
        {
            coroutines.Remove(c);
        }

        /// <summary>Calls a script's method by name, as Unity does, logging what it throws.</summary>
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var key = (script.GetType(), method);
            MethodInfo info;
            if (!methods.TryGetValue(key, out info))
            {
                for (Type t = script.GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = info;
            }
            if (info == null) return;
            try { info.Invoke(script, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame lasts a fixed 0.05 seconds here, so Engine.Run(1) plays 20 frames (1 / 0.05 -
        /// 0.001 rounds up to 20). In Unity, deltaTime is measured anew each frame and varies.
        /// </summary>
        public static float deltaTime { get { return 0.05f; } }

        public static float time { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// A coroutine that yields another Coroutine resumes in the next frame here. Step treats any
    /// yielded value other than WaitForSeconds and WaitForEndOfFrame as a one-frame wait. Unity
    /// instead waits until the yielded coroutine has finished.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float wakeTime;
        internal bool waitEndOfFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Step has no case for this type, so a coroutine yielding it resumes in the next frame's
    /// coroutine pass, after Update. Unity resumes it after the next physics step.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in for a scene in the build: the host's code that creates its objects.</summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>Loads at the end of the frame, replacing every object not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
        }
    }
}
