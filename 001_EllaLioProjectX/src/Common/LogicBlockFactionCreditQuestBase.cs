/*
 * Tracks a player's faction credit quests. Initialize must run before PostInitialize, because
 * PostInitialize subscribes handlers that use the container and player context that Initialize
 * sets. Completing a faction-type quest adds one to the stored completion count. Cancelling one
 * moves the next allowed cancel time forward. The check methods read that count, the weekly reward
 * table and the NPC credit configs, and report through error codes whether a quest can be accepted
 * or a weekly reward claimed.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common {
  /// <summary>
  /// 玩家声望任务
  /// </summary>
  public class LogicBlockFactionCreditQuestBase {
    protected ICharacterFactionDataContainer m_dc;
    protected LogicBlockQuestBase m_lbQuest;
    protected LogicBlockCharacterFactionBase m_lbFaction;
    protected ILBPlayerContext m_lbPlayerCtx;

    protected int m_currentTalkingNpcId;

    public LogicBlockFactionCreditQuestBase() {
    }

    virtual public bool Initialize(ILBPlayerContext playerCtx) {
      m_dc = playerCtx.GetCharacterFactionDC();
      m_lbQuest = playerCtx.GetLBQuest();
      m_lbFaction = playerCtx.GetLBCharacterFaction();
      m_lbPlayerCtx = playerCtx;
      return true;
    }

    virtual public bool PostInitialize() {
      // Calling this more than once subscribes the handlers again, so each completion would add
      // more than one.
      m_lbQuest.EventOnQuestComplete += OnQuestComplete;
      m_lbQuest.EventOnQuestCancel += OnQuestCancel;
      return true;
    }

    void OnQuestComplete(LBProcessingQuestBase lbquest) {
      if (lbquest.GetConfInfo().QuestType == QuestType.QuestType_Faction) {
        IncFactionCreditQuestCompleteCount(1);
      }
    }

    /// <summary>
    /// 阵营任务Cancel后,设置下次Cancel的时间,避免玩家Cancel-接取循环造成服务器压力
    /// </summary>
    void OnQuestCancel(LBProcessingQuestBase lbquest) {
      if (lbquest.GetConfInfo().QuestType == QuestType.QuestType_Faction) {
        // The const's Value is added as seconds to the current server time.
        // FactionCreditQuestCancelable compares against the stored result.
        int nextCancelSecond = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
          (int)ConfigableConstId.ConfigableConstId_FactionCreditQuestrCooldownHour
        ).Value;
        m_dc.UpdateNextCancelableTime(
          m_lbPlayerCtx.GetCurrServerTime().AddSeconds(nextCancelSecond)
        );
      }
    }

    /// <summary>
    /// 获取正在进行中的声望任务
    /// </summary>
    public LBProcessingQuestBase GetProcessingCreditQuest() {
      // Only the first faction-type quest in list order is returned. Null means none is in
      // progress.
      foreach (LBProcessingQuestBase lbProcessingQuest in m_lbQuest.GetProcessingQuestList()) {
        if (lbProcessingQuest.GetConfInfo().QuestType == QuestType.QuestType_Faction) {
          return lbProcessingQuest;
        }
      }

      return null;
    }

        /// <summary>
        /// 玩家完成的声望任务次数
        /// </summary>
        public int GetFactionCreditQuestCompleteCount() {
      return m_dc.GetCreditQuestCompleteTimes();
    }

    /// <summary>
    /// 玩家是否还有可以领取的声望任务次数
    /// </summary>
    public bool HasFactionCreditQuestAcceptableTimes() {
      Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardInfo> infos = ConfigDataHelper
        .ConfigDataLoader.GetAllConfigDataFactionCreditQuestWeeklyRewardInfo();
      // The cap is the largest Progress among all weekly reward entries. With entries of 5, 10 and
      // 20, quests stay acceptable until 20 completions. An empty table leaves the cap at 0, so
      // none are acceptable.
      int maxProgress = 0;
      foreach (var kvp in infos) {
        if (kvp.Value.Progress > maxProgress) {
          maxProgress = kvp.Value.Progress;
        }
      }

      if (GetFactionCreditQuestCompleteCount() >= maxProgress) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// 是否可以Cancel声望任务
    /// </summary>
    public bool FactionCreditQuestCancelable() {
      DateTime now = m_lbPlayerCtx.GetCurrServerTime();
      return now.CompareTo(m_dc.GetNextCancelableTime()) >= 0;
    }

    /// <summary>
    /// 是否可以接取NPC发布的声望任务
    /// </summary>
    public bool CheckFactionCreditQuestAvailable(
      int npcId, int questId, int playerLevel, out int errCode
    ) {
      // The checks run in a fixed order and the first failure sets its error code: an active
      // quest, no completions left, a missing NPC config or level config, then too little credit.
      if (GetProcessingCreditQuest() != null) {
        errCode = -2256;
        return false;
      }

      if (!HasFactionCreditQuestAcceptableTimes()) {
        errCode = -2258;
        return false;
      }

      // NPC信息可用
      ConfigDataFactionCreditNpcInfo npcInfo = GetConfByNpcId(npcId);
      if (npcInfo == null) {
        errCode = -2251;
        return false;
      }

      // NPC等级配置可用
      ConfigDataFactionCreditLevelInfo npcLevelInfo = 
        ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditLevelInfo((int)npcInfo.Level);
      if (npcLevelInfo == null) {
        errCode = -2251;
        return false;
      }

      // 玩家声望是否满足要求
      int playerFactionCredit = (int)m_lbPlayerCtx.GetLBCharacterFaction().GetCreditByFactionId(
        m_lbFaction.GetTopParentFactionId(npcInfo.FactionID)
      );
      if (playerFactionCredit < npcLevelInfo.MinValue) {
        errCode = -2260;
        return false;
      }
      
      errCode = (int)ErrorCodes.OK;
      return true;
    }

    /// <summary>
    /// 玩家完成的声望任务次数
    /// </summary>
    protected virtual void IncFactionCreditQuestCompleteCount(int nCount) {
      m_dc.UpdateCreditQuestCompleteTimes(
        m_dc.GetCreditQuestCompleteTimes() + nCount
      );
    }

    public bool IsFactionCreditQuestWeeklyRewardGet(int id = 1) {
      return m_dc.CreditQuestWeeklyRewardGet(id);
    }

    public int GetNpcQuestLevel(int npcId, int playerLevel) {
      int levelResult = playerLevel;
      ConfigDataFactionCreditNpcInfo conf = GetConfByNpcId(npcId);
      if (conf != null) {
        int maxLevel = conf.QuestMaxLevel;
        int minLevel = conf.QuestMinLevel;
        // Clamps the level into the NPC's quest range. With a minimum of 10 and a maximum of 30,
        // level 5 gives 10, level 40 gives 30, and level 20 stays 20. An unknown NPC leaves the
        // level unchanged.
        if (levelResult < minLevel) {
          levelResult = minLevel;
        }
        else if (levelResult > maxLevel) {
          levelResult = maxLevel;
        }
      }
      return levelResult;
    }

    public void IsFactionCreditWeeklyRewardAvailable(
      int id, out int errCode, out ConfigDataFactionCreditQuestWeeklyRewardInfo conf
    ) {
      conf = null;
      // The already-claimed check comes before the lookup, so conf stays null for that error.
      // After the lookup conf is also set when the error is insufficient progress.
      if (m_dc.CreditQuestWeeklyRewardGet(id)) {
        errCode = -2250;
        return;
      }

      conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditQuestWeeklyRewardInfo(id);
      if (conf == null) {
        errCode = -2251;
        return;
      }

      if (m_dc.GetCreditQuestCompleteTimes() < conf.Progress) {
        errCode = -2252;
        return;
      }

      errCode = (int)ErrorCodes.OK;
      return;
    }

    public void SetCurrentTalkingNpcId(int npcId) {
      m_currentTalkingNpcId = npcId;
    }

    public int GetCurrentTalkingNpcId() {
      return m_currentTalkingNpcId;
    }

    virtual public ConfigDataFactionCreditNpcInfo GetConfByNpcId(int npcId) {
      Dictionary<int, ConfigDataFactionCreditNpcInfo> dict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditNpcInfo();
      // Matches on each entry's NpcId field, not on the dictionary key, and returns the first
      // match in enumeration order.
      foreach (KeyValuePair<int, ConfigDataFactionCreditNpcInfo> kvp in dict) {
        if (npcId == kvp.Value.NpcId) {
          return kvp.Value;
        }
      }

      return null;
    }
  }
}
