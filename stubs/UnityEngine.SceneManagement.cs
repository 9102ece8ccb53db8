// A plain stand-in of Unity's scene manager (UnityEngine.SceneManagement), not Unity: the host registers the build's
// scenes in order, each with the code that builds it. A load replaces the loaded scene before the next frame's messages.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static int? pending;
        static int loadingIndex;
        static AsyncOperation loading;

        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        public static void LoadScene(string sceneName) { pending = scenes.FindIndex(s => s.name == sceneName); }

        // The progress rises a frame at a time to 0.9; the frame after, the scene loads and the operation is done.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loadingIndex = sceneBuildIndex;
            return loading = new AsyncOperation();
        }

        internal static void Step()
        {
            if (loading != null && loading.progress >= 0.9f)
            {
                pending = loadingIndex;
                loading.isDone = true;
                loading = null;
            }
            else if (loading != null)
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            if (pending is int index)
            {
                pending = null;
                Engine.Unload();
                active = new Scene { buildIndex = index, name = scenes[index].name };
                scenes[index].build();
            }
        }
    }
}
