// Stand-in for the Unity engine: scenes are set up in code by the host, which registers each by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The objects of the loaded scene. A prefab is kept out of it until copied.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> setups = new Dictionary<string, Action>();
        public static string loadedScene { get; private set; }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Object.Destroy(gameObject);
            }
            loadedScene = sceneName;
            setups[sceneName]();
        }

        /// <summary>The components of type T on the scene's active objects.</summary>
        internal static List<T> ActiveComponents<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            return gameObject;
        }
    }
}
