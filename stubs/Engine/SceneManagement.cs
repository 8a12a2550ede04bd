// Stand-in of UnityEngine.SceneManagement: scenes are names mapped to builders that the host
// (player/) registers; a builder makes the objects the scene file would hold.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(string name, int buildIndex) { data = new SceneData { name = name, buildIndex = buildIndex }; }
        public string name { get { return data?.name; } }
        public int buildIndex { get { return data?.buildIndex ?? -1; } }
        public bool isLoaded { get { return data != null && data.loaded; } }
        public int handle { get { return data?.GetHashCode() ?? 0; } }
        public bool IsValid() { return data != null; }
        public GameObject[] GetRootGameObjects()
        {
            var d = data;
            return Runtime.AllObjects().Where(g => g.transform.parent == null && g.sceneValue.data == d).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
        public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
        public override bool Equals(object o) { return o is Scene s && s.data == data; }
        public override int GetHashCode() { return handle; }
    }

    internal class SceneData { public string name; public int buildIndex; public bool loaded; }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
        static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<PendingLoad> pending = new List<PendingLoad>();
        static Scene active;
        internal static double loadedAt;

        class PendingLoad { public string name; public LoadSceneMode mode; public AsyncOperation op; public bool unload; public Scene scene; }

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Host side: the scenes of the build, in build order.</summary>
        public static void Register(string name, Action builder)
        {
            builders.RemoveAll(b => b.Key == name);
            builders.Add(new KeyValuePair<string, Action>(name, builder));
        }

        internal static void Reset()
        {
            loaded.Clear(); pending.Clear(); active = default(Scene);
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }

        public static int sceneCount { get { return loaded.Count; } }
        public static int sceneCountInBuildSettings { get { return builders.Count; } }
        public static Scene GetActiveScene() { return active; }
        public static Scene GetSceneAt(int index) { return loaded[index]; }
        public static Scene GetSceneByName(string name) { return loaded.FirstOrDefault(s => s.name == name); }
        public static Scene GetSceneByBuildIndex(int index) { return loaded.FirstOrDefault(s => s.buildIndex == index); }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            var old = active; active = scene;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Queue(NameOf(sceneBuildIndex), mode); }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex)); }
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded || loaded.Count < 2) return null;
            var op = new AsyncOperation();
            pending.Add(new PendingLoad { unload = true, scene = scene, op = op });
            return op;
        }

        static string NameOf(int index) { return index >= 0 && index < builders.Count ? builders[index].Key : "#" + index; }

        static AsyncOperation Queue(string name, LoadSceneMode mode)
        {
            if (!builders.Any(b => b.Key == name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            pending.Add(new PendingLoad { name = name, mode = mode, op = op });
            return op;
        }

        /// <summary>Loads or unloads what was asked for during the frame (called at its end).</summary>
        internal static void ProcessLoads()
        {
            while (pending.Count > 0)
            {
                var p = pending[0];
                pending.RemoveAt(0);
                if (p.unload) Unload(p.scene);
                else Load(p.name, p.mode);
                p.op.Finish();
            }
        }

        /// <summary>Host side: loads a scene at once (the first scene, the `scene` command).</summary>
        public static void LoadNow(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Queue(name, mode) != null) ProcessLoads();
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var s in loaded.ToList()) Unload(s);
            int index = builders.FindIndex(b => b.Key == name);
            var scene = new Scene(name, index);
            scene.data.loaded = true;
            loaded.Add(scene);
            // The active scene is set here without raising activeSceneChanged, unlike Unity, which
            // raises that event when a Single load makes the new scene active.
            if (mode == LoadSceneMode.Single || !active.isLoaded) { active = scene; loadedAt = Time.time; }
            Runtime.building = new List<GameObject>();
            Runtime.buildScene = scene;
            try { builders[index].Value(); }
            finally { Runtime.FinishBuild(); }
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(Scene scene)
        {
            foreach (var go in Runtime.AllObjects().Where(g => g.transform.parent == null && g.sceneValue.data == scene.data).ToList())
                Runtime.DestroyNow(go);
            scene.data.loaded = false;
            loaded.Remove(scene);
            if (active == scene) active = loaded.FirstOrDefault();
            sceneUnloaded?.Invoke(scene);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        /// <summary>
        /// Progress here is only 0 or 1, and allowSceneActivation is never read, so setting it to
        /// false does not hold a load back, unlike Unity, where loading waits at 0.9 until it is
        /// true.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// A handler added after Finish has run is never called in this stub, unlike Unity, which
        /// calls a handler added to an already finished operation at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Finish() { isDone = true; completed?.Invoke(this); }
    }
}
