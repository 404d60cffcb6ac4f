/*
 * Tracks the scene a ship in space is currently in and answers scene-dependent queries for it.
 * Initialize stores the owner ship and its space context, and caches that context's security
 * level. OnEnterScene and OnLeaveScene set and clear the current scene and raise the matching
 * events. The queries fall back to defaults when no scene is set, and the PVP check combines the
 * cached security level with the PVP flag of the scene, or of the space context if there is no
 * scene.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common {
    [Serializable]
    public class LogicBlockShipCompSceneBase {
        protected ILBInSpaceShip m_ownerShip;
        protected ILBSpaceContext m_spaceCtx;
        protected ILBScene m_currScene;

        /// <summary>
        /// Read once in Initialize, so later changes to the context's level are not seen here.
        /// </summary>
        private float m_spaceSecurityLevel;

        public event Action EventOnEnterScene;

        public event Action EventOnLeaveScene;

        public LogicBlockShipCompSceneBase() {
        }

        public virtual bool Initialize(ILBInSpaceShip ownerShip) {
            m_ownerShip = ownerShip;
            m_spaceCtx = m_ownerShip.GetSpaceCtx();
            m_spaceSecurityLevel = m_spaceCtx.GetSecurityLevel();
            return true;
        }

        public virtual bool PostInitialize() {
            return true;
        }

        public virtual void OnEnterScene(ILBScene scene) {
            m_currScene = scene;
            if (EventOnEnterScene == null) {
                return;
            }
            EventOnEnterScene();
        }

        public virtual void OnLeaveScene(ILBScene scene) {
            // A leave for a scene other than the current one is ignored, so a late leave from an
            // old scene cannot clear a newer one.
            if (m_currScene != scene) {
                return;
            }
            m_currScene = null;
            if (EventOnLeaveScene == null) {
                return;
            }
            EventOnLeaveScene();
        }

        public SceneWingShipSetting GetCurrSceneWingShipSetting() {
            if (m_currScene == null) {
                return SceneWingShipSetting.SceneWingShipSetting_DefaultDisable;
            }
            return m_currScene.GetWingShipSetting();
        }

        public List<ShipType> GetCurrSceneShipTypeLimit() {
            if (m_currScene == null) {
                // Callers must handle null when no scene is set.
                return null;
            }
            return m_currScene.GetShipTypeLimit();
        }

        /// <summary>
        /// errCode stays int.MinValue when the ship has no PVP component. It is -619 at security
        /// level 5 or higher: 5.0 blocks, while 4.9 goes on to the scene check. It is -616 when PVP
        /// is disabled, and 0 on success.
        /// </summary>
        public bool IsPVPEnable(out int errCode) {
            errCode = int.MinValue;
            LogicBlockShipCompPVPBase lBPVP = m_ownerShip.GetLBPVP();
            if (lBPVP == null) {
                return false;
            }
            if (m_spaceSecurityLevel >= 5f) {
                errCode = -619;
                return false;
            }
            if (m_currScene == null) {
                if (!m_ownerShip.GetSpaceCtx().IsPVPEnable()) {
                    errCode = -616;
                    return false;
                }
            } else if (!m_currScene.IsPVPEnable()) {
                errCode = -616;
                return false;
            }
            errCode = 0;
            return true;
        }

        public float GetSecurityLevel() {
            return m_spaceSecurityLevel;
        }

        public ILBScene GetCurrScene() {
            return m_currScene;
        }
    }
}
