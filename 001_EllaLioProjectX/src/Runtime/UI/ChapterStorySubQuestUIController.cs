/*
 * Drives one sub-quest row of a chapter story panel. The row shows the quest name, one reward icon
 * with its amount, a progress count and a button state, and it forwards clicks on the button. A
 * caller calls InitCtrl to hook the button, then calls UpdataSubChapterStoryInfo whenever quest
 * data may have changed. That method reloads the name and reward only when the quest id differs
 * from the cached one. It then applies either the story layout or the chapter-item layout, whose
 * progress comes from GetTotalCount on the config and GetCurrCount on the live quest.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
  using EllaLio.ZendaNex.Runtime;
  using EllaLio.ZendaNex.Runtime.Prefab;
  using EllaLio.ZendaNex.Runtime.UI;
  using EllaLio.ConfigData;
  using EllaLio.ProjectX.Common;
  using EllaLio.ProjectX.PlayerContext;
  using EllaLio.ProjectX.Protocol;
  using UnityEngine;
  using UnityEngine.Events;
  using UnityEngine.UI;
  using System;
  using System.Collections.Generic;
  
  public class ChapterStorySubQuestUIController : UIControllerBase
  {
    /// <summary>
    /// Cached config id. It starts at 0, so the first update with a nonzero id loads the name and
    /// reward. Later updates with the same id skip that work. The click event reports this value.
    /// </summary>
    private int m_questId;
    /// <summary>
    /// True when the quest type is QuestType_Story. It picks the Story layout and is sent with the
    /// click event.
    /// </summary>
    private bool m_isBranchQuest;
    /// <summary>
    /// State names for the state controllers. Gray, GetReward and Goto apply to the button, while
    /// ChapterSubItem and Story apply to the whole row.
    /// </summary>
    private const string StateQuestCompleted = "Gray";
    private const string StateGoToFinidhQuest = "Goto";
    private const string StateQuestWaitForComplete = "GetReward";
    private const string StateChapterSubItemQuest = "ChapterSubItem";
    private const string StateStoryQuest = "Story";
    [AutoBind("./SubQuestButton", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController m_buttonStateCtrl;
    [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController m_stateCtrl;
    [AutoBind("./ValueText", AutoBindAttribute.InitState.NotInit, false)]
    public Text m_valueText;
    [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
    public Text m_nameText;
    /// <summary>
    /// Bound to the same SubQuestButton node as m_buttonStateCtrl: one field drives its visual
    /// state, the other its clicks.
    /// </summary>
    [AutoBind("./SubQuestButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx m_subQuestButton;
    [AutoBind("./RewardInfo/RewardIconImage", AutoBindAttribute.InitState.NotInit, false)]
    public Image m_rewardIconImage;
    [AutoBind("./RewardInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
    public Text m_rewardValueText;

    protected override void OnBindFiledsCompleted()
    {
      // Set before the base call so the flag is already in place while the base finishes binding.
      this.AutoInitLocalizedString = true;
      base.OnBindFiledsCompleted();
    }

    public void InitCtrl()
    {
      // Removing the handler first lets InitCtrl run more than once without stacking listeners.
      // Otherwise one click would raise the event once per call.
      this.m_subQuestButton.onClick.RemoveListener(new UnityAction(this.OnSubQuestButtonClick));
      this.m_subQuestButton.onClick.AddListener(new UnityAction(this.OnSubQuestButtonClick));
    }

    public void UpdataSubChapterStoryInfo(
      LogicBlockQuestBase lbQust,
      int questId,
      Dictionary<string, UnityEngine.Object> resDict)
    {
      ConfigDataQuestInfo questConfigData = lbQust.GetQuestConfigData(questId);
      this.m_isBranchQuest = questConfigData.QuestType == QuestType.QuestType_Story;
      // Name and reward depend only on the config, so they are refreshed only when the row
      // switches to another quest.
      if (this.m_questId != questConfigData.ID)
      {
        this.m_questId = questConfigData.ID;
        // The first Exp or Currency reward wins: Exp shows P1 and Currency shows P2. For example,
        // [Item, Currency with P2 500, Exp] shows the currency icon and 500. If neither type is
        // present, the icon and text keep their previous values.
        foreach (QuestRewardInfo reward in questConfigData.RewardList)
        {
          if (reward.RewardType == QuestRewardType.QuestRewardType_Exp)
          {
            this.m_rewardIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward), true);
            this.m_rewardValueText.text = reward.P1.ToString();
            break;
          }
          if (reward.RewardType == QuestRewardType.QuestRewardType_Currency)
          {
            this.m_rewardIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward), true);
            this.m_rewardValueText.text = reward.P2.ToString();
            break;
          }
        }
        // Story quests show their name from the string table, while other quests show their
        // description with its parameters filled in.
        this.m_nameText.text = this.m_isBranchQuest ? ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questConfigData.NameStrKey) : QuestUIHelper.QuestDescParamReplaceByTypeInfo(questConfigData);
      }
      // The layout is refreshed on every call, even for an unchanged id, because completion state
      // can change between calls.
      if (this.m_isBranchQuest)
        this.UpdataBranchStoryInfo();
      else
        this.UpdateSubChapterQuestInfo(lbQust, questId, questConfigData);
    }

    private void UpdateSubChapterQuestInfo(
      LogicBlockQuestBase lbQust,
      int questId,
      ConfigDataQuestInfo configInfo)
    {
      this.m_stateCtrl.SetToUIStateExtra("ChapterSubItem", false, true, (string[]) null);
      int currCount = 0;
      // GetTotalCount reads the first completion condition directly, so the config needs at least
      // one entry in CompleteCondList.
      int totalCount = this.GetTotalCount(configInfo);
      // Completed and waiting-for-reward quests both show the full count, for example 3/3. They
      // differ only in button state.
      if (lbQust.IsQuestCompleted(questId))
      {
        this.m_buttonStateCtrl.SetToUIStateExtra("Gray", false, true, (string[]) null);
        currCount = totalCount;
      }
      else if (lbQust.IsQuestWaitForComplete(questId))
      {
        this.m_buttonStateCtrl.SetToUIStateExtra("GetReward", false, true, (string[]) null);
        currCount = totalCount;
      }
      else
      {
        this.m_buttonStateCtrl.SetToUIStateExtra("Goto", false, true, (string[]) null);
        // For a quest in progress, the count comes from its first processing instance. If there is
        // none, an error is logged and the current count stays 0.
        LBProcessingQuestBase firstProcessingQuestByConfigId = lbQust.GetFirstProcessingQuestByConfigId(questId);
        if (firstProcessingQuestByConfigId != null)
          currCount = this.GetCurrCount(firstProcessingQuestByConfigId);
        else
          Debug.LogError(string.Format("Quest:{0} Cannot Saved Or In UnAcceptableList", questId));
      }
      // A level condition overrides both numbers whatever the button state. The current value
      // becomes the player level and the total becomes P1, so level 12 with P1 20 shows 12/20.
      if (configInfo.CompleteCondList != null && configInfo.CompleteCondList.Count > 0)
      {
        QuestCompleteCondInfo completeCond = configInfo.CompleteCondList[0];
        if (completeCond.CondType == QuestCompleteCondType.QuestCompleteCondType_Level)
        {
          currCount = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBCharacter().GetLevel();
          totalCount = completeCond.P1;
        }
      }
      this.m_valueText.text = string.Format("{0}/{1}", currCount, totalCount);
    }

    /// <summary>
    /// Story rows show no counter. Their button is always set to Goto, and m_valueText is left as
    /// it was.
    /// </summary>
    public void UpdataBranchStoryInfo()
    {
      this.m_stateCtrl.SetToUIStateExtra("Story", false, true, (string[]) null);
      this.m_buttonStateCtrl.SetToUIStateExtra("Goto", false, true, (string[]) null);
    }

    /// <summary>
    /// Maps the first condition's type to a target. QuestComplete counts the entries in the
    /// condition list, and the grouped types take P1, P3 or P2. The no-op group and any unlisted
    /// type keep the default of 1.
    /// </summary>
    private int GetTotalCount(ConfigDataQuestInfo configInfo)
    {
      int totalCount = 1;
      QuestCompleteCondInfo completeCond = configInfo.CompleteCondList[0];
      switch (completeCond.CondType)
      {
        case QuestCompleteCondType.QuestCompleteCondType_QuestComplete:
          totalCount = configInfo.CompleteCondList.Count;
          break;
        case QuestCompleteCondType.QuestCompleteCondType_ShipAmmoSet:
        case QuestCompleteCondType.QuestCompleteCondType_SkillLearn:
        case QuestCompleteCondType.QuestCompleteCondType_CaptainLevelup:
        case QuestCompleteCondType.QuestCompleteCondType_CaptainChallengeComplete:
        case QuestCompleteCondType.QuestCompleteCondType_CrackComplete:
        case QuestCompleteCondType.QuestCompleteCondType_TechUpgrade:
        case QuestCompleteCondType.QuestCompleteCondType_ProduceComplete:
        case QuestCompleteCondType.QuestCompleteCondType_InfectQuestComplete:
        case QuestCompleteCondType.QuestCompleteCondType_BlueprintDevelopment:
        case QuestCompleteCondType.QuestCompleteCondType_WormholeComplete:
        case QuestCompleteCondType.QuestCompleteCondType_CaptainFeatsLearn:
        case QuestCompleteCondType.QuestCompleteCondType_InvadeComplete:
          totalCount = completeCond.P1;
          break;
        case QuestCompleteCondType.QuestCompleteCondType_Level:
        case QuestCompleteCondType.QuestCompleteCondType_Tech:
        case QuestCompleteCondType.QuestCompleteCondType_UnpackShipInHangar:
        case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAdd:
        case QuestCompleteCondType.QuestCompleteCondType_DrivingLicenseUpgrade:
        case QuestCompleteCondType.QuestCompleteCondType_PossessOfCaptain:
        case QuestCompleteCondType.QuestCompleteCondType_ChipSet:
        case QuestCompleteCondType.QuestCompleteCondType_CaptainShipUnlockShip:
        case QuestCompleteCondType.QuestCompleteCondType_JoinGuild:
        case QuestCompleteCondType.QuestCompleteCondType_JoinUnion:
        case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAddCount:
          break;
        case QuestCompleteCondType.QuestCompleteCondType_ProduceItem:
          totalCount = completeCond.P3;
          break;
        case QuestCompleteCondType.QuestCompleteCondType_ShipWeaponEquipSlotSet:
        case QuestCompleteCondType.QuestCompleteCondType_FreeSignalQuestComplete:
        case QuestCompleteCondType.QuestCompleteCondType_DelegateSignalWithCaptain:
        case QuestCompleteCondType.QuestCompleteCondType_NpcShopPurchase:
        case QuestCompleteCondType.QuestCompleteCondType_ScienceExploreQuestComplete:
          totalCount = completeCond.P2;
          break;
      }
      return totalCount;
    }

    /// <summary>
    /// Reads progress from the live quest's condition parameters. The three listed types give 0.
    /// QuestComplete counts positive parameters, so [1, 0, 1] gives 2. Every other type takes the
    /// first parameter.
    /// </summary>
    private int GetCurrCount(LBProcessingQuestBase quest)
    {
      int currCount = 0;
      QuestCompleteCondInfo completeCond = quest.GetConfInfo().CompleteCondList[0];
      switch (completeCond.CondType)
      {
        case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAdd:
        case QuestCompleteCondType.QuestCompleteCondType_PossessOfCaptain:
        case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAddCount:
          break;
        case QuestCompleteCondType.QuestCompleteCondType_QuestComplete:
          foreach (int completeCondParam in quest.GetCompleteCondParamList())
          {
            if (completeCondParam > 0)
              ++currCount;
          }
          break;
        default:
          currCount = quest.GetCompleteCondParamList()[0];
          break;
      }
      return currCount;
    }

    /// <summary>
    /// Sends the cached id and branch flag. Nothing happens when no handler is subscribed.
    /// </summary>
    private void OnSubQuestButtonClick()
    {
      if (this.EventOnSubQuestButtonClick == null)
        return;
      this.EventOnSubQuestButtonClick(this.m_questId, this.m_isBranchQuest);
    }

    /// <summary>
    /// Raised with the quest config id and whether the quest is a story quest.
    /// </summary>
    public event Action<int, bool> EventOnSubQuestButtonClick;
  }
}
