/*
 * Drives a pop-up panel that shows a player's name, level and avatar beside a row of seven action
 * buttons, and turns button clicks and background clicks into public events for a caller to
 * handle. Widgets are bound by hierarchy path, and some paths are bound twice so that one object
 * serves as both a button and its state controller. OnBindFiledsCompleted wires the listeners,
 * builds the map from button type to state controller and measures the panel once. The caller must
 * pass a state dictionary through SetButtonState before RefreshButtonState or the two
 * Set…ButtonState methods run, because all three read that dictionary without a null check.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSimpleInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Whole-panel state controller, switched between "Show" and "Close" by
        /// CreateMainWindowProcess.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        /// <summary>
        /// Each button path below is bound twice, as a ButtonEx for clicks and as a
        /// CommonUIStateController for its Forbid/Normal look, so both members share one
        /// GameObject.
        /// </summary>
        [AutoBind("./Details/Buttons/WatchDetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_characterDetailButton;
        [AutoBind("./Details/Buttons/WatchDetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_characterDetailButtonStateCtrl;
        [AutoBind("./Details/Buttons/SendMsgButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sendChatMsgButton;
        [AutoBind("./Details/Buttons/SendMsgButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sendChatMsgButtonStateCtrl;
        [AutoBind("./Details/Buttons/FormTeamButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_teamInviteButton;
        [AutoBind("./Details/Buttons/FormTeamButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_teamInviteButtonStateCtrl;
        [AutoBind("./Details/Buttons/SendMailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sendMailButton;
        [AutoBind("./Details/Buttons/SendMailButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sendMailButtonStateCtrl;
        [AutoBind("./Details/Buttons/RelationButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_diplomacyUpdateButton;
        [AutoBind("./Details/Buttons/RelationButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_diplomacyUpdateButtonStateCtrl;
        [AutoBind("./Details/Buttons/ExpelGuildButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_expelGuildButton;
        [AutoBind("./Details/Buttons/ExpelGuildButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_expelGuildButtonStateCtrl;
        [AutoBind("./Details/Buttons/EditJob", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_editJobdButton;
        [AutoBind("./Details/Buttons/EditJob", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_editJobStateCtrl;
        [AutoBind("./Details/PlayerInfo/PlayerNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_playerNameText;
        [AutoBind("./Details/PlayerInfo/LvText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_playerLevelText;
        [AutoBind("./Details/PlayerInfo/PlayerIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_playerIconImage;
        [AutoBind("./Details/PlayerInfo/UnionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_unionNameText;
        /// <summary>
        /// The background is also bound as a PassAllEventUIController, whose pointer clicks are
        /// forwarded through EventOnPassBkgClick.
        /// </summary>
        [AutoBind("./BackgroundImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backgroundButton;
        /// <summary>
        /// Details is bound both as the GameObject moved by SetPanelPosition and as the state
        /// controller switched to "Left"/"Right" by SetDiplomacyPosition.
        /// </summary>
        [AutoBind("./Details", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_panelRoot;
        [AutoBind("./BackgroundImage", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController m_passEventCtrl;
        [AutoBind("./Details/DiplomacySetPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_diplomacySetPanelDummy;
        [AutoBind("./Details", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_detailStateCtrl;

        /// <summary>
        /// World-space width and height of Details, measured once at bind time.
        /// </summary>
        private Vector2 m_panelSize = Vector2.zero;
        /// <summary>
        /// Upper limit for the panel's local y in SetPanelPosition; there is no lower limit.
        /// </summary>
        private int maxY = 250;
        /// <summary>
        /// World-space rectangle of the background, measured once at bind time.
        /// </summary>
        private Rect m_viewSize = Rect.zero;

        /// <summary>
        /// Returns the size cached at bind time, so later layout changes to Details are not
        /// reflected here.
        /// </summary>
        public Vector2 PanelSize
        {
            get
            {
                return m_panelSize;
            }
        }

        public Rect ViewSize
        {
            get
            {
                return m_viewSize;
            }
        }

        public event Action EventOnCharacterDetailButtonClick;

        public event Action EventOnSendChatMsgButtonClick;

        public event Action EventOnTeamInviteButtonClick;

        public event Action EventOnSendMailButtonClick;

        public event Action EventOnExpelGuildButtonClick;

        public event Action EventOnEditJobButtonClick;

        public event Action EventOnDiplomacyUpdateButtonClick;

        /// <summary>
        /// Passes the pointer data and a callback straight through from the background controller,
        /// leaving the subscriber to decide whether to invoke the callback.
        /// </summary>
        public event Action<PointerEventData, Action<PointerEventData>> EventOnPassBkgClick;

        /// <summary>
        /// UI state names applied through SetToUIStateExtra when a button is locked or unlocked.
        /// </summary>
        private const string ButtonStateLock = "Forbid";
        private const string ButtonStateUnLock = "Normal";
        /// <summary>
        /// Fixed map from each button type to the state controller on that button, filled once at
        /// bind time and walked by RefreshButtonState.
        /// </summary>
        private Dictionary<CharacterSimpleInfoUITask.ButtonType, CommonUIStateController> m_buttonCtrlStates;
        /// <summary>
        /// Dictionary supplied by the caller through SetButtonState; it is kept by reference, so
        /// removals made here also change the caller's dictionary.
        /// </summary>
        private Dictionary<CharacterSimpleInfoUITask.ButtonType, CharacterSimpleInfoUITask.ButtonState> m_buttonStates;

        /// <summary>
        /// Runs once after the path-bound fields are assigned; it wires every click to its event,
        /// builds m_buttonCtrlStates and caches the panel and view sizes.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            this.SetButtonClickListener("m_characterDetailButton", new Action<UIControllerBase>(
                this.OnCharacterDetailButtonClick));
            this.SetButtonClickListener("m_sendChatMsgButton", new Action<UIControllerBase>(
                this.OnSendChatMsgButtonClick));
            this.SetButtonClickListener("m_teamInviteButton", new Action<UIControllerBase>(
                this.OnTeamInviteButtonClick));
            this.SetButtonClickListener("m_sendMailButton", new Action<UIControllerBase>(
                this.OnSendMailButtonClick));
            this.SetButtonClickListener("m_diplomacyUpdateButton", new Action<UIControllerBase>(
                this.OnDiplomacyUpdateButtonClick));
            this.SetButtonClickListener("m_expelGuildButton", new Action<UIControllerBase>(
                this.OnExpelGuildButtonClick));
            this.SetButtonClickListener("m_editJobdButton", new Action<UIControllerBase>(
                this.OnEditJobButtonCilck));
            this.m_passEventCtrl.EventOnPointClick += this.OnPassBkgClick;
            // A button type added later needs an entry here, otherwise RefreshButtonState never
            // shows, hides or styles it.
            this.m_buttonCtrlStates = new Dictionary<CharacterSimpleInfoUITask.ButtonType, CommonUIStateController>();
            this.m_buttonCtrlStates.Add(CharacterSimpleInfoUITask.ButtonType.ExperlGuild, m_expelGuildButtonStateCtrl);
            this.m_buttonCtrlStates.Add(CharacterSimpleInfoUITask.ButtonType.FormTeam, m_teamInviteButtonStateCtrl);
            this.m_buttonCtrlStates.Add(CharacterSimpleInfoUITask.ButtonType.SendMail, m_sendMailButtonStateCtrl);
            this.m_buttonCtrlStates.Add(CharacterSimpleInfoUITask.ButtonType.EditJob, m_editJobStateCtrl);
            this.m_buttonCtrlStates.Add(CharacterSimpleInfoUITask.ButtonType.SendMsg, m_sendChatMsgButtonStateCtrl);
            this.m_buttonCtrlStates.Add(CharacterSimpleInfoUITask.ButtonType.WatchDetail, m_characterDetailButtonStateCtrl);
            this.m_buttonCtrlStates.Add(CharacterSimpleInfoUITask.ButtonType.Relation, m_diplomacyUpdateButtonStateCtrl);
            // Both sizes come from world corners read at bind time, so they depend on the layout
            // as it stands at that moment.
            this.m_panelSize = GetPanelSize();
            this.m_viewSize = GetViewRect();
        }

        /// <summary>
        /// Fills the name, level and avatar from the protocol info and looks the avatar sprite up
        /// in resDict through the sprite cache.
        /// </summary>
        public void UpdateCharacterSimpleInfo(ProPlayerSimplestInfo playerSimpleInfo,
            CharacterSimpleInfoUITask.DiplomacyPostionType diplomacyPos,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_playerNameText.text = playerSimpleInfo.Name;
            int playerAvatarId = playerSimpleInfo.AvatarId;
            // An avatar id of 0 falls back to config id 1, so a player with AvatarId 0 shows the
            // portrait of NpcTalkerResInfo 1.
            if (playerAvatarId == 0)
            {
                playerAvatarId = 1;
            }

            ConfigDataNpcTalkerResInfo playerAvatar =  ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(playerAvatarId);
            // When no config entry or ResPath is found, the sprite is left unchanged and keeps
            // whatever image it showed before.
            if (playerAvatar != null
                && !string.IsNullOrEmpty(playerAvatar.ResPath))
            {
                string playerAvatarIconPath = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", playerAvatar.ResPath);
                m_playerIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, playerAvatarIconPath, true);
            }

            this.m_playerLevelText.text = playerSimpleInfo.Level.ToString();

            // The union name is always cleared and never filled from the info.
            this.m_unionNameText.text = string.Empty;
        }

        public void EnableBGImage(bool enable)
        {
           
        }

        /// <summary>
        /// Applies m_buttonStates to every mapped button by showing it, hiding it or setting its
        /// Forbid/Normal look.
        /// </summary>
        public void RefreshButtonState()
        {
            foreach (var item in m_buttonCtrlStates)
            {
                // A button type missing from m_buttonStates is hidden, which is how
                // SetMailButtonState and SetTeamButtonState take their buttons off the panel.
                if (m_buttonStates.ContainsKey(item.Key))
                {
                    UnityUtil.SetGameObjectActive(item.Value.gameObject, true);
                    // Any state other than Forbid, including values not listed in the switch,
                    // leaves the "Normal" look.
                    string buttonState = ButtonStateUnLock;
                    switch (m_buttonStates[item.Key])
                    {
                        case CharacterSimpleInfoUITask.ButtonState.Forbid:
                            buttonState = ButtonStateLock;
                            break;
                        case CharacterSimpleInfoUITask.ButtonState.Normal:
                            buttonState = ButtonStateUnLock;
                            break;
                        // A hidden button keeps buttonState at "Normal", but the activeSelf check
                        // below stops that state from being applied.
                        case CharacterSimpleInfoUITask.ButtonState.Hide:
                            UnityUtil.SetGameObjectActive(item.Value.gameObject, false);
                            break;
                        default:
                            break;
                    }

                    // The relation button is only shown or hidden here and never receives a Forbid
                    // or Normal look.
                    if (item.Key == CharacterSimpleInfoUITask.ButtonType.Relation)
                    {
                        continue;
                    }

                    if (item.Value.gameObject.activeSelf)
                    {
                        item.Value.SetToUIStateExtra(buttonState);
                    }
                }
                else
                {
                    UnityUtil.SetGameObjectActive(item.Value.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Stores the caller's dictionary itself rather than a copy; RefreshButtonState must be
        /// called afterwards for the buttons to change.
        /// </summary>
        public void SetButtonState(Dictionary<CharacterSimpleInfoUITask.ButtonType, CharacterSimpleInfoUITask.ButtonState> buttonStates)
        {
            this.m_buttonStates = buttonStates;
        }

        /// <summary>
        /// Places Details at a world position, then adjusts it in local space by shifting x by
        /// space, capping y at maxY and setting z to 0; for example, a local (100, 300) with space
        /// 20 becomes (120, 250, 0).
        /// </summary>
        public void SetPanelPosition(Vector3 pos, float space)
        {
            m_panelRoot.transform.position = pos;
            var localPos = m_panelRoot.transform.localPosition;
            m_panelRoot.transform.localPosition = new Vector3(localPos.x + space, localPos.y > maxY ? maxY : localPos.y, 0);
        }

        /// <summary>
        /// Left selects the "Left" state and every other position value selects "Right".
        /// </summary>
        public void SetDiplomacyPosition(CharacterSimpleInfoUITask.DiplomacyPostionType posType)
        {
            this.m_detailStateCtrl.SetToUIStateExtra(posType == CharacterSimpleInfoUITask.DiplomacyPostionType.Left ? "Left" : "Right");
        }

        /// <summary>
        /// Returns the dummy's world position so the caller can place a diplomacy panel at it.
        /// </summary>
        public Vector3 GetDiplomacySetPanelPosition()
        {
            return this.m_diplomacySetPanelDummy.position;
        }

        /// <summary>
        /// Each click handler raises its matching event only when something is subscribed and
        /// ignores the controller argument.
        /// </summary>
        private void OnCharacterDetailButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnCharacterDetailButtonClick != null)
            {
                this.EventOnCharacterDetailButtonClick();
            }
        }

        private void OnSendChatMsgButtonClick(UIControllerBase uCtrl)
        { 
            if (this.EventOnSendChatMsgButtonClick != null)
            {
                this.EventOnSendChatMsgButtonClick();
            }
        }

        private void OnTeamInviteButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnTeamInviteButtonClick != null)
            {
                this.EventOnTeamInviteButtonClick();
            }
        }

        private void OnSendMailButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnSendMailButtonClick != null)
            {
                this.EventOnSendMailButtonClick();
            }
        }

        private void OnDiplomacyUpdateButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnDiplomacyUpdateButtonClick != null)
            {
                this.EventOnDiplomacyUpdateButtonClick();
            }
        }

        private void OnExpelGuildButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnExpelGuildButtonClick != null)
            {
                this.EventOnExpelGuildButtonClick.Invoke();
            }
        }

        private void OnEditJobButtonCilck(UIControllerBase ctrl)
        {
            if (this.EventOnEditJobButtonClick != null)
            {
                this.EventOnEditJobButtonClick.Invoke();
            }
        }

        private bool IsButtonForbid(CharacterSimpleInfoUITask.ButtonType type)
        {
            if (this.m_buttonStates.ContainsKey(CharacterSimpleInfoUITask.ButtonType.WatchDetail)
                && this.m_buttonStates[CharacterSimpleInfoUITask.ButtonType.WatchDetail] == CharacterSimpleInfoUITask.ButtonState.Forbid)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Relays the background click unchanged; with no subscriber the click is dropped.
        /// </summary>
        private void OnPassBkgClick(PointerEventData eventData, Action<PointerEventData> eventAction)
        {
            if (this.EventOnPassBkgClick != null)
            {
                this.EventOnPassBkgClick(eventData, eventAction);
            }
        }

        /// <summary>
        /// Unity returns world corners in the order bottom-left, top-left, top-right, bottom-right,
        /// so the rect has its origin at the bottom-left; corners at (-5,-3), (-5,3) and (5,-3)
        /// give Rect(-5, -3, 10, 6).
        /// </summary>
        private Rect GetViewRect()
        {
            var corners = new Vector3[4];
            ((RectTransform)this.m_backgroundButton.gameObject.transform).GetWorldCorners(corners);
            var size = new Vector2(corners[3].x - corners[0].x, corners[1].y - corners[0].y);
            return new Rect(corners[0], size);
        }

        /// <summary>
        /// Uses the absolute distance between the bottom-left and top-right corners, so the size
        /// comes out positive whatever the corner signs are.
        /// </summary>
        private Vector2 GetPanelSize()
        {
            var corners = new Vector3[4];
            ((RectTransform) m_panelRoot.transform).GetWorldCorners(corners);
            return new Vector2(Mathf.Abs(corners[2].x - corners[0].x), Mathf.Abs(corners[2].y - corners[0].y));
        }

        /// <summary>
        /// Builds a state-effect process that plays "Show" or "Close" on the whole panel and runs
        /// in parallel mode unless another mode is given.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete,
            bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var info = new UIPlayingEffectInfo(
                this.m_panelStateCtrl,
                isShow ? "Show" : "Close",
                immediateComplete,
                allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, info);
        }

        /// <summary>
        /// When mail is not open, removes SendMail so the next RefreshButtonState hides it; an open
        /// function adds nothing back, so this must run after SetButtonState and before the
        /// refresh.
        /// </summary>
        public void SetMailButtonState(bool isFunOpen)
        {
            if (!isFunOpen && this.m_buttonStates.ContainsKey(CharacterSimpleInfoUITask.ButtonType.SendMail))
            {
                this.m_buttonStates.Remove(CharacterSimpleInfoUITask.ButtonType.SendMail);
            }
        }

        /// <summary>
        /// Same rule as SetMailButtonState, applied to the FormTeam entry.
        /// </summary>
        public void SetTeamButtonState(bool isFunOpen)
        {
            if (!isFunOpen && this.m_buttonStates.ContainsKey(CharacterSimpleInfoUITask.ButtonType.FormTeam))
            {
                this.m_buttonStates.Remove(CharacterSimpleInfoUITask.ButtonType.FormTeam);
            }
        }
    }
}
