// Stand-in of the Unity engine's scene manager (not Unity itself). There are no scene files: the host
// registers the build's scenes in order, each with the code that builds its objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<Scene> scenes = new List<Scene>();
        private static readonly List<Action> builders = new List<Action>();
        private static Scene activeScene;
        private static int? requested;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => scenes.Count;

        public static void AddScene(string sceneName, Action build)
        {
            scenes.Add(new Scene { buildIndex = scenes.Count, name = sceneName });
            builders.Add(build);
        }

        public static Scene GetActiveScene() => activeScene;

        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            requested = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name records -1 here, so the later load fails on scenes[-1]; Unity
            // reports that the scene is not in the build.
            requested = scenes.FindIndex(s => s.name == sceneName);
        }

        internal static void LoadRequested()
        {
            if (requested == null)
            {
                return;
            }
            activeScene = scenes[requested.Value];
            requested = null;
            foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToArray())
            {
                Object.Destroy(root);
            }
            int first = Engine.objects.Count;
            Engine.building = true;
            builders[activeScene.buildIndex]();
            Engine.building = false;
            foreach (GameObject built in Engine.objects.Skip(first).Where(o => o.transform.parent == null).ToArray())
            {
                Engine.Wake(built);
            }
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            scenes.Clear();
            builders.Clear();
            requested = null;
            activeScene = default;
        }
    }
}
