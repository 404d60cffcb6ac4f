/*
 * Shows the detail panel for a branch story that is not open yet. It fills a background sprite and
 * condition text from an item info, sets the condition and button visual states by the item's
 * state, and raises an event carrying that item when the open button is clicked. UpdateUnOpenPanel
 * must run before a click for the event to carry an item.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace EllaLio.ProjectX.Runtime.UI {
  public class BranchStoryUnOpenDetailUIController : UIControllerBase {

    /// <summary>
    /// Set by UpdateUnOpenPanel and null until then, so a click before any update passes null to
    /// listeners.
    /// </summary>
    private BranchStoryUITask.BranchStoryItemInfo m_itemInfo = null;

    public event Action<BranchStoryUITask.BranchStoryItemInfo> EventOnOpenButtonClick;

    [AutoBind("./TextGroup/ConditionGroup01/ConditionText", AutoBindAttribute.InitState.NotInit, false)]
    public Text ConditionText;
    [AutoBind("./TextGroup/ConditionGroup01", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController ConditionStateCtrl;
    [AutoBind("./OpenButton", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController ButtonStateCtrl;
    [AutoBind("./OpenButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx OpenButton;
    [AutoBind("./ConditionImage", AutoBindAttribute.InitState.NotInit, false)]
    public Image BgImage;

    protected override void OnBindFiledsCompleted() {
      base.OnBindFiledsCompleted();

      // The click handler is hooked up here because this runs after the AutoBind fields are bound.
      SetButtonClickListener("OpenButton", this.OnOpenButtonClick);
    }

    public void UpdateUnOpenPanel(BranchStoryUITask.BranchStoryItemInfo itemInfo, Dictionary<string, UnityEngine.Object> resDict) {
      m_itemInfo = itemInfo;
      BgImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemInfo.m_bigBgPath, true);
      // Only UnOpen and CanOpen change the text and visual states. Any other state keeps the
      // previous text and states, while the sprite and stored item still update.
      switch (itemInfo.m_state) {
        case BranchStoryUITask.BranchStoryState.UnOpen: {
            ConditionText.text = itemInfo.m_desc;
            ConditionStateCtrl.SetToUIStateExtra("Warning", false, true, null);
            ButtonStateCtrl.SetToUIStateExtra("Gray", false, true, null);
            break;
          }
        case BranchStoryUITask.BranchStoryState.CanOpen: {
            ConditionText.text = itemInfo.m_desc;
            ConditionStateCtrl.SetToUIStateExtra("Finish", false, true, null);
            ButtonStateCtrl.SetToUIStateExtra("Normal", false, true, null);
            break;
          }
      }
    }

    private void OnOpenButtonClick(UIControllerBase ctrl) {
      // With no subscriber the click does nothing.
      if (this.EventOnOpenButtonClick != null) {
        this.EventOnOpenButtonClick(m_itemInfo);
      }
    }
 }
}
