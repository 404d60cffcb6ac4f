/*
 * Tracks, on the player's ship, which NPC ship is its wing ship. The ship is held by object id
 * and, once that ship can be resolved, also by reference. Server syncs set or clear the id. AOI
 * enter and leave events bind or drop the reference, and the hit handler stays subscribed only
 * while a reference is bound. Initialize caches the AOI component. PostInitialize subscribes to it
 * and restores the enable flag, the last operation time and the wing ship id from player data.
 * Scene settings and entering a fight can switch the wing ship on or off.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 僚机的主控方为玩家的飞船，所以Client端的LBWingShipCtrl主体为从属于玩家飞船的Npc飞船；该Npc飞船的LBWingshipCtrlStub 的 Controller为这里的LBWingShipCtrl
    public class LogicBlockShipCompWingShipCtrlClient : LogicBlockShipCompWingShipCtrlBase
    {
        public LogicBlockShipCompWingShipCtrlClient()
        {
        }

        /// <summary>
        /// m_ownerShip is used only after the base Initialize succeeds. The AOI is cached here so
        /// that PostInitialize can subscribe to it.
        /// </summary>
        public override bool Initialize(ILBInSpaceShip ownerShip)
        {
            if (!base.Initialize(ownerShip))
                return false;

            m_lbAOI = m_ownerShip.GetLBAOI();

            return true;
        }

        public override bool PostInitialize()
        {
            if (!base.PostInitialize())
                return false;

            m_lbAOI.EventOnTargetEnterView += OnTargetEnterView;
            m_lbAOI.EventOnTargetLeaveView += OnTargetLeaveView;

            // These values are restored only when the data container is player ship data. Only the
            // id is restored here. The reference stays null until the ship enters view or a sync
            // resolves it.
            var playerShipData = m_ownerShip.GetShipDataContainer() as IInSpacePlayerShipDataContainer;
            if (playerShipData != null)
            {
                m_isWingShipEnable = playerShipData.IsWingShipEnable();
                m_lastWingShipOpTime = playerShipData.GetLastWingShipOpTime();
                m_currWingShipObjId = playerShipData.GetCurrWingShipObjId();
            }

            return true;
        }

        // 玩家通过下发协议同步僚机的设置情况，所以需要设置当前朝向僚机和master信息
        public void SyncWingShipSet(UInt32 objId)
        {
            // The handler is detached from the previous wing ship before the reference is
            // replaced, so hits on a former wing ship stop reaching OnWingShipHitByTarget.
            if (m_currWingShip != null)
            {
                m_currWingShip.GetLBBasicCtx().EventOnHitByTarget -= OnWingShipHitByTarget;
            }
            m_currWingShipObjId = objId;
            // The lookup can give null, but the id is still kept. For example, SyncWingShipSet(42)
            // while ship 42 is not resolvable stores id 42 with a null reference, and
            // OnTargetEnterView binds ship 42 later.
            m_currWingShip = m_spaceCtx.GetSpaceTargetById(objId) as ILBInSpaceNpcShip;
            if (m_currWingShip != null)
            {
                var lbWingShipStub = m_currWingShip.GetLBWingShipCtrlStub() as LogicBlockShipCompWingShipCtrlStubClient;
                lbWingShipStub.InitWithMaster(m_ownerShip.GetObjectId());

                m_currWingShip.GetLBBasicCtx().EventOnHitByTarget += OnWingShipHitByTarget;
            }

            // This event fires even when the new reference is null.
            if (EventOnWingShipSet != null)
            {
                EventOnWingShipSet(m_currWingShip);
            }
        }

        public void SyncWingShipUnset()
        {
            if (m_currWingShip != null)
            {
                m_currWingShip.GetLBBasicCtx().EventOnHitByTarget -= OnWingShipHitByTarget;
            }

            // The old reference is kept so the unset event can pass it after the fields are
            // cleared.
            var oldWingShip = m_currWingShip;
            m_currWingShip = null;
            m_currWingShipObjId = 0;

            // The last operation time is stamped here on unset, using the current space time.
            m_lastWingShipOpTime = m_ownerShip.GetSpaceCtx().GetCurrTime();

            if (EventOnWingShipUnset != null)
            {
                EventOnWingShipUnset(oldWingShip);
            }
        }

        /// <summary>
        /// AlwaysDisable and DefaultDisable turn the wing ship off if it is on. DefaultEnable turns
        /// it on if it is off. Any other value only stores the setting and raises the event.
        /// </summary>
        public void SyncSceneWingShipSettingChanged(SceneWingShipSetting setting)
        {
            m_currSceneWingShipSetting = setting;

            var wingShipEnable = m_currSceneWingShipSetting == SceneWingShipSetting.SceneWingShipSetting_AlwaysDisable
                || m_currSceneWingShipSetting == SceneWingShipSetting.SceneWingShipSetting_DefaultDisable;

            if (m_currSceneWingShipSetting == SceneWingShipSetting.SceneWingShipSetting_AlwaysDisable)
            {
                // 玩家禁用僚机
                if (m_isWingShipEnable)
                {
                    WingShipDisableImpl();
                }
            }
            else if (m_currSceneWingShipSetting == SceneWingShipSetting.SceneWingShipSetting_DefaultDisable)
            {
                // 玩家禁用僚机
                if (m_isWingShipEnable)
                {
                    WingShipDisableImpl();
                }
            }
            else if (m_currSceneWingShipSetting == SceneWingShipSetting.SceneWingShipSetting_DefaultEnable)
            {
                // 玩家启用僚机
                if (!m_isWingShipEnable)
                {
                    WingShipEnableImpl();
                }
            }

            if (EventOnSceneWingShipSettingChanged != null)
            {
                // The bool passed here is true exactly for AlwaysDisable and DefaultDisable.
                EventOnSceneWingShipSettingChanged(setting, wingShipEnable);
            }
        }

        /// <summary>
        /// These public wrappers call the implementation directly and do not consult the current
        /// scene setting.
        /// </summary>
        public void WingShipEnable()
        {
            WingShipEnableImpl();
        }

        public void WingShipDisable()
        {
            WingShipDisableImpl();
        }

        private void OnTargetEnterView(ILBSpaceTarget target)
        {
            // The ship is bound only when a wing ship id is set, the entering target has that id
            // and no reference is bound yet. This keeps a second enter event from subscribing the
            // hit handler twice.
            if (m_currWingShipObjId != 0 && target.GetObjectId() == m_currWingShipObjId && m_currWingShip == null)
            {
                m_currWingShip = target as ILBInSpaceNpcShip;
                var lbWingShipStub = m_currWingShip.GetLBWingShipCtrlStub() as LogicBlockShipCompWingShipCtrlStubClient;
                lbWingShipStub.InitWithMaster(m_ownerShip.GetObjectId());
                
                m_currWingShip.GetLBBasicCtx().EventOnHitByTarget += OnWingShipHitByTarget;

                if (EventOnWingShipEnterView != null)
                {
                    EventOnWingShipEnterView(m_currWingShip);
                }
            }
        }

        private void OnTargetLeaveView(ILBSpaceTarget target)
        {
            // The reference is dropped but m_currWingShipObjId is kept, so the same ship is bound
            // again on its next enter event. The event may receive null if the ship was never
            // bound.
            if (m_currWingShipObjId != 0 && target.GetObjectId() == m_currWingShipObjId)
            {
                var oldWingShip = m_currWingShip;
                if (m_currWingShip != null)
                {
                    m_currWingShip.GetLBBasicCtx().EventOnHitByTarget -= OnWingShipHitByTarget;
                    m_currWingShip = null;
                }

                if (EventOnWingShipLeaveView != null)
                {
                    EventOnWingShipLeaveView(oldWingShip);
                }
            }
        }

        /// <summary>
        /// A fight enables the wing ship only under DefaultDisable, and only if it is currently
        /// off. Other settings are left unchanged.
        /// </summary>
        protected override void OnEnterFight()
        {
            if (m_currSceneWingShipSetting == SceneWingShipSetting.SceneWingShipSetting_DefaultDisable)
            {
                // 启用僚机
                if (!m_isWingShipEnable)
                {
                    WingShipEnableImpl();
                }
            }
        }

        /// <summary>
        /// Set and unset are raised by server syncs, while enter and leave view are raised by AOI
        /// events. Any of these handlers may receive a null ship.
        /// </summary>
        public event Action<ILBInSpaceNpcShip> EventOnWingShipSet;

        public event Action<ILBInSpaceNpcShip> EventOnWingShipUnset;

        public event Action<ILBInSpaceNpcShip> EventOnWingShipEnterView;

        public event Action<ILBInSpaceNpcShip> EventOnWingShipLeaveView;

        public event Action<SceneWingShipSetting, bool> EventOnSceneWingShipSettingChanged;

        private ILogicBlockShipCompAOI m_lbAOI;
    }
}
