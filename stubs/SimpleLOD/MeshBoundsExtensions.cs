// Stand-in for SimpleLOD: the world-space box around every mesh renderer under a GameObject.
using UnityEngine;

namespace SimpleLOD
{
    public static class MeshBoundsExtensions
    {
        /// <summary>
        /// The box around the world bounds of the object's renderers and its children's; an object
        /// with no renderer gives an empty box at its position.
        /// </summary>
        public static Bounds GetWorldBoundsFromMesh(this GameObject go)
        {
            Renderer[] renderers = go.GetComponentsInChildren<Renderer>(false);
            if (renderers.Length == 0)
            {
                return new Bounds(go.transform.position, Vector3.zero);
            }
            Bounds bounds = renderers[0].bounds;
            for (int i = 1; i < renderers.Length; i++)
            {
                bounds.Encapsulate(renderers[i].bounds);
            }
            return bounds;
        }
    }
}
