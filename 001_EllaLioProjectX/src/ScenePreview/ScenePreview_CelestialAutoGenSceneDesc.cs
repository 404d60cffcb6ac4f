/*
 * Celestial descriptor tied to a ship-layer scene descriptor: SetShipLayerSceneInfo links one and
 * copies its Location and RotateY, and after that the two Sync methods copy both values in either
 * direction.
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
    public class ScenePreview_CelestialAutoGenSceneDesc : ScenePreview_CelestialInfoDesc
    {
        protected ScenePreview_SceneInfoDesc m_shipLayerSceneInfo;

        public void SetShipLayerSceneInfo(ScenePreview_SceneInfoDesc info)
        {
            // This must run before either Sync method, since both dereference this field without a
            // null check.
            this.m_shipLayerSceneInfo = info;
            this.Location = info.Location;
            this.RotateY = info.RotateY;
        }

        public void SyncLocationToShipLayer()
        {
            this.m_shipLayerSceneInfo.Location = this.Location;
            this.m_shipLayerSceneInfo.RotateY = this.RotateY;
        }

        public void SyncLocationFromShipLayer()
        {
            this.Location = this.m_shipLayerSceneInfo.Location;
            this.RotateY = this.m_shipLayerSceneInfo.RotateY;
        }
         
    }
}
