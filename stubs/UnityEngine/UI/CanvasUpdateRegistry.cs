// Stand-in for the Unity engine: CanvasUpdateRegistry, the graphics and layouts marked dirty; the
// player loop rebuilds them at the end of each frame (the stand-in keeps the built meshes and draws
// nothing).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public static class CanvasUpdateRegistry
    {
        static readonly List<Graphic> s_graphics = new List<Graphic>();

        internal static void RegisterGraphicForRebuild(Graphic g)
        {
            if (!s_graphics.Contains(g)) s_graphics.Add(g);
        }

        internal static void PerformUpdate()
        {
            if (s_graphics.Count == 0) return;
            var list = s_graphics.ToArray();
            s_graphics.Clear();
            foreach (var g in list)
            {
                if (g == null || !g.IsActive()) continue;
                try
                {
                    g.Rebuild();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
