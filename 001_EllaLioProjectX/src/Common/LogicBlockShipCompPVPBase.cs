/*
 * Tracks a ship's PVP legal standing: whether it is a fresh offender (just crime), a persistent
 * criminal by level, or a criminal hunter, and whether recent hostile or aid actions bar it from
 * leaving the solar system. Initialize copies a saved PlayerPVPInfo and the space's security
 * level. PostInitialize then wires the fire-control and weapon-equip events, and GetPlayerPVPInfo
 * writes the same state back out. Each weapon launch or hostile equip launch runs the target
 * through the legality rules once per target. An illegal hit starts or extends a just crime, a
 * legal hit on a criminal not already fighting back grants hunter status, and aiding other ships
 * can pass their status or timers on.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockShipCompPVPBase
    {
        protected ILBInSpaceShip m_ownerShip;
        protected ILBSpaceContext m_spaceCtx;
        /// <summary>
        /// Fetched in PostInitialize; methods that use them, such as IsInPVP, the legality checks
        /// and the launch handlers, need PostInitialize to have run.
        /// </summary>
        protected LogicBlockShipCompFireControllBase m_lbFireCtrl;
        protected LogicBlockShipCompTargetSelectBase m_lbTargetSelect;
        protected LogicBlockShipCompInSpaceWeaponEquipBase m_lbWeaponEquip;
        /// <summary>
        /// Both times come from the space context's GetCurrTime; zero means no such action was
        /// recorded and turns off the matching leave limit.
        /// </summary>
        protected uint m_lastPVPFireTime;
        protected uint m_lastAidLeaveSolarSystemLimitTargetTime;
        /// <summary>
        /// Read once in Initialize from the space context and not refreshed afterwards.
        /// </summary>
        protected float m_spaceSecurityLevel;
        /// <summary>
        /// Flag and timeout together make a just crime active. IsJustCriminal also needs the
        /// timeout to lie after the current server time, so an expired timeout with the flag still
        /// set counts as inactive, yet the raw flag still blocks ResetCriminalHunter.
        /// </summary>
        protected bool m_isJustCrime;
        protected DateTime? m_justCrimeTimeOut;
        /// <summary>
        /// Kept within 0 to 10 by ModifyCriminalLevel; 5 or more makes the ship a continuous
        /// criminal.
        /// </summary>
        protected float m_criminalLevel;
        protected bool m_isCriminalHunter;
        protected DateTime? m_criminalHunterTimeOut;
        /// <summary>
        /// Object ids already judged legal or illegal, so each target is classified only once. The
        /// legal set is emptied when the ship leaves the fight, the illegal set only by
        /// CleanupJustCrime.
        /// </summary>
        protected HashSet<uint> m_legalAttackedTargetList;
        protected HashSet<uint> m_illegalAttackedTargetList;

        /// <summary>
        /// Raised from CleanupJustCrime after the just-crime state and illegal targets are cleared.
        /// </summary>
        public event Action EventOnCleanupJustCrime;

        /// <summary>
        /// Invoked by CleanupCriminalHunter, which ResetJustCrime and ModifyCriminalLevel call when
        /// the ship stops qualifying as a hunter.
        /// </summary>
        public Action EventOnCleanupCriminalHunter;

        public LogicBlockShipCompPVPBase()
        {
            m_legalAttackedTargetList = new HashSet<uint>();
            m_illegalAttackedTargetList = new HashSet<uint>();
        }

        /// <summary>
        /// Must run before PostInitialize, which reads m_ownerShip; copies every PlayerPVPInfo
        /// field that GetPlayerPVPInfo later writes back.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceShip ownerShip, PlayerPVPInfo playerPVPInfo)
        {
            m_ownerShip = ownerShip;
            m_spaceCtx = m_ownerShip.GetSpaceCtx();
            m_spaceSecurityLevel = m_spaceCtx.GetSecurityLevel();
            m_isJustCrime = playerPVPInfo.m_isJustCrime;
            m_justCrimeTimeOut = playerPVPInfo.m_justCrimeTimeOut;
            m_criminalLevel = playerPVPInfo.m_criminalLevel;
            m_isCriminalHunter = playerPVPInfo.m_isCriminalHunter;
            m_criminalHunterTimeOut = playerPVPInfo.m_criminalHunterTimeOut;
            m_lastAidLeaveSolarSystemLimitTargetTime = playerPVPInfo.m_lastAidLeaveSolarSystemLimitTargetTime;
            m_lastPVPFireTime = playerPVPInfo.m_lastPVPFireTime;
            CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPBase::Initialize objId={0} m_isJustCrime={1} m_criminalLevel={2} m_isCriminalHunter={3}",
                m_ownerShip.GetSpaceTargetName(), m_isJustCrime, m_criminalLevel, m_isCriminalHunter));
            return true;
        }

        /// <summary>
        /// Subscribes OnLeaveFight, OnWeaponLaunch2Target and OnEquipLaunch2Target, so from here on
        /// attacks and aid start updating the PVP state.
        /// </summary>
        public virtual bool PostInitialize()
        {
            m_lbFireCtrl = m_ownerShip.GetLBFireControll();
            m_lbFireCtrl.EventOnLeaveFight += OnLeaveFight;
            m_lbWeaponEquip = m_ownerShip.GetLBInSpaceWeaponEquip();
            m_lbWeaponEquip.EventOnWeaponLaunch2Target += OnWeaponLaunch2Target;
            m_lbWeaponEquip.EventOnEquipLaunch2Target += OnEquipLaunch2Target;
            m_lbTargetSelect = m_ownerShip.GetLBTargetSelect();
            return true;
        }

        public float GetSpaceSecurityLevel()
        {
            return m_spaceSecurityLevel;
        }

        /// <summary>
        /// Builds a new snapshot on each call; the security level is not part of it because
        /// Initialize rereads it from the space context.
        /// </summary>
        public PlayerPVPInfo GetPlayerPVPInfo()
        {
            return new PlayerPVPInfo
            {
                m_isJustCrime = m_isJustCrime,
                m_justCrimeTimeOut = m_justCrimeTimeOut,
                m_criminalLevel = m_criminalLevel,
                m_isCriminalHunter = m_isCriminalHunter,
                m_criminalHunterTimeOut = m_criminalHunterTimeOut,
                m_lastAidLeaveSolarSystemLimitTargetTime = m_lastAidLeaveSolarSystemLimitTargetTime,
                m_lastPVPFireTime = m_lastPVPFireTime
            };
        }

        public float GetCriminalLevel()
        {
            return m_criminalLevel;
        }

        public bool IsContinousCriminal()
        {
            return m_criminalLevel >= 5f;
        }

        public bool IsJustCriminal()
        {
            return m_isJustCrime && m_justCrimeTimeOut.HasValue && m_justCrimeTimeOut.Value > m_spaceCtx.GetCurrServerTime();
        }

        public bool IsCriminal()
        {
            return IsContinousCriminal() || IsJustCriminal();
        }

        /// <summary>
        /// A continuous criminal has no end time, so it gets null, as does a ship that is no
        /// criminal at all; only an active just crime yields its timeout.
        /// </summary>
        public DateTime? GetCriminalEndTime()
        {
            if (IsContinousCriminal())
            {
                return null;
            }
            if (IsJustCriminal())
            {
                return m_justCrimeTimeOut;
            }
            return null;
        }

        public bool IsCriminalHunter()
        {
            return m_isCriminalHunter && m_criminalHunterTimeOut.HasValue && m_criminalHunterTimeOut.Value > m_spaceCtx.GetCurrServerTime();
        }

        /// <summary>
        /// Returns the stored timeout even if it has passed or the hunter flag is off, unlike
        /// IsCriminalHunter.
        /// </summary>
        public DateTime? GetCriminalHunterEndTime()
        {
            return m_criminalHunterTimeOut;
        }

        public bool IsInPVP()
        {
            return m_lbFireCtrl.IsFightingWithPlayer();
        }

        /// <summary>
        /// Non-player ships are never limited. Example: with a configured constant of 30 the
        /// countdown is 30000, so a PVP fire at time 10000 keeps the limit on through time 40000
        /// inclusive. An aid to a limited ship is checked first and counts the same way.
        /// </summary>
        public bool IsLimitLeaveSolarSystem()
        {
            if (!m_ownerShip.IsPlayerShip())
            {
                return false;
            }
            uint countDown = GetConstHostileBehaviorCountDownForLeaveSolarSystem();
            uint currTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            if (m_lastAidLeaveSolarSystemLimitTargetTime != 0 && m_lastAidLeaveSolarSystemLimitTargetTime + countDown >= currTime)
            {
                return true;
            }
            return m_lastPVPFireTime != 0 && m_lastPVPFireTime + countDown >= currTime;
        }

        /// <summary>
        /// Prefers the aid end time while it is still running. Otherwise it returns the PVP fire
        /// end time even if that has passed, and 0 for a non-player ship or when no PVP fire was
        /// recorded.
        /// </summary>
        public uint GetEndTimeForLimitLeaveSolarSystem()
        {
            uint endTime = 0;
            if (!m_ownerShip.IsPlayerShip())
            {
                return endTime;
            }
            uint countDown = GetConstHostileBehaviorCountDownForLeaveSolarSystem();
            uint currTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            if (m_lastAidLeaveSolarSystemLimitTargetTime != 0 && m_lastAidLeaveSolarSystemLimitTargetTime + countDown >= currTime)
            {
                return m_lastAidLeaveSolarSystemLimitTargetTime + countDown;
            }
            if (m_lastPVPFireTime == 0)
            {
                return endTime;
            }
            return m_lastPVPFireTime + countDown;
        }

        /// <summary>
        /// Scales the configured constant by 1000 so it can be added to times from GetCurrTime.
        /// </summary>
        public uint GetConstHostileBehaviorCountDownForLeaveSolarSystem()
        {
            return (uint)(ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PlayerHostileBehaviorCountDownForLeaveSolarSystem).Value * 1000);
        }

        /// <summary>
        /// Player targets and hired captains are judged by their own rules; every other target is
        /// treated as an NPC.
        /// </summary>
        public bool Islegal4AttackTarget(ILBSpaceTarget target)
        {
            if (target.IsPlayerShip())
            {
                return Islegal4AttackPlayer(target.GetSpaceTargetOwner() as ILBInSpacePlayerShip);
            }
            if (target.IsHiredCaptainShip())
            {
                return Islegal4AttackHiredCaptain(target.GetSpaceTargetOwner() as ILBInSpaceNpcShip);
            }
            return Islegal4AttackNpc(target.GetSpaceTargetOwner() as ILBInSpaceNpcShip);
        }

        /// <summary>
        /// Checks run in this order. Security level 5 or more forbids any attack, and a level
        /// within 0.1 of zero allows any. Otherwise the attack is legal only against a criminal,
        /// against a ship already fighting this one, or against a hunter when this ship is itself a
        /// criminal. Example: at level 2.0, attacking a bystander who is neither criminal nor
        /// hunter is illegal.
        /// </summary>
        private bool Islegal4AttackPlayer(ILBInSpacePlayerShip playerShip)
        {
            if (m_spaceSecurityLevel >= 5f)
            {
                return false;
            }
            if (Math.Abs(m_spaceSecurityLevel) < 0.1)
            {
                return true;
            }
            if (playerShip.GetLBPVP().IsCriminal())
            {
                return true;
            }
            if (m_lbFireCtrl.IsTargetFightingWithMe(playerShip))
            {
                return true;
            }
            if (IsCriminal() && playerShip.GetLBPVP().IsCriminalHunter())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A hired captain with no owning player is always a legal target, even at high security.
        /// Otherwise the same security rules apply, then whether it is fighting this ship, then the
        /// legality of attacking its master.
        /// </summary>
        private bool Islegal4AttackHiredCaptain(ILBInSpaceNpcShip hiredCaptainShip)
        {
            if (hiredCaptainShip.GetLBCaptain().HasNoOwnerPlayer())
            {
                return true;
            }
            if (m_spaceSecurityLevel >= 5f)
            {
                return false;
            }
            if (Math.Abs(m_spaceSecurityLevel) < 0.1)
            {
                return true;
            }
            if (m_lbFireCtrl.IsTargetFightingWithMe(hiredCaptainShip))
            {
                return true;
            }
            if (Islegal4AttackHiredCaptainWithMaster(hiredCaptainShip))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Police NPCs may only be attacked once they are fighting this ship; all other NPCs are
        /// always legal targets.
        /// </summary>
        private bool Islegal4AttackNpc(ILBInSpaceNpcShip npcShip)
        {
            if (npcShip.IsNpcPolice())
            {
                return m_lbFireCtrl.IsTargetFightingWithMe(npcShip);
            }
            return true;
        }

        /// <summary>
        /// Virtual so subclasses can change the master rule; a captain with no master ship is not
        /// legal to attack by this route.
        /// </summary>
        protected virtual bool Islegal4AttackHiredCaptainWithMaster(
          ILBInSpaceNpcShip hiredCaptainShip)
        {
          ILBInSpacePlayerShip masterShip = hiredCaptainShip.GetLBWingShipCtrlStub().GetMasterShip();
          return masterShip != null && this.Islegal4AttackPlayer(masterShip);
        }

        /// <summary>
        /// Ignores null targets and otherwise classifies the locked target as an attack.
        /// </summary>
        protected void OnLockTarget(ILBSpaceTarget target)
        {
            if (target == null)
            {
                return;
            }
            AddTarget2AttackedTargetList(target);
        }

        /// <summary>
        /// Every weapon launch counts as an attack. Only a launch at a PVP target, as target select
        /// decides, refreshes the PVP fire time that drives the leave limit.
        /// </summary>
        protected void OnWeaponLaunch2Target(LBInSpaceWeaponEquipGroupBase group, ILBSpaceTarget target)
        {
            if (target == null)
            {
                return;
            }
            AddTarget2AttackedTargetList(target);
            if (m_lbTargetSelect.IsPVPTarget(target))
            {
                m_lastPVPFireTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            }
        }

        /// <summary>
        /// Equipment aimed at the ship itself is ignored. Hostile equipment is handled like a
        /// weapon launch, and anything else is treated as aid.
        /// </summary>
        protected void OnEquipLaunch2Target(LBInSpaceWeaponEquipGroupBase group, ILBSpaceTarget target)
        {
            if (target == null)
            {
                return;
            }
            if (target.GetObjectId() == m_ownerShip.GetObjectId())
            {
                return;
            }
            if (group.IsHostile())
            {
                AddTarget2AttackedTargetList(target);
                if (m_lbTargetSelect.IsPVPTarget(target))
                {
                    m_lastPVPFireTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
                }
            }
            else
            {
                OnAidTarget(target);
            }
        }

        /// <summary>
        /// Only players and hired captains with a master have a PVP component, so aid to other
        /// targets changes nothing. Aiding a just criminal copies their end time into this ship's
        /// just crime, and aiding a continuous criminal starts a fresh just-crime countdown. Aiding
        /// a hunter extends this ship's hunter timeout to theirs, subject to ResetCriminalHunter's
        /// refusals. Separately, aiding a ship barred from leaving bars this one too.
        /// </summary>
        private void OnAidTarget(ILBSpaceTarget target)
        {
            LogicBlockShipCompPVPBase targetLBPVP = GetTargetLBPVP(target);
            if (targetLBPVP == null)
            {
                return;
            }
            if (targetLBPVP.IsJustCriminal())
            {
                DateTime? criminalEndTime = targetLBPVP.GetCriminalEndTime();
                if (criminalEndTime.HasValue)
                {
                    ResetJustCrime(criminalEndTime.Value);
                }
            }
            else if (targetLBPVP.IsContinousCriminal())
            {
                ResetJustCrime();
            }
            else if (targetLBPVP.IsCriminalHunter())
            {
                DateTime? hunterEndTime = targetLBPVP.GetCriminalHunterEndTime();
                if (hunterEndTime.HasValue)
                {
                    ResetCriminalHunter(hunterEndTime.Value);
                }
            }
            if (targetLBPVP.IsLimitLeaveSolarSystem())
            {
                CommonLogHelper.LogImp.DebugLog(true, "LogicBlockShipCompPVPBase.OnEquipLaunch2Target aid ObjId={0}. target={1}", m_ownerShip.GetObjectId(), target.GetObjectId());
                m_lastAidLeaveSolarSystemLimitTargetTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            }
        }

        /// <summary>
        /// Returns early for a target already in either set, so its legality stays fixed until the
        /// legal set is cleared on leaving the fight or the illegal set by CleanupJustCrime. A
        /// legal hit on a criminal who is not already fighting this ship makes this ship a hunter.
        /// </summary>
        protected void AddTarget2AttackedTargetList(ILBSpaceTarget target)
        {
            uint objectId = target.GetObjectId();
            if (m_legalAttackedTargetList.Contains(objectId) || m_illegalAttackedTargetList.Contains(objectId))
            {
                return;
            }
            if (Islegal4AttackTarget(target))
            {
                CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPServer::AddTarget2AttackedTargetList add legalAttackedTargetList objId={0} target={1}", m_ownerShip.GetObjectId(), objectId));
                m_legalAttackedTargetList.Add(objectId);
                LogicBlockShipCompPVPBase targetLBPVP = GetTargetLBPVP(target);
                if (targetLBPVP != null && targetLBPVP.IsCriminal() && !m_lbFireCtrl.IsTargetFightingWithMe(target))
                {
                    ResetCriminalHunter();
                }
                return;
            }
            OnIllegalAttack2Target(target);
        }

        /// <summary>
        /// Virtual hook; the base records the target and starts or extends a just crime.
        /// </summary>
        protected virtual void OnIllegalAttack2Target(ILBSpaceTarget target)
        {
            m_illegalAttackedTargetList.Add(target.GetObjectId());
            ResetJustCrime();
        }

        /// <summary>
        /// Only the legal set is cleared, so targets are reassessed in the next fight while illegal
        /// ones stay recorded.
        /// </summary>
        protected void OnLeaveFight()
        {
            CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPBase::OnLeaveFight objId = {0} ReInit legalAttackedTargetList", m_ownerShip.GetObjectId()));
            m_legalAttackedTargetList.Clear();
        }

        /// <summary>
        /// Uses the configured just-crime countdown, in seconds from the current server time.
        /// </summary>
        public void ResetJustCrime()
        {
            int seconds = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_JustCrimeCountDown).Value;
            DateTime endTime = m_spaceCtx.GetCurrServerTime().AddSeconds(seconds);
            ResetJustCrime(endTime);
        }

        /// <summary>
        /// The timeout only moves later, never earlier: if it already ends at 12:10, a new end of
        /// 12:05 leaves it unchanged. Becoming a just criminal ends any active hunter status.
        /// </summary>
        protected virtual void ResetJustCrime(DateTime endTime)
        {
            m_isJustCrime = true;
            if (!m_justCrimeTimeOut.HasValue || m_justCrimeTimeOut.Value < endTime)
            {
                m_justCrimeTimeOut = endTime;
            }
            if (IsCriminalHunter())
            {
                CleanupCriminalHunter();
            }
            CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPBase::ResetJustCrime objId={0} justCrimeTimeOut={1} endTime={2}",
                m_ownerShip.GetObjectId(), m_justCrimeTimeOut.Value.ToShortTimeString(), endTime.ToShortTimeString()));
        }

        protected void ResetCriminalHunter()
        {
            int seconds = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CriminalHunterCountDown).Value;
            DateTime endTime = m_spaceCtx.GetCurrServerTime().AddSeconds(seconds);
            ResetCriminalHunter(endTime);
        }

        /// <summary>
        /// Returns false without any change while the just-crime flag is set, even with an expired
        /// timeout, or when the ship is a continuous criminal. Otherwise it sets the flag and only
        /// extends the timeout.
        /// </summary>
        protected virtual bool ResetCriminalHunter(DateTime endTime)
        {
            if (m_isJustCrime)
            {
                return false;
            }
            if (IsContinousCriminal())
            {
                return false;
            }
            m_isCriminalHunter = true;
            if (!m_criminalHunterTimeOut.HasValue || m_criminalHunterTimeOut.Value < endTime)
            {
                m_criminalHunterTimeOut = endTime;
            }
            CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPBase::ResetCriminalHunter objId={0} criminalHunterTimeOut={1} endTime={2}",
                m_ownerShip.GetObjectId(), m_criminalHunterTimeOut.Value.ToShortTimeString(), endTime.ToShortTimeString()));
            return true;
        }

        /// <summary>
        /// Also forgets the illegal targets, so they are reclassified on the next attack.
        /// </summary>
        protected void CleanupJustCrime()
        {
            m_isJustCrime = false;
            m_justCrimeTimeOut = null;
            m_illegalAttackedTargetList.Clear();
            if (EventOnCleanupJustCrime != null)
            {
                EventOnCleanupJustCrime();
            }
            CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPBase::CleanupJustCrime objId={0}", m_ownerShip.GetObjectId()));
        }

        protected void CleanupCriminalHunter()
        {
            m_isCriminalHunter = false;
            m_criminalHunterTimeOut = null;
            CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPBase::CleanupCriminalHunter objId={0}", m_ownerShip.GetObjectId()));
            if (EventOnCleanupCriminalHunter != null)
            {
                EventOnCleanupCriminalHunter();
            }
        }

        /// <summary>
        /// Clamps to the range 0 to 10 after adding, so 8 plus 4 gives 10 and 2 minus 5 gives 0.
        /// Reaching 5 or more drops hunter status, matching ResetCriminalHunter's refusal for
        /// continuous criminals.
        /// </summary>
        public void ModifyCriminalLevel(float value)
        {
            float orgValue = m_criminalLevel;
            m_criminalLevel += value;
            m_criminalLevel = Math.Max(m_criminalLevel, 0f);
            m_criminalLevel = Math.Min(m_criminalLevel, 10f);
            CommonLogHelper.LogImp.DebugLog(false, string.Format("LogicBlockShipCompPVPBase::ModifyCriminalLevel objId={0} orgValue={1} criminalLevel={2} value={3}",
                m_ownerShip.GetObjectId(), orgValue, m_criminalLevel, value));
            if (IsContinousCriminal() && m_isCriminalHunter)
            {
                CleanupCriminalHunter();
            }
        }

        /// <summary>
        /// A hired captain's standing is its master player's; targets that are neither kind, or a
        /// captain with no master, yield null.
        /// </summary>
        private static LogicBlockShipCompPVPBase GetTargetLBPVP(ILBSpaceTarget target)
        {
            LogicBlockShipCompPVPBase lbPVP = null;
            if (target.IsPlayerShip())
            {
                lbPVP = target.GetLBPVP();
            }
            else if (target.IsHiredCaptainShip())
            {
                ILBInSpacePlayerShip masterShip = ((ILBInSpaceNpcShip)target).GetLBWingShipCtrlStub().GetMasterShip();
                if (masterShip != null)
                {
                    lbPVP = masterShip.GetLBPVP();
                }
            }
            return lbPVP;
        }
    }
}
