/*
 * Lets callers show and hide the parts of the branch-story panel as UI processes, and passes on
 * clicks of the tip panel's close button. Each Get…Process method wraps one bound
 * CommonUIStateController in a UIPlayingEffectInfo that names the state to play, then builds a
 * parallel-mode process; these methods only build the process and leave running it to the caller.
 * Two setters move the whole panel or only the tip panel in world space.
 */
namespace EllaLio.ProjectX.Runtime.UI {
  using EllaLio.ZendaNex.Runtime.Prefab;
  using EllaLio.ZendaNex.Runtime.UI;
  using System;
  using UnityEngine;

  public class BranchStoryUIController : UIControllerBase {
    [AutoBind(".")]
    public CommonUIStateController m_commonUIStateCtrl;
    [AutoBind("./ShowCloseOpenGroup")]
    public CommonUIStateController m_openPanelUIStateCtrl;
    [AutoBind("./ShowCloseThreadScrollView")]
    public CommonUIStateController m_puzzleQuestPanelStateCtrl;
    [AutoBind("./ShowPlot")]
    public CommonUIStateController m_realQuestPanelUIStateCtrl;
    [AutoBind("./ShowAward")]
    public CommonUIStateController m_rewardListPanelUIStateCtrl;
    [AutoBind("./BranchDetailInfoPanelUIPrefab")]
    public CommonUIStateController m_tipPanelCtrl;
    [AutoBind("./BranchDetailInfoPanelUIPrefab/CloseButton")]
    public ButtonEx TipBgButton;

    protected override void OnBindFiledsCompleted() {
      base.OnBindFiledsCompleted();

      // The listener is found by the name "TipBgButton", which is the field bound to the tip
      // panel's CloseButton.
      this.SetButtonClickListener("TipBgButton", this.OnTipBgButtonClick);
    }

    public void SetPanelPosition(Vector3 postion) {
      this.gameObject.transform.position = postion;
    }

    /// <summary>
    /// Plays "Show" or "Close" on the root controller; isImmediate is passed through unchanged.
    /// </summary>
    public CommonUIStateEffectProcess GetQuestPanelShowOrHideUIProcess(bool isShow, bool isImmediate) {
      var info = new UIPlayingEffectInfo(this.m_commonUIStateCtrl,
        isShow ? "Show" : "Close", isImmediate, true);
      var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);

      return process;
    }

    public CommonUIStateEffectProcess GetBranchOpenPanelShowOrHideUIProcess(bool isShow, bool isImmediate) {
      var info = new UIPlayingEffectInfo(this.m_openPanelUIStateCtrl,
        isShow ? "Show" : "Close", isImmediate, true);
      var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);

      return process;
    }

    public CommonUIStateEffectProcess GetPuzzleQuestPanelShowOrHideUIProcess(bool isShow, bool isImmediate) {
      var info = new UIPlayingEffectInfo(this.m_puzzleQuestPanelStateCtrl,
        isShow ? "Show" : "Close", isImmediate, true);
      var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);

      return process;
    }

    /// <summary>
    /// Has no hide variant; it always builds a "Show" process for the plot panel.
    /// </summary>
    public CommonUIStateEffectProcess GetRealQuestPanelShowUIProcess(bool isImmediate) {
      var info = new UIPlayingEffectInfo(this.m_realQuestPanelUIStateCtrl, "Show", isImmediate, true);
      var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);

      return process;
    }

    /// <summary>
    /// Like the plot panel, it always builds a "Show" process for the award panel.
    /// </summary>
    public CommonUIStateEffectProcess GetRewardListanelShowUIProcess(bool isImmediate) {
      var info = new UIPlayingEffectInfo(this.m_rewardListPanelUIStateCtrl, "Show", isImmediate, true);
      var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);

      return process;
    }
    
    /// <summary>
    /// The tip panel uses the states "PanelOpen" and "PanelClose" instead of "Show" and "Close",
    /// and is never played immediately.
    /// </summary>
    public CommonUIStateEffectProcess GetTipPanelShowOrHideUIProcess(bool isShow) {
      var info = new UIPlayingEffectInfo(m_tipPanelCtrl,
        isShow ? "PanelOpen" : "PanelClose", false, true);
      var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);

      return process;
    }

    /// <summary>
    /// Sets a world position, so the caller must pass world coordinates, such as those from
    /// GetSimpleInfoPosition.
    /// </summary>
    public void SetTipPanelPostion(Vector3 pos) {
      this.m_tipPanelCtrl.transform.position = pos;
    }
    
    private void OnTipBgButtonClick(UIControllerBase ctrl) {
      if (this.EventOnTipBgButtonClick != null) {
        this.EventOnTipBgButtonClick();
      }
    }

    /// <summary>
    /// Raised with no arguments when the tip panel's close button is clicked.
    /// </summary>
    public event Action EventOnTipBgButtonClick;
  }
}
