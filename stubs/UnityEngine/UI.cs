// A stand-in for the Unity engine: scenes, buttons and text.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        internal List<GameObject> objects = new List<GameObject>();

        public GameObject[] GetRootGameObjects()
        {
            return objects.ToArray();
        }
    }

    public static class SceneManager
    {
        static Scene active = new Scene();

        // The host builds the named scene here.
        public static Action<string> builder;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // Empties the scene, which stops every coroutine, and has the host build it again.
        public static void LoadScene(string sceneName)
        {
            foreach (var obj in active.objects)
            {
                obj.scene = null;
            }
            active = new Scene { name = sceneName };
            builder(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
