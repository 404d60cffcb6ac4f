/*
 * Tracks a player's battle pass progress: experience, the level derived from it, upgrade state,
 * reward claims and challenge quest completion, all persisted through a data container taken from
 * the player context. Initialize must run before PostInitialize. PostInitialize loads the
 * configurable constants, caches the current period's level, challenge group and accumulated
 * reward config lists, and subscribes to quest completion. The level cap and experience cap come
 * from the length of the cached level list. Challenge quests are addressed by one flat index
 * across every group of the period. Events report experience gains and upgrades, and subclasses
 * can raise period and group changes through the protected helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockBattlePassBase
    {
        #region ctor and events

        public LogicBlockBattlePassBase()
        {
        }

        /// <summary>
        /// Each event wraps a private delegate field, so only this class can raise it, either
        /// directly or through the Fire helpers.
        /// </summary>
        public event Action EventOnPeriodChange
        {
            add { m_eventOnPeriodChange += value; }
            remove { m_eventOnPeriodChange -= value; }
        }

        public event Action<int, int> EventOnChallangeQuestGroupChange
        {
            add { m_eventOnChallangeQuestGroupChange += value; }
            remove { m_eventOnChallangeQuestGroupChange -= value; }
        }

        /// <summary>
        /// Raised with the requested amount before OnAddExp clamps it, so listeners may see more
        /// than was actually applied.
        /// </summary>
        public event Action<int> EventOnAddExp
        {
            add { m_eventOnAddExp += value; }
            remove { m_eventOnAddExp -= value; }
        }

        public event Action<bool> EventOnUpgrade
        {
            add { m_eventOnUpgrade += value; }
            remove { m_eventOnUpgrade -= value; }
        }

        #endregion

        #region 数据同步

        /// <summary>
        /// Only stores references; lbPlayerCtx is dereferenced, so it must not be null, and the
        /// method returns true in every case.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetBattlePassDC();
            m_lbCharacter = m_lbPlayerCtx.GetLBCharacter();
            m_lbQuest = m_lbPlayerCtx.GetLBQuest();

            return true;
        }

        /// <summary>
        /// Constants load before the period so m_levelExp is current. If the stored period id has
        /// no config, SetGlobalPeriod clears every cache and the level max becomes 0. Each call
        /// adds another quest-complete subscription.
        /// </summary>
        public virtual bool PostInitialize()
        {
            InitConfigableConst();
            SetGlobalPeriod(ConfigDataHelper.ConfigDataLoader.GetConfigDataBattlePassPeriodInfo(
                m_dc.GetPeriodId()));
            m_lbQuest.EventOnQuestCompleteWait += OnQuestCompleteWait;
            return true;
        }

        #endregion

        #region 数据查询获取

        public int GetLevel()
        {
            // Level is zero-based: with m_levelExp 100, exp 250 gives level 2. With 10 levels, exp
            // 1200 gives 12, which is clamped to 9. With no level list loaded the max is 0, so the
            // clamp returns -1.
            int level = m_dc.GetExp() / m_levelExp;
            if (level >= CurrPeriodBattlePassLevelMax)
                return CurrPeriodBattlePassLevelMax - 1;
            return level;
        }

        public int GetExp()
        {
            return m_dc.GetExp();
        }

        public bool IsUpgraded()
        {
            return m_dc.IsUpgraded();
        }

        /// <summary>
        /// The flag is persisted first, then isPackage is passed only to event listeners.
        /// </summary>
        public void SetUpgrade(bool isPackage)
        {
            m_dc.SetUpgraded();
            FireEventOnUpgrade(isPackage);
        }

        public bool IsLevelRewardBalanced(int level, bool isUpgrade)
        {
            return m_dc.IsRewardBalanced(level, isUpgrade);
        }

        public bool IsChallangeQuestAccRewardBalanced(int accRewardIndex)
        {
            return m_dc.IsChallangeQuestAccRewardBalanced(accRewardIndex);
        }

        public int GetChallangeQuestCompletedCount()
        {
            return m_dc.GetChallangeQuestCompletedCount();
        }

        public bool IsChallangeQuestCompleted(int questId)
        {
            // A negative index means the quest belongs to no group of the current period, or no
            // period is loaded.
            var index = CalcChallengeQuestIndexInCurrPeriod(questId);
            return index < 0 ? false : m_dc.IsChallangeQuestCompleted(index);
        }

        public virtual int OnAddExp(int addExp)
        {
            if(m_eventOnAddExp!=null)m_eventOnAddExp(addExp);
            
            int oldExp = m_dc.GetExp();
            int newExp = oldExp + addExp;
            // The cap is the experience that reaches the top level index. For example, with 100
            // per level and 50 levels it is 4900. From 4850, adding 100 stores 4900 and returns
            // 50, the amount actually applied.
            int maxExp = m_levelExp * (CurrPeriodBattlePassLevelMax - 1);
            if (newExp > maxExp)
                newExp = maxExp;

            m_dc.SetExp(newExp);

            return newExp - oldExp;
        }

        public virtual void OnQuestCompleteWait(LBProcessingQuestBase quest)
        {
            // Null quests and quests of any other type are ignored.
            if (quest == null || quest.GetConfInfo().QuestType !=
                QuestType.QuestType_BattlePass)
                return;

            // Completion is recorded by flat index when the quest enters its wait-for-confirm
            // state, separately from the experience granted later.
            var index = CalcChallengeQuestIndexInCurrPeriod(quest.GetQuestId());
            if (index >= 0)
                m_dc.SetChallangeQuestCompleted(index);
        }

        public virtual int OnQuestCompleteAndBalanceReward(LBProcessingQuestBase quest, int confAddExp)
        {
            // The bonus is a percentage. For example, 200 config exp with a 50 bonus gives 200 ×
            // 1.5 = 300. Without the upgrade the bonus is 0 and the amount is unchanged. The int
            // cast truncates any fraction.
            int realAddExp = (int) (confAddExp * (1.0f + GetBattlePassExpBonus()/100.0f));
            return OnAddExp(realAddExp);
        }

        public void SetRewardBalanced(int level, bool isUpgrade)
        {
            m_dc.SetRewardBalanced(level, isUpgrade);
        }

        public void SetChallangeQuestAccRewardBalanced(int accRewardIndex)
        {
            m_dc.SetChallangeQuestAccRewardBalanced(accRewardIndex);
        }

        #endregion

        #region 数据修改

        protected void FireEventOnPeriodChange()
        {
            if(m_eventOnPeriodChange!=null)m_eventOnPeriodChange();
        }

        protected void FireEventOnChallangeQuestGroupChange(int currPeriodId, int currChallangeQuestGroupIndex)
        {
            if(m_eventOnChallangeQuestGroupChange!=null)m_eventOnChallangeQuestGroupChange(currPeriodId, currChallangeQuestGroupIndex);
        }

        protected void FireEventOnUpgrade(bool isPackage)
        {
            if(m_eventOnUpgrade!=null)m_eventOnUpgrade(isPackage);
        }

        #endregion

        #region 数据查询构建

        public int GlobalPeriodId
        {
            get
            {
                return m_dc.GetPeriodId();
            }
        }

        public EllaLio.ConfigData.ConfigDataBattlePassPeriodInfo GlobalPeriodInfo
        {
            get
            {
                return m_currPeriodConf;
            }
        }

        public int CurrChallengeQuestGroupIndex
        {
            get
            {
                return m_dc.GetChallangeQuestGroupIndex();
            }
        }

        /// <summary>
        /// The period starts at 04:00 on the configured date, as a DateTime of unspecified kind.
        /// DateTime.MinValue is returned when no period is cached.
        /// </summary>
        public DateTime GetCurrPeriodStartTime()
        {
            if (m_currPeriodConf == null)
                return DateTime.MinValue;
            return new DateTime(m_currPeriodConf.StartYear, m_currPeriodConf.StartMonth, m_currPeriodConf.StartDay,
                4, 0, 0);
        }

        /// <summary>
        /// Returns a percentage, which OnQuestCompleteAndBalanceReward scales experience by.
        /// </summary>
        public int GetBattlePassExpBonus()
        {
            return IsUpgraded() ? m_upgradedExpBonus : 0;
        }

        #endregion

        #region 数据处理

        /// <summary>
        /// Overwrites the static defaults, so the values are shared by every instance. Each
        /// constant id is expected to exist, because .Value is read from the lookup result without
        /// a null check.
        /// </summary>
        public void InitConfigableConst()
        {
            m_levelExp = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_ExpPerLevel).Value;
            m_levelPrice = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_PriceExpOfLevel).Value;
            m_upgradePrice = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_Price).Value;
            m_upgradePackagePrice = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_PackagePrice).Value;
            m_upgradedExpBonus = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_ExpBonus).Value;
            m_periodDuration = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_PeriodDuration).Value;
            m_challageGroupDuration = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_ChallengeQuestGroupDuration).Value;

            m_upgradePackageAddLevel = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.BattlePass_PackageExtraAddLevel).Value;
        }

        /// <summary>
        /// A null config clears all period caches. A config with the same ID as the cached one
        /// keeps the existing caches, so repeated calls do not rebuild the lists.
        /// </summary>
        public void SetGlobalPeriod(EllaLio.ConfigData.ConfigDataBattlePassPeriodInfo periodConf)
        {
            if (periodConf == null)
            {
                m_currPeriodConf = null;
                m_periodLevelRewardConfList = null;
                m_challengeQuestGroupConfList = null;
                m_challengeQuestAccRewardConfList = null;
                return;
            }

            if (m_currPeriodConf == null || m_currPeriodConf.ID != periodConf.ID)
            {
                m_currPeriodConf = periodConf;
                // The loader entries are key-value pairs. Levels are sorted by Level so that array
                // position matches level. Groups are sorted by Index so that flat quest indices
                // are stable. Accumulated rewards keep the loader's enumeration order.
                m_periodLevelRewardConfList = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataBattlePassLevelInfo()
                    .Where(t => t.Value.TemplateId == m_currPeriodConf.LevelTemplateId).OrderBy(t => t.Value.Level)
                    .Select(t => t.Value).ToArray();
                m_challengeQuestGroupConfList = ConfigDataHelper.ConfigDataLoader
                    .GetAllConfigDataBattlePassChallangeQuestGroupInfo()
                    .Where(t => t.Value.TemplateId == m_currPeriodConf.ChallangeGroupTemplateId).OrderBy(t => t.Value.Index)
                    .Select(t => t.Value).ToArray();
                m_challengeQuestAccRewardConfList = ConfigDataHelper.ConfigDataLoader
                    .GetAllConfigDataBattlePassChallangeQuestAccRewardInfo()
                    .Where(t => t.Value.TemplateId == m_currPeriodConf.ChallangeAccRewardTemplateId)
                    .Select(t => t.Value).ToArray();
            }
        }

        /// <summary>
        /// Counts quests across groups in Index order. For example, if group 0 holds [A, B, C] and
        /// group 1 holds [D, E], then D maps to 3. A duplicated quest id resolves to its first
        /// position, and an unknown id returns -1.
        /// </summary>
        public int CalcChallengeQuestIndexInCurrPeriod(int questId)
        {
            if (m_challengeQuestGroupConfList == null)
                return -1;

            int index = 0;
            foreach (var challengeQuestGroupConf in m_challengeQuestGroupConfList)
            {
                foreach (var challengeQuestId in challengeQuestGroupConf.QuestList)
                {
                    if (challengeQuestId == questId)
                        return index;
                    ++index;
                }
            }

            return -1;
        }

        public void ClearProcessingChallangeQuestGroup()
        {
            // Iterates over a copy so that removals made through m_lbQuest do not touch the
            // sequence being enumerated.
            var processingQuestList = new List<LBProcessingQuestBase>(m_lbQuest.GetProcessingQuestList());
            foreach (var quest in processingQuestList)
            {
                if (quest.GetConfInfo().QuestType != QuestType.QuestType_BattlePass)
                    continue;

                // Quests already waiting for completion confirmation are kept, so their completion
                // can still be confirmed.
                if (quest.IsCompleteWaitConfirm())
                    continue;

                m_lbQuest.RemoveProcessingQuestDirectly(quest);
            }
            processingQuestList.Clear();
        }

        #endregion

        #region 辅助内部查询

        /// <summary>
        /// Counts the level entries of the current period; valid levels run from 0 to this value
        /// minus 1.
        /// </summary>
        protected int CurrPeriodBattlePassLevelMax
        {
            get
            {
                return m_periodLevelRewardConfList == null ? 0 : m_periodLevelRewardConfList.Length;
            }
        }

        #endregion

        #region 内部成员

        /// <summary>
        /// Static defaults that apply until InitConfigableConst replaces them with config values.
        /// </summary>
        protected static int m_levelExp = 100;
        protected static int m_levelPrice = 1000;
        protected static int m_upgradePrice = 3800;
        protected static int m_upgradePackagePrice = 8800;
        protected static int m_upgradedExpBonus = 50;
        protected static int m_periodDuration = 24 * 7 * 4;
        protected static int m_challageGroupDuration = 24 * 7;
        protected static int m_upgradePackageAddLevel = 10;

        #endregion

        #region 外部引用

        protected ILBPlayerContext m_lbPlayerCtx;
        protected LogicBlockCharacterBase m_lbCharacter;
        protected LogicBlockQuestBase m_lbQuest;

        /// <summary>
        /// Holds the persisted battle pass state (exp, period, group index, completion and reward
        /// flags) that the queries and setters read and write.
        /// </summary>
        protected IBattlePassDataContainer m_dc;

        #endregion

        #region 周期配置缓存

        /// <summary>
        /// Per-period caches built by SetGlobalPeriod and cleared by it when the period config is
        /// null.
        /// </summary>
        protected EllaLio.ConfigData.ConfigDataBattlePassPeriodInfo m_currPeriodConf;
        protected EllaLio.ConfigData.ConfigDataBattlePassChallangeQuestGroupInfo[] 
            m_challengeQuestGroupConfList;
        protected EllaLio.ConfigData.ConfigDataBattlePassLevelInfo[] m_periodLevelRewardConfList;
        protected EllaLio.ConfigData.ConfigDataBattlePassChallangeQuestAccRewardInfo[]
            m_challengeQuestAccRewardConfList;

        #endregion

        #region 事件

        private Action m_eventOnPeriodChange;

        private Action<int, int> m_eventOnChallangeQuestGroupChange;

        private Action<int> m_eventOnAddExp;

        private Action<bool> m_eventOnUpgrade;

        #endregion
    }
}
