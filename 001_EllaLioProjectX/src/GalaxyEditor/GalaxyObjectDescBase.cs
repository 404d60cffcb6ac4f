using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Base of the galaxy editor's components that describe one placed object (star field, star group, solar system, star, planet, station ...).
    /// </summary>
    public class GalaxyObjectDescBase : MonoBehaviour
    {
    }
}
