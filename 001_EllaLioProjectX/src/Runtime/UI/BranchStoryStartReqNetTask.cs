using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI {
  /// <summary>
  /// Sends a branch-story start request and finishes when the quest-accept reply arrives.
  /// </summary>
  public class BranchStoryStartReqNetTask : NetWorkTransactionTask {
    private int m_branchStoryId = 0;
    private int m_firstSubQuestId = 0;
    /// <summary>
    /// int.MinValue marks that no reply came, as when the task stops before OnAcceptQuest runs.
    /// </summary>
    private int m_result = int.MinValue;

    public BranchStoryStartReqNetTask(int branchStoryId) : base(10f, true, false, false) {
      m_branchStoryId = branchStoryId;
      ConfigDataBranchStoryQuestListInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestListInfo(m_branchStoryId);
      // An unknown story or an empty quest list leaves the first sub-quest id at 0.
      if (info != null && info.QuestList.Count > 0) {
        m_firstSubQuestId = info.QuestList[0];
      }
    }

    protected override void RegisterNetworkEvent() {
      base.RegisterNetworkEvent();
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      playerContext.EventOnQuestAcceptAck += this.OnAcceptQuest;
    }

    protected override void UnregisterNetworkEvent() {
      base.UnregisterNetworkEvent();
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      playerContext.EventOnQuestAcceptAck -= this.OnAcceptQuest;
    }

    protected override bool StartNetWorking() {
      base.StartNetWorking();
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      return playerContext.SendBranchStoryStartReq(m_branchStoryId);
    }

    /// <summary>
    /// A reply that took a quest outside the story's quest list is another quest's and is passed
    /// over (insId is the taken quest's instance id, 0 when none was taken); any other stops the task.
    /// </summary>
    protected void OnAcceptQuest(int result, int insId) {
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      var quest = insId != 0 ? playerContext.GetLBQuest().GetProcessingQuestByInstanceId(insId) : null;
      // The server takes the story's first quest not yet completed, not always the first sub-quest.
      if (m_firstSubQuestId != 0 && quest != null && !ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestListInfo(m_branchStoryId).QuestList.Contains(quest.GetQuestId())) {
        return;
      }
      m_result = result;
      Stop();
    }

    public int Result {
      get { return m_result; }
    }
  }
}
