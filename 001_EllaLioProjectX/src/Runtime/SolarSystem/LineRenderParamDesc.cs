using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a laser's line renderer: the width the line is drawn at, as a ratio of the laser's
    /// width.
    /// </summary>
    public class LineRenderParamDesc : MonoBehaviour
    {
        public float m_lineRenderWidth = 1f;
    }
}
