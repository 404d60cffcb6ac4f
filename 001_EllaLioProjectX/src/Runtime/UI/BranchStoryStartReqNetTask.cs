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
    /// Any quest-accept reply stops the task; insId is not compared with the first sub-quest id.
    /// </summary>
    protected void OnAcceptQuest(int result, int insId) {
      m_result = result;
      Stop();
    }

    public int Result {
      get { return m_result; }
    }
  }
}
