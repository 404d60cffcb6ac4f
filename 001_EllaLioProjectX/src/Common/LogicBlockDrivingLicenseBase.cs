/*
 * Tracks a player's driving licenses, each tied to a passive skill that carries driving-license
 * info. Initialize caches collaborators from the player context, and PostInitialize then builds
 * the license list from skills already learned, so it must run after Initialize. Learning or
 * upgrading a license skill goes through UpdateDrivingLicense, which creates or refreshes the list
 * entry and raises EventOnDrivingLicenseUpgradeComplete. Queued upgrade info and reward flags live
 * in the data container, and the class prices speeding up or cancelling a queued upgrade from the
 * current server time.
 */
using EllaLio.ToolUtil;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockDrivingLicenseBase
    {
        protected ILBPlayerContext m_playerCtx;
        protected IDrivingLicenseDataContainer m_dc;
        protected LogicBlockCharacterSkillBase m_lbSkill;
        protected LogicBlockCharacterBasicPropertiesBase m_lbBasicProperties;
        protected LogicBlockItemStoreBase m_lbItemStore;
        protected LogicBlockCharacterBase m_lbCharacterBase;

        /// <summary>
        /// Holds at most one entry per license ID, because both InitDrivingLicense and
        /// UpdateDrivingLicense look the ID up before adding; lookups are a linear scan.
        /// </summary>
        protected List<LBDrivingLicense> m_drivingLicenseList;

        public LogicBlockDrivingLicenseBase()
        {
            m_drivingLicenseList = new List<LBDrivingLicense>();
        }

        /// <summary>
        /// Only stores references and reads no license data, so PostInitialize has to follow it
        /// before m_lbSkill is used.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetDrivingLicenseDC();
            m_lbSkill = lbPlayerCtx.GetLBCharacterSkill();
            m_lbBasicProperties = lbPlayerCtx.GetLBCharacterBasicProperties();
            m_lbCharacterBase = lbPlayerCtx.GetLBCharacter();
            m_lbItemStore = lbPlayerCtx.GetLBItemStore();
            return true;
        }

        public virtual bool PostInitialize()
        {
            // Skills whose license info is null are dropped inside InitDrivingLicense, so the list
            // can hold fewer entries than there are license skills.
            ForEachALLDrivingLicenseSkillConf(InitDrivingLicense);
            return true;
        }

        void ForEachALLDrivingLicenseSkillConf(Action<LBPassiveSkill> InitDrivingLicense)
        {
            foreach (var item in m_lbSkill.GetPassiveSkillList())
            {
                if (!item.IsDrivingLicenseSkill())
                    continue;
                InitDrivingLicense(item);
            }
        }

        /// <summary>
        /// When an entry for the license ID already exists, the first skill seen is kept and later
        /// skills with the same ID do not replace it, unlike UpdateDrivingLicense.
        /// </summary>
        protected void InitDrivingLicense(LBPassiveSkill lbSkill)
        {
            var drivingLicenseConf = lbSkill.GetDrivingLicenseInfo();
            if (drivingLicenseConf == null)
            {
                return;
            }
            var deriveId = drivingLicenseConf.ID;
            var lbDrivingLicense = GetDrivingLicense(deriveId);
            if (lbDrivingLicense != null)
            {
                return;
            }
            lbDrivingLicense = new LBDrivingLicense(deriveId);
            lbDrivingLicense.SetPassiveSkill(lbSkill);
            m_drivingLicenseList.Add(lbDrivingLicense);
        }


        /// <summary>
        /// Checks run in order (general learn rules, skill type, level against the quest list,
        /// level against MaxLevel), and errCode holds the code of the first failed check, or 0 when
        /// all pass. For example, with three quest IDs configured, both level 4 and level 0 give
        /// DrivingLicenseLevelMaxErr.
        /// </summary>
        public bool CheckDrivingAssessmentStart(int skillId, int level, out int errCode)
        {
            errCode = 0;
            int _;
            // On failure, the error code set by CheckLearnSkill is returned unchanged.
            if (!m_lbSkill.CheckLearnSkill(skillId, level, out _, out errCode))
                return false;
            var passiveSkill = new LBPassiveSkill(skillId, level);
            if (!passiveSkill.IsDrivingLicenseSkill())
            {
                errCode = (int)CommonErrCodeEnum.DrivingLicenseSkillTypeIsIncorect;
                return false;
            }
            var configData = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillId);
            if (configData.DrivingLicenseQuestIdList.Count < level || level <= 0)
            {
                errCode = (int)CommonErrCodeEnum.DrivingLicenseLevelMaxErr;
                return false;
            }
            var drivingLicense = passiveSkill.GetDrivingLicenseInfo();
            if (drivingLicense == null || drivingLicense.MaxLevel < level)
            {
                errCode = (int)CommonErrCodeEnum.DrivingLicenseLevelOutofRange;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The skill is learned before its license info is checked, so it stays learned even when
        /// this returns false. An existing entry gets its passive skill replaced. The event fires
        /// only on success.
        /// </summary>
        protected bool UpdateDrivingLicense(int skillId, int level, int questId = 0)
        {
            var lbPassiveSkill = m_lbSkill.LearnSkillForDrivingLicense(skillId, level);
            var drivingLicense = lbPassiveSkill.GetDrivingLicenseInfo();
            if (drivingLicense == null)
            {
                return false;
            }
            int drivingLicenseId = drivingLicense.ID;
            var lbDrivingLicense = GetDrivingLicense(drivingLicenseId);
            if (lbDrivingLicense == null)
            {
                lbDrivingLicense = new LBDrivingLicense(drivingLicenseId);
                m_drivingLicenseList.Add(lbDrivingLicense);
            }
            lbDrivingLicense.SetPassiveSkill(lbPassiveSkill);

            if (EventOnDrivingLicenseUpgradeComplete != null)
                EventOnDrivingLicenseUpgradeComplete(skillId, level, questId);

            return true;
        }

        protected void UpdateUpgradeInfo(DrivingLicenseUpgradeInfo info)
        {
            m_dc.UpdateUpgradeInfo(info);
        }


        protected void UpdateRewardState(int drivingLicenseId)
        {
            m_dc.UpdateRewardState(drivingLicenseId);
        }

        protected void OnDrivingLicenseUpgradeComplete(int skillId, int level)
        {
            // Clears the queued upgrade by storing a fresh empty info before the new level is
            // applied.
            UpdateUpgradeInfo(new DrivingLicenseUpgradeInfo());

            // questId takes its default of 0, so listeners receive 0 for queue-driven upgrades.
            UpdateDrivingLicense(skillId, level);
        }

        /// <summary>
        /// Ignored when the player already has the skill at this level or higher, so a repeated
        /// completion raises no second event.
        /// </summary>
        public void OnDrivingLicenseLearnComplete(int skillId, int level, int questId)
        {
            var lbSkill = m_lbSkill.GetPassiveSkill(skillId);
            if (lbSkill != null && lbSkill.GetLevel() >= level)
                return;
            UpdateDrivingLicense(skillId, level, questId);
        }


        /// <summary>
        /// Returns the live list rather than a copy, so changes made by callers affect this object.
        /// </summary>
        public List<LBDrivingLicense> GetDrivingLicenseList()
        {
            return m_drivingLicenseList;
        }


        public LBDrivingLicense GetDrivingLicense(int drivingLicenseId)
        {
            foreach (var lbDrivingLicense in m_drivingLicenseList)
            {
                if (lbDrivingLicense.GetId() != drivingLicenseId)
                    continue;

                return lbDrivingLicense;
            }

            return null;

        }

        public bool GetRewardState(int drivingLicenseId)
        {
            // Reward flags are kept as one bit per license, indexed by the license ID.
            return m_dc.GetRewardState().GetValue(drivingLicenseId);
        }

        public BitArrayEx GetRewardState()
        {
            return m_dc.GetRewardState();
        }

        //获取正在排队升级的信息
        public DrivingLicenseUpgradeInfo GetUpgradeInfo()
        {
            return m_dc.GetUpgradeInfo();

        }

        //计算剩余时间对应的真实货币消费
        public int CalcRealMoneyCostByDrivingLicenseUpgradeTime(double seconds)
        {
            // Costs one unit per started second, since the divisor is 1 and the result is rounded
            // up; for example, 90.2 seconds costs 91.
            var costMoney = 1;
            return (int)Math.Ceiling(seconds / costMoney);
        }


        //计算现在加速升级驾照所需的真实货币消费
        public int CalcDrivingLicenseUpgradeSpeedUpByRealMoneyCost(
            DrivingLicenseUpgradeInfo upgradeInfo)
        {
            DateTime currTime = m_playerCtx.GetCurrServerTime();
            var endTime = upgradeInfo.m_endTime;

            // An upgrade already past its end time costs nothing to speed up.
            if (currTime > endTime)
            {
                return 0;
            }

            TimeSpan endMinusCurrTime = endTime - currTime;
            return CalcRealMoneyCostByDrivingLicenseUpgradeTime(endMinusCurrTime.TotalSeconds);
        }

        public event Action<int, int, int> EventOnDrivingLicenseUpgradeComplete;

        /// <summary>
        /// Refunds the share of the bind money matching the time still left, rounded up. For
        /// example, 100 money on a 600-second upgrade with 240 seconds left gives ceil(100 × 240 /
        /// 600) = 40. The refund is 0 when the current time is outside start to end.
        /// </summary>
        public int CalcUpgradeCancelReturnBindMoney(DrivingLicenseUpgradeInfo upgradeInfo,
            int upgradeNeedBindMoney)
        {
            DateTime currTime = m_playerCtx.GetCurrServerTime();
            var endTime = upgradeInfo.m_endTime;
            var startTime = upgradeInfo.m_startTime;

            if (currTime > endTime || currTime < startTime)
            {
                return 0;
            }

            double returnMoney = upgradeNeedBindMoney;
            TimeSpan endMinusCurrTime = endTime - currTime;
            double totalTimeSpan = endMinusCurrTime.TotalSeconds;
            TimeSpan endMinusStartTime = endTime - startTime;
            double totalTimeSpan1 = endMinusStartTime.TotalSeconds;
            int realReturnMoney = (int)Math.Ceiling(returnMoney * (totalTimeSpan / totalTimeSpan1));

            return realReturnMoney;
        }
    }
}
