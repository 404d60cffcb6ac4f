/*
 * Supplies the ship's LOD pieces to the base dispatch: a fixed table of controller descriptors for
 * each level, the full-detail model in place of the FullMesh prefab when one is set, and, once the
 * base has built a level's controller, the stored weapon effect descriptors and the measured ship
 * radius. The setters only reach controllers created after they are called, because
 * CreateLODController reads the fields at creation time.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// LOD dispatch of a ship. Each level's object gets the ship LOD controller of that level
    /// (first, it is the level's ILODController) and the effect, shield, explosion and engine
    /// controllers it binds. The weapon effect descriptors of the ship are handed to the weapon
    /// controllers of every level.
    /// </summary>
    public class SpaceShipControllerLODDispatch : ControllerLODDispatchBase
    {
        protected PrefabWeaponEffectDesc m_normalWeaponEffectDesc;
        protected PrefabSuperWeaponEffectDesc m_superWeaponEffectDesc;
        protected GameObject m_shipLOD0Asset;
        /// <summary>
        /// Negative means not measured yet; GetShipRadius replaces it with a positive value on its
        /// first call.
        /// </summary>
        protected float m_shipRadius = -1f;

        /// <summary>
        /// Built once for the type and indexed by LOD level, so only levels 0 to 2 are valid; any
        /// other level throws IndexOutOfRangeException in GetLODCtrlsDesc.
        /// </summary>
        protected static readonly ControllerDesc[][] s_LODCtrlsDesc =
        {
            CreateShipLODCtrlsDesc(0), CreateShipLODCtrlsDesc(1), CreateShipLODCtrlsDesc(2)
        };

        /// <summary>
        /// The first four entries take the level in their name (level 1 gives
        /// "ShipEffectLOD1Controller"); the engine and weapon entries have the same name at every
        /// level.
        /// </summary>
        private static ControllerDesc[] CreateShipLODCtrlsDesc(int LODLevel)
        {
            return new ControllerDesc[]
            {
                CreateCtrlDesc(string.Format("SpaceShipLOD{0}Controller", LODLevel), "SpaceShipLODController"),
                CreateCtrlDesc(string.Format("ShipEffectLOD{0}Controller", LODLevel), "ShipEffectLODController"),
                CreateCtrlDesc(string.Format("ShipShieldLOD{0}Controller", LODLevel), "ShipShieldController"),
                CreateCtrlDesc(string.Format("ShipExplosionEffectLOD{0}Controller", LODLevel), "ShipExplosionEffectController"),
                CreateCtrlDesc("ShipEngineEffectController", "ShipEngineEffectController"),
                CreateCtrlDesc("ShipWeaponController", "ShipWeaponController"),
                CreateCtrlDesc("ShipSuperWeaponController", "ShipSuperWeaponController"),
            };
        }

        protected override IEnumerable<ControllerDesc> GetLODCtrlsDesc(int LODLevel)
        {
            return s_LODCtrlsDesc[LODLevel];
        }

        public void SetShipNormalWeaponEffectDesc(PrefabWeaponEffectDesc weaponEffectDesc)
        {
            m_normalWeaponEffectDesc = weaponEffectDesc;
        }

        public void SetShipSuperWeaponEffectDesc(PrefabSuperWeaponEffectDesc weaponEffectDesc)
        {
            m_superWeaponEffectDesc = weaponEffectDesc;
        }

        /// <summary>
        /// The full-detail model, used for level 0 instead of the container's LOD0 prefab.
        /// </summary>
        public void SetShipLOD0Asset(GameObject asset)
        {
            m_shipLOD0Asset = asset;
        }

        protected override GameObject GetLODPrefab(int LODLevel)
        {
            // Falls back to the base prefab when no full-detail asset has been set or for any
            // other level.
            if (LODLevel == (int)LODPropDefine.LODLevel.FullMesh && m_shipLOD0Asset != null)
            {
                return m_shipLOD0Asset;
            }
            return base.GetLODPrefab(LODLevel);
        }

        public override ILODController CreateLODController(GameObject LODGameObject, int LODLevel)
        {
            // If the base returns something other than a SpaceShipLODController, the cast gives
            // null and the controller is returned without descriptors or radius.
            ILODController lodController = base.CreateLODController(LODGameObject, LODLevel);
            SpaceShipLODController shipLODCtrl = lodController as SpaceShipLODController;
            if (shipLODCtrl != null)
            {
                IShipWeaponController weaponCtrl = shipLODCtrl.GetShipWeaponController();
                if (weaponCtrl != null)
                {
                    // Passes whatever is stored, which is null if SetShipNormalWeaponEffectDesc
                    // was never called.
                    weaponCtrl.SetNormalWeaponEffectDesc(m_normalWeaponEffectDesc);
                }
                IShipSuperWeaponController superWeaponCtrl = shipLODCtrl.GetShipSuperWeaponController();
                if (superWeaponCtrl != null)
                {
                    superWeaponCtrl.SetSuperWeaponEffectDesc(m_superWeaponEffectDesc);
                }
                // The first creation triggers the renderer measurement; later levels reuse the
                // cached value.
                shipLODCtrl.SetShipRadius(GetShipRadius());
            }
            return lodController;
        }

        /// <summary>
        /// The largest half-extent of the ship's model, measured once from the renderers under
        /// the dispatch; 1 when the model has none.
        /// </summary>
        public float GetShipRadius()
        {
            // Measured only once, so renderers added or resized later do not change the result.
            if (m_shipRadius < 0)
            {
                float radius = 0;
                // Inactive renderers count too; bounds are in world space, so the hierarchy's
                // scale is included. Extents (2, 0.5, 3) and (1, 4, 1) give a radius of 4.
                foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
                {
                    Vector3 extents = renderer.bounds.extents;
                    radius = Mathf.Max(radius, Mathf.Max(extents.x, Mathf.Max(extents.y, extents.z)));
                }
                m_shipRadius = radius > 0 ? radius : 1f;
            }
            return m_shipRadius;
        }

        /// <summary>
        /// Hides the base property; null while the current controller is not a
        /// SpaceShipLODController.
        /// </summary>
        public new SpaceShipLODController CurrLODController
        {
            get { return m_currLODController as SpaceShipLODController; }
        }
    }
}
