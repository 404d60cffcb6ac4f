/*
 * Serialized description of a scene placed in a solar system: its config id, double-precision
 * position, scale, per-axis rotation angles and an optional reference object.
 */
using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    public class SolarSystemSceneDesc : GalaxyObjectDescBase
    {
        public int m_sceneConfigId;

        public double PosX;

        public double PosY;

        public double PosZ;
        
        public float m_scale;
        public GalaxyObjectDescBase m_referenceObj;

        public float m_rotationAngleX;

        public float m_rotationAngleY;

        public float m_rotationAngleZ;
    }
}
