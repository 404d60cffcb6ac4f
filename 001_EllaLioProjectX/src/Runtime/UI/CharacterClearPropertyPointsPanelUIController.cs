/*
 * Drives the confirmation panel for clearing a character's property points. Its two buttons are
 * re-raised as parameterless events, and the owning task fills three text fields with an item tip,
 * a returned point count and a bind money cost. It also builds a show or close animation process
 * on the window's state controller. Clear drops every subscriber before the base cleanup runs.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
  public class CharacterClearPropertyPointsPanelUIController : UIControllerBase
  {
    public event Action EventOnCancelButtonClick;

    public event Action EventOnConfirmButtonClick;

    protected override void OnBindFiledsCompleted()
    {
      // Set before the base call, so the flag is already in place when the base binding-completed
      // logic runs.
      this.AutoInitLocalizedString = true;
      base.OnBindFiledsCompleted();
      // Buttons are looked up by their field names, so renaming m_cancelButton or m_confirmButton
      // would break the wiring.
      base.SetButtonClickListener("m_cancelButton", new Action<UIControllerBase>(this.OnCancelButtonClick));
      base.SetButtonClickListener("m_confirmButton", new Action<UIControllerBase>(this.OnConfirmButtonClick));
    }

    /// <summary>
    /// Builds the tip from one of two string-table entries, chosen by how many clearing items the
    /// player owns.
    /// </summary>
    public void SetClearItemInfo(string itemName, int count)
    {
      // The "less than" text is the default and covers a count of zero or below; for example,
      // count 0 keeps this text and count 3 switches to the "greater than" text.
      string tipText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterClearItemLessThan, new object[0]);
      if (count > 0)
      {
        tipText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterClearItemGreaterThan, new object[0]);
      }
      // The item name is passed as {0} and the count as {1}; which of them appear depends on the
      // string-table text.
      this.m_itemNameText.text = string.Format(tipText, itemName, count);
    }

    public void SetClearPropertyPointCount(int count)
    {
      this.m_skillPointCountText.text = count.ToString();
    }

    public void SetClearRollbackSkillBindMoneyCost(int cost)
    {
      this.m_rollbackSkillBindMoneyCostText.text = cost.ToString();
    }

    /// <summary>
    /// Plays the "Show" or "Close" state on m_windowCtrl as a single effect, so the parallel mode
    /// has only one entry to run.
    /// </summary>
    public UIProcess CreatPanelAnimtionProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
    {
      UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(this.m_windowCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
      return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
      {
        effectInfo
      });
    }

    public override void Clear()
    {
      // Subscribers are removed before the base cleanup so no handler of the owning task stays
      // attached after the controller is cleared.
      this.EventOnCancelButtonClick = null;
      this.EventOnConfirmButtonClick = null;
      base.Clear();
    }

    private void OnCancelButtonClick(UIControllerBase ctrl)
    {
      // The delegate is copied to a local before the null check, so the check and the call use the
      // same value.
      Action eventOnCancelButtonClick = this.EventOnCancelButtonClick;
      if (eventOnCancelButtonClick != null)
      {
        eventOnCancelButtonClick();
      }
    }

    private void OnConfirmButtonClick(UIControllerBase ctrl)
    {
      Action eventOnConfirmButtonClick = this.EventOnConfirmButtonClick;
      if (eventOnConfirmButtonClick != null)
      {
        eventOnConfirmButtonClick();
      }
    }

    [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController m_windowCtrl;

    [AutoBind("./DetailPanel/IconNameText", AutoBindAttribute.InitState.NotInit, false)]
    public Text m_itemNameText;

    [AutoBind("./DetailPanel/SkillPointCountText", AutoBindAttribute.InitState.NotInit, false)]
    public Text m_skillPointCountText;

    /// <summary>
    /// Despite its name, this text receives the bind money cost passed to
    /// SetClearRollbackSkillBindMoneyCost.
    /// </summary>
    [AutoBind("./DetailPanel/ExpendituretTitleText", AutoBindAttribute.InitState.NotInit, false)]
    public Text m_rollbackSkillBindMoneyCostText;

    [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
    public Button m_cancelButton;

    [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
    public Button m_confirmButton;
  }
}
