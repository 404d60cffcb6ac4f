/*
 * Tracks whether an owner ship's wing-ship formation is active, the time of the last enable or
 * disable, and the current wing ship with its object id. Initialize caches the owner's space
 * context and scene. PostInitialize then subscribes to the fire control's enter-fight event, so it
 * must run after Initialize. The check methods test a toggle request and report an error code. The
 * protected Impl methods record the new state and a timestamp that the cooldown checks read. Hits
 * taken by the wing ship feed into the owner's hate list.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockShipCompWingShipCtrlBase
    {
        protected ILBInSpaceShip m_ownerShip;
        protected ILBSpaceContext m_spaceCtx;
        protected LogicBlockShipCompSceneBase m_lbScene;

        protected bool m_isWingShipEnable = false;
        protected uint m_lastWingShipOpTime = 0;
        protected SceneWingShipSetting m_currSceneWingShipSetting = SceneWingShipSetting.SceneWingShipSetting_DefaultDisable;

        protected ILBInSpaceNpcShip m_currWingShip;
        protected uint m_currWingShipObjId = 0;

        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            m_spaceCtx = m_ownerShip.GetSpaceCtx();
            m_lbScene = m_ownerShip.GetLBScene();

            return true;
        }

        /// <summary>
        /// Relies on m_ownerShip set by Initialize; subclasses get fight entry through
        /// OnEnterFight.
        /// </summary>
        public virtual bool PostInitialize()
        {
            var fireCtrl = m_ownerShip.GetLBFireControll();
            fireCtrl.EventOnEnterFight += OnEnterFight;

            return true;
        }

        public bool CheckWingShipEnable(bool needCheckCD, out int errCode)
        {
            errCode = CommonErrorCode.NoError;
            // Enabling is refused while a formation already exists; CheckWingShipDisable mirrors
            // this for the opposite state.
            if (IsWingShipEnable())
            {
                errCode = CommonErrorCode.ProjectXShipCtrlWingShipCtrlWingShipFormationAlreadyExist;
                return false;
            }

            // Only AlwaysDisable blocks enabling here; DefaultDisable and other settings pass. The
            // setting is read live from the scene, not from m_currSceneWingShipSetting.
            if (m_lbScene.GetCurrSceneWingShipSetting() == SceneWingShipSetting.SceneWingShipSetting_AlwaysDisable)
            {
                errCode = CommonErrorCode.ProjectXShipCtrlWingShipCtrlCurrSceneWingShipIsNotAllow;
                return false;
            }

            // With a cooldown of 5 and a last toggle at 100, requests at 104 fail and requests
            // from 105 on pass.
            if (needCheckCD && m_lastWingShipOpTime + LBConstants.CommonActiveSkillCDTime >
                m_ownerShip.GetSpaceCtx().GetCurrTime())
            {
                errCode = CommonErrorCode.ProjectXShipCtrlActiveSkillInCD;
                return false;
            }

            return true;
        }

        public bool CheckWingShipDisable(bool needCheckCD, out int errCode)
        {
            errCode = CommonErrorCode.NoError;
            if (!IsWingShipEnable())
            {
                errCode = CommonErrorCode.ProjectXShipCtrlWingShipCtrlWingShipFormationAlreadyNotExist;
                return false;
            }

            if (needCheckCD && m_lastWingShipOpTime + LBConstants.CommonActiveSkillCDTime >
                m_ownerShip.GetSpaceCtx().GetCurrTime())
            {
                errCode = CommonErrorCode.ProjectXShipCtrlActiveSkillInCD;
                return false;
            }

            return true;
        }

        public bool IsWingShipEnable()
        {
            return m_isWingShipEnable;
        }

        public SceneWingShipSetting GetSceneWingShipSetting()
        {
            return m_currSceneWingShipSetting;
        }

        public ILBInSpaceNpcShip GetCurrWingShip()
        {
            return m_currWingShip;
        }

        public uint GetLastWingShipOptTime()
        {
            return m_lastWingShipOpTime;
        }

        public uint GetCurrWingShipObjId()
        {
            return m_currWingShipObjId;
        }

        /// <summary>
        /// Neither Impl method validates anything, so callers run the matching check first. Both
        /// stamp the time, so enabling and disabling share a single cooldown.
        /// </summary>
        protected void WingShipEnableImpl()
        {
            m_lastWingShipOpTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            m_isWingShipEnable = true;
        }

        protected void WingShipDisableImpl()
        {
            m_lastWingShipOpTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            m_isWingShipEnable = false;
        }

        /// <summary>
        /// A target already on the owner's hate list only has its timeout refreshed. Any other
        /// attacker is reported as a new hostile act against the owner.
        /// </summary>
        protected virtual void OnWingShipHitByTarget(ILBSpaceTarget target, bool isCritical,
            LBBulletDamageInfo damageInfo)
        {
            var fireCtrl = m_ownerShip.GetLBFireControll();
            if (fireCtrl.CheckTargetInHateTargetList(target))
            {
                fireCtrl.UpdateHateTargetTimeOut(target);
            }
            else
            {
                fireCtrl.OnHostileBehavior(target);
            }
        }

        /// <summary>
        /// Empty hook that subclasses override; it fires when the owner's fire control raises
        /// EventOnEnterFight.
        /// </summary>
        protected virtual void OnEnterFight()
        {
            
        }
    }
}
