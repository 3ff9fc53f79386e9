// Stand-in for Unity's scene management: the host registers a builder per scene, which plays the part of the scene file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single, Additive
    }

    internal class SceneData
    {
        internal string name;
        internal int buildIndex;
        internal bool loaded;
    }

    public struct Scene
    {
        readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name
        {
            get { return data?.name; }
        }

        public int buildIndex
        {
            get { return data == null ? -1 : data.buildIndex; }
        }

        public bool isLoaded
        {
            get { return data != null && data.loaded; }
        }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, (int index, Action build)> builders = new Dictionary<string, (int, Action)>();
        static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly SceneData dontDestroyScene = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
        internal static SceneData building;

        static SceneManager()
        {
            Reset();
        }

        /// <summary>
        /// Not part of Unity: registers the code that builds a scene's objects.
        /// </summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            builders[name] = (buildIndex, build);
        }

        /// <summary>
        /// The scene being built, else the first loaded scene.
        /// </summary>
        internal static SceneData SceneForNewObjects
        {
            get { return building ?? loaded.FirstOrDefault() ?? dontDestroyScene; }
        }

        internal static void Reset()
        {
            builders.Clear();
            loaded.Clear();
            building = null;
            loaded.Add(new SceneData { name = "Untitled", buildIndex = -1, loaded = true });
        }

        public static Scene GetActiveScene()
        {
            return new Scene(loaded.FirstOrDefault());
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(loaded.FirstOrDefault(x => x.name == name));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            // A build index with no registered builder makes First throw here, while Unity logs an
            // error and loads nothing.
            LoadScene(builders.First(x => x.Value.index == sceneBuildIndex).Key);
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            // When called outside a frame, the load runs at once, so the scene is built and
            // op.isDone is already true on return; Unity never finishes a scene load inside the
            // call.
            Simulation.AtEndOfFrame(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (SceneData s in loaded.ToArray())
                        Unload(s);
                }
                Build(sceneName);
                op.isDone = true;
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            // The only loaded scene gets unloaded here too, while Unity declines to unload the
            // last loaded scene.
            Simulation.AtEndOfFrame(() =>
            {
                SceneData s = loaded.FirstOrDefault(x => x.name == sceneName);
                if (s != null)
                    Unload(s);
                op.isDone = true;
            });
            return op;
        }

        static void Unload(SceneData s)
        {
            foreach (GameObject go in GameObject.all.Where(x => x.transform.parent == null && x.sceneData == s).ToArray())
                Object.Destroy(go);
            s.loaded = false;
            loaded.Remove(s);
        }

        /// <summary>
        /// Runs the scene's builder with the lifecycle held back, as a scene file is read whole
        /// before its scripts wake: then Awake and OnEnable run object by object.
        /// </summary>
        static void Build(string sceneName)
        {
            var entry = builders[sceneName];
            var s = new SceneData { name = sceneName, buildIndex = entry.index, loaded = true };
            loaded.Add(s);
            building = s;
            try
            {
                entry.build();
            }
            finally
            {
                building = null;
            }
            var nodes = new List<GameObject>();
            foreach (GameObject root in GameObject.all.Where(x => x.transform.parent == null && x.sceneData == s).ToArray())
                nodes.AddRange(root.Subtree());
            GameObject.FireActivation(nodes);
        }
    }
}
