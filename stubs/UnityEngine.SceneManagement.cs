// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Scenes are not files here:
// `build` makes a scene's objects, as Unity reads them from the scene file.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static List<string> scenesInBuild = new List<string>();
        public static Action<string> build;
        internal static Scene active;
        internal static string loading;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            loading = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(scenesInBuild[sceneBuildIndex]);
        }
    }
}
