/*
 * Previews an attack between a ship-layer fire point and a hit point on a celestial body as two
 * LineRenderer segments. CalcAttackLocation converts both points to solar-system coordinates
 * through ScenePreview_Util, using the scene and celestial descriptors, and then measures their
 * distance and direction. It draws a fire line out from the fire point, scaled by 1/100, and a hit
 * line ending at the hit point, scaled by 1/1000000. FillLine spreads the points evenly between
 * two ends.
 */
using System;
using Dest.Math;
using ProtoBuf;
using UnityEngine;
using Vectrosity;
using Random = UnityEngine.Random;
using UObject = UnityEngine.Object;

namespace EllaLio.ProjectX.ScenePreview
{
    public class ScenePreview_CalcAttackLocation : MonoBehaviour
    {
        public ScenePreview_CelestialInfoDesc m_cityDesc;
        public Transform m_onHitPoint;
        public LineRenderer m_onHitLine;
        public ScenePreview_SceneInfoDesc m_sceneDesc;
        public Transform m_firePoint;
        public LineRenderer m_fireLine;
        
        public float m_lineWidth = 500.0f;

        public double m_lineLength;
        public double m_fireLineLength;
        public double m_onHitLineLength;
        protected ScenePreview_SceneManager m_previewManager;

        public void CalcAttackLocation()
        {
            m_previewManager = this.GetComponent<ScenePreview_SceneManager>();
            // Each point's offset from its descriptor's transform is combined with that
            // descriptor's Location, so both points land in one shared coordinate space.
            Vector3D onHitPointSolarSystem = ScenePreview_Util.TransformCelestialLayerLocation2SolarSystemLocation((m_onHitPoint.transform.position - m_cityDesc.transform.position), this.m_cityDesc.Location);
            Vector3D fireGameObjectPointSolarSystem = ScenePreview_Util.TransformShipLayerLocation2SolarSystemLocation((m_firePoint.transform.position - m_sceneDesc.transform.position), this.m_sceneDesc.Location);

            var fireDir = onHitPointSolarSystem - fireGameObjectPointSolarSystem;
            Vector3D fireDirNormalize = fireDir.normalized;
            m_lineLength = Vector3D.Distance(onHitPointSolarSystem, fireGameObjectPointSolarSystem);

            // This is the distance left beyond the fire segment, raised by 5%: a total of 10000
            // and a fire length of 2000 give 8400.
            m_onHitLineLength = (m_lineLength - m_fireLineLength) * 1.05;
             
             
            var fireLineStart = m_firePoint.transform.position;
            // The fire line runs m_fireLineLength/100 units along the direction, so a fire length
            // of 2000 puts its end 20 units from the fire point.
            var fireLineEnd = (float)(m_fireLineLength / 100) * new Vector3((float)fireDirNormalize.x, (float)fireDirNormalize.y, (float)fireDirNormalize.z) + fireLineStart;
            this.FillLine(this.m_fireLine, fireLineStart, fireLineEnd, 2);
            var fireLineWidth = this.m_lineWidth / 100;
            this.m_fireLine.startWidth = fireLineWidth;
            this.m_fireLine.endWidth = fireLineWidth;

            
            var hitLineEnd = m_onHitPoint.transform.position;
            // The hit line starts back from the hit point by the remaining distance/1000000, so
            // 8000000 remaining gives a start 8 units away.
            var hitLineStart = ((float)((m_lineLength - m_fireLineLength) / 1000000)) * new Vector3((float)-fireDirNormalize.x, (float)-fireDirNormalize.y, (float)-fireDirNormalize.z) + hitLineEnd;
            this.FillLine(this.m_onHitLine, hitLineStart, hitLineEnd, 100);
            var onHitLineWidth = this.m_lineWidth/ 1000000;
            this.m_onHitLine.startWidth = onHitLineWidth;
            this.m_onHitLine.endWidth = onHitLineWidth;
        }

        /// <summary>
        /// Points are spaced from startPoint by i/(segmentCount - 1). A segmentCount of 0 gives an empty
        /// array.
        /// </summary>
        protected void FillLine(LineRenderer line,Vector3 startPoint, Vector3 endPoint, int segmentCount)
        {
            var pos = new Vector3[segmentCount];
            for (var i = 0; i < segmentCount; i++)
            {
                // Max(1, …) stops a one-point line from dividing by zero, and that single point
                // then sits at startPoint.
                var progress = i / (float)Mathf.Max(1, segmentCount - 1);
                pos[i] = startPoint * (1.0f - progress) + endPoint * progress;
            }

            line.SetPositions(pos);
        }
    }
}
