// Stand-in for the Unity engine: scenes. The stand-in player has one scene, which every GameObject
// without a parent belongs to.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_name;

        internal Scene(string name) { m_name = name; }

        public string name { get { return m_name; } }
        public bool IsValid() { return m_name != null; }

        public GameObject[] GetRootGameObjects()
        {
            var res = new List<GameObject>();
            foreach (var go in GameObject.s_all)
                if (go.transform.parent == null) res.Add(go);
            return res.ToArray();
        }
    }

    public static class SceneManager
    {
        static readonly Scene s_active = new Scene("Main");

        public static Scene GetActiveScene() { return s_active; }
    }
}
