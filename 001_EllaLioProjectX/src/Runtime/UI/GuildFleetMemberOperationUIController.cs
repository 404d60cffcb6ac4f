/*
 * Drives the popup of actions shown for a selected guild fleet member. It decides which action
 * buttons are visible, plays the open and close state effects, and places the frame above or below
 * an anchor point. OnBindFiledsCompleted starts the panel closed and caches the frame's local x
 * and the world rectangle of the background button. SetPanelPos depends on both cached values, and
 * they are read only once, at binding time.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
  public sealed class GuildFleetMemberOperationUIController : UIControllerBase
  {
    /// <summary>
    /// The frame's local x at bind time. SetPanelPos puts it back after each move, so only the
    /// vertical position follows the anchor.
    /// </summary>
    private float m_localPosX;
    /// <summary>
    /// World-space bounds of the background button, used as the area the panel has to fit in.
    /// </summary>
    private Rect m_viewRect;
    [AutoBind("./FrameImage/BGImage/DetailInfo/LeaveForButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx LeaveForButton;
    [AutoBind("./FrameImage", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform FrameImageRectTransform;
    [AutoBind("./OperationPanelBGButton", AutoBindAttribute.InitState.NotInit, false)]
    public PassAllEventUIController OperationPanelBGButtonPassAllEventUIController;
    [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController OperatePanelStateCtrl;
    [AutoBind("./FrameImage/BGImage/DetailInfo/PassOnButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx PassOnButton;
    [AutoBind("./FrameImage/BGImage/DetailInfo/SetJobButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx SetJobButton;
    [AutoBind("./FrameImage/BGImage/DetailInfo/OutButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx OutButton;
    [AutoBind("./FrameImage/BGImage/DetailInfo/KickOutButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx KickOutButton;
    [AutoBind("./FrameImage/BGImage/DetailInfo/MailButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx MailButton;
    [AutoBind("./FrameImage/BGImage/DetailInfo/TeamButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx TeamButton;
    [AutoBind("./FrameImage/BGImage/DetailInfo/SendMsgButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx SendMsgButton;
    [AutoBind("./FrameImage/BGImage/DetailInfo/PlayerDetailButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx PlayerDetailButton;

    public UIProcess GetGuildFleetMemberOperationPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
    {
      // Wraps the single open or close state effect in a parallel UIProcess, so the caller can run
      // or chain it with other UI processes.
      return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.OperatePanelStateCtrl, !isShow ? "PanelClose" : "PanelOpen", isImmediateComplete, allowToRefreshSameState) });
    }

    public void UpdateGuildFleetMemberOperationPanel(bool isFleetManager, GuildFleetMemberInfo selfInfo, GuildFleetMemberInfo selectMemberInfo)
    {
      // Without a fleet record for the viewer, leave, kick and pass-on are hidden and set-job
      // follows only the fleet manager flag. Every action aimed at another player stays visible.
      if (selfInfo == null)
      {
        UnityUtil.SetGameObjectActive(this.OutButton.gameObject, false);
        UnityUtil.SetGameObjectActive(this.KickOutButton.gameObject, false);
        UnityUtil.SetGameObjectActive(this.SetJobButton.gameObject, isFleetManager);
        UnityUtil.SetGameObjectActive(this.PassOnButton.gameObject, false);
        UnityUtil.SetGameObjectActive(this.PlayerDetailButton.gameObject, true);
        UnityUtil.SetGameObjectActive(this.SendMsgButton.gameObject, true);
        UnityUtil.SetGameObjectActive(this.MailButton.gameObject, true);
        UnityUtil.SetGameObjectActive(this.TeamButton.gameObject, true);
        UnityUtil.SetGameObjectActive(this.LeaveForButton.gameObject, true);
      }
      else
      {
        // isSelf is true when the viewer selected their own row. Only "leave" is offered then, and
        // every action on another player is hidden.
        bool isSelf = selectMemberInfo.m_memberGameUserId == selfInfo.m_memberGameUserId;
        bool isCommander = selfInfo.CheckFleetPosition(FleetPosition.FleetPosition_Commander);
        bool isFireController = selfInfo.CheckFleetPosition(FleetPosition.FleetPosition_FireController);
        bool isNavigator = selfInfo.CheckFleetPosition(FleetPosition.FleetPosition_Navigator);
        UnityUtil.SetGameObjectActive(this.OutButton.gameObject, isSelf);
        // Kicking needs the commander position and is never offered on the viewer's own row.
        UnityUtil.SetGameObjectActive(this.KickOutButton.gameObject, !isSelf && isCommander);
        // Set-job is not tied to isSelf. It shows for a commander, a fleet manager or anyone
        // holding at least one fleet position, on any row.
        UnityUtil.SetGameObjectActive(this.SetJobButton.gameObject, isCommander || isFleetManager || selfInfo.GetAllFleetPositions().Count > 0);
        // Pass-on is offered on another member's row when the viewer is fire controller or
        // navigator.
        UnityUtil.SetGameObjectActive(this.PassOnButton.gameObject, !isSelf && (isFireController || isNavigator));
        UnityUtil.SetGameObjectActive(this.PlayerDetailButton.gameObject, !isSelf);
        UnityUtil.SetGameObjectActive(this.SendMsgButton.gameObject, !isSelf);
        UnityUtil.SetGameObjectActive(this.MailButton.gameObject, !isSelf);
        UnityUtil.SetGameObjectActive(this.TeamButton.gameObject, !isSelf);
        UnityUtil.SetGameObjectActive(this.LeaveForButton.gameObject, !isSelf);
      }
    }

    /// <summary>
    /// With a top pivot at up, the panel hangs below the anchor, so its bottom edge would sit at
    /// up.y minus the panel height. If the point (0, that y) lies inside the cached view rect, the
    /// panel is placed there. Otherwise it switches to a bottom pivot at down and grows upward.
    /// </summary>
    public void SetPanelPos(Vector3 up, Vector3 down)
    {
      float y = this.GetPanelSize().y;
      if (this.m_viewRect.Contains(new Vector2(0.0f, up.y - y)))
      {
        this.FrameImageRectTransform.pivot = new Vector2(0.5f, 1f);
        this.FrameImageRectTransform.position = up;
        // Setting position moves x as well, so local x is put back to the cached value right
        // after.
        this.FrameImageRectTransform.localPosition = new Vector3(this.m_localPosX, this.FrameImageRectTransform.localPosition.y);
      }
      else
      {
        this.FrameImageRectTransform.pivot = new Vector2(0.5f, 0.0f);
        this.FrameImageRectTransform.position = down;
        this.FrameImageRectTransform.localPosition = new Vector3(this.m_localPosX, this.FrameImageRectTransform.localPosition.y);
      }
    }

    protected override void OnBindFiledsCompleted()
    {
      base.OnBindFiledsCompleted();
      // Puts the panel in the "PanelClose" state as soon as binding completes, so it stays hidden
      // until an open process runs.
      this.OperatePanelStateCtrl.SetToUIStateExtra("PanelClose", true, true, (UIIntent) null);
      this.m_localPosX = FrameImageRectTransform.localPosition.x;
      this.m_viewRect = this.GetViewRect();
    }

    private Rect GetViewRect()
    {
      Vector3[] fourCornersArray = new Vector3[4];
      (OperationPanelBGButtonPassAllEventUIController.transform as RectTransform).GetWorldCorners(fourCornersArray);
      // Unity returns the world corners as bottom-left, top-left, top-right, bottom-right. Width
      // is therefore corner 3 minus corner 0 in x, height is corner 1 minus corner 0 in y, and the
      // rect starts at the bottom-left corner.
      Vector2 size = new Vector2(fourCornersArray[3].x - fourCornersArray[0].x, fourCornersArray[1].y - fourCornersArray[0].y);
      return new Rect((Vector2) fourCornersArray[0], size);
    }

    private Vector2 GetPanelSize()
    {
      Vector3[] fourCornersArray = new Vector3[4];
      this.FrameImageRectTransform.GetWorldCorners(fourCornersArray);
      // Measured in world units from the bottom-left to the top-right corner, so it uses the same
      // space as the view rect and the anchor positions. Abs keeps both sizes positive even if the
      // frame is flipped.
      return new Vector2(Mathf.Abs(fourCornersArray[2].x - fourCornersArray[0].x), Mathf.Abs(fourCornersArray[2].y - fourCornersArray[0].y));
    }
  }
}
