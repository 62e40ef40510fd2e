// Stand-in for the Unity engine's SceneManagement and UI (see UnityEngine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action[] scenes = new Action[0]; // host-only: the scenes' builders, by build index
        public static int activeScene { get; private set; } = -1; // host-only: the build index last loaded

        public static void LoadScene(int sceneBuildIndex)
        {
            activeScene = sceneBuildIndex;
            // Builds at once; Unity completes LoadScene on the next frame.
            LoadScene(scenes[sceneBuildIndex]);
        }

        // host-only: drops the scene's objects and builds another
        public static void LoadScene(Action build)
        {
            foreach (var o in GameObject.scene) o.SetActive(false);
            GameObject.scene = new List<GameObject>();
            build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}
