// Stand-in for the Unity engine: the objects of the loaded scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        internal static void Add(GameObject go)
        {
            objects.Add(go);
            go.inScene = true;
        }

        internal static void Wake(GameObject go) { }

        internal static void Wake(Component component) { }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { }

        public static AsyncOperation LoadSceneAsync(string name) => new AsyncOperation();
    }
}
