using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Editor component marking one position on an asteroid belt orbit.
    /// </summary>
    public class AsteroidBeltOrbitPosition : MonoBehaviour
    {
    }
}
