/*
 * Runs the in-game mail screen as a UI task. It opens either a compose page (private, guild or
 * alliance) or a mail list, filters and sorts the player's stored mail by tab, and draws list,
 * detail and compose pages through one MailUIController. User actions and server notices set
 * m_mainMode and m_subMode and then call StartUpdatePipeLine. The pipeline rebuilds the list in
 * UpdateDataCache, gathers icon paths in CollectAllDynamicResForLoad and redraws in UpdateView.
 * Sends, read marks, deletes and attachment claims go out as network tasks whose callbacks refresh
 * the view or show an error tip. The open mode and recipient travel as intent parameters that
 * StartTask writes and PrepareForStartOrResume reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using System.Security.Policy;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailUITask : UITaskBase
    {
        /// <summary>
        /// Orders mail for the list: unread before read, then the larger send time first, then the
        /// lower instance id first. For example, an unread mail sent earlier still sorts above a
        /// read mail sent later, because the read flag is checked before time. One shared instance
        /// is created on the first use of Instance and reused by every sort in UpdateMailList.
        /// </summary>
        public class MailComparer : IComparer<LBStoredMail>
        {
            private static MailComparer m_instance;

            public static MailComparer Instance
            {
                get
                {
                    if (m_instance != null)
                        return m_instance;
                    m_instance = new MailComparer();
                    return m_instance;
                }
            }

            public int Compare(LBStoredMail x, LBStoredMail y)
            {
                // A null x sorts ahead of anything, and a null y sorts after a non-null x.
                if (x == null)
                    return -1;

                if (y == null)
                    return 1;

                MailInfo xInfo = x.GetReadonlyStoredMailInfo().m_mailInfo;
                MailInfo yInfo = y.GetReadonlyStoredMailInfo().m_mailInfo;
                
                // The read state decides first. A read x returns 1, so it is placed after an
                // unread y whatever their send times.
                if (xInfo.m_isReaded == true && yInfo.m_isReaded == false)
                    return 1;

                if (xInfo.m_isReaded == false && yInfo.m_isReaded == true)
                    return -1;
                
                // With both mails in the same read state, a smaller m_sendTime on x returns 1.
                // With x at 100 and y at 200, y is placed first, so the larger send time leads.
                if (xInfo.m_sendTime < yInfo.m_sendTime)
                    return 1;

                if (xInfo.m_sendTime > yInfo.m_sendTime)
                    return -1;

                // The last tie-break is the instance id, ascending: ids 7 and 9 with equal state
                // and time put 7 first.
                return x.GetMailInstanceId() < y.GetMailInstanceId() ? -1 : 1;
            }
        }

        /// <summary>
        /// Open mode passed to StartTask and stored in the intent as an int. SetMode turns each
        /// value into a page and tab pair, so the value itself is not kept after prepare.
        /// </summary>
        public enum Mode
        {
            SendPrivate = 0,
            SendGuild = 1,
            SendAlliance = 2,
            View = 3,
        }

        /// <summary>
        /// Tab used to filter the list and to choose the target of a group send. All adds no
        /// category predicate in UpdateMailList. Each of the other five maps to one filter method
        /// in UpdateMailList and one toggle in UpdateSelectedToggle.
        /// </summary>
        public enum ModeCategory
        {
            All = 0,
            Private = 1,
            System = 2,
            Guild = 3,
            Alliance = 4,
            Trade = 5,
        }

        /// <summary>
        /// Page that UpdateView draws: Send shows the compose page, View shows the filtered list,
        /// and Detail shows the single mail held in m_currentDetailMailInfo.
        /// </summary>
        enum ModeMain
        {
            Send = 0,
            View = 1,
            Detail = 2,
        }

        /// <summary>
        /// Page and tab state. Each handler writes these before StartUpdatePipeLine, so the next
        /// UpdateDataCache and UpdateView read the new values. The initial values here are replaced
        /// by SetMode during prepare.
        /// </summary>
        private ModeMain m_mainMode = ModeMain.Send;
        private ModeCategory m_subMode = ModeCategory.Private;

        /// <summary>
        /// Instance ids of mails ticked in the list UI. The set is passed to UpdateMailListUIInfo
        /// on every redraw, so ticks survive a refresh. It is emptied on start or resume in
        /// UpdateDataCache and when edit mode is entered.
        /// </summary>
        private readonly HashSet<ulong> m_selectedItemHashSet
            = new HashSet<ulong>();

        /// <summary>
        /// Intent keys for the private recipient. StartTask writes them only for SendPrivate, and
        /// PrepareForStartOrResume reads them back. After reading, the id and name values are set
        /// to null on the intent; the avatar and profession values are left as they were.
        /// </summary>
        public const string ParamKeySend2PlayerGameUserId
            = "Send2PlayerGameUserID";

        public const string ParamKeySend2PlayerGameUserName
            = "Send2PlayerGameUserName";

        public const string ParamKeySend2PlayerGameUserAvatarId = "Send2PlayerGameUserAvatarID";

        public const string ParamKeySend2PlayerGameUserProfesssion = "Send2PlayerGameUserProfesssion";
        
        /// <summary>
        /// Intent key for the Mode value, stored as an int and cast back in
        /// PrepareForStartOrResume.
        /// </summary>
        private const string OpenMode = "OpenMode";
        public const string TaskName = "MailUITask";
        /// <summary>
        /// The single controller built from m_uiCtrlDescArray, taken from index zero in
        /// InitAllUIControllers. UpdateView, UpdateSelectedToggle and UpdateUnreadMailCount use it
        /// without a null check, so they depend on that setup having run.
        /// </summary>
        private MailUIController m_mailUICtrl;
        /// <summary>
        /// Handle to the attachment tip panel most recently opened. A second click on the same item
        /// closes it instead of opening another panel.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        
        /// <summary>
        /// True while the compose page is showing. UpdateSelectedToggle clears it, and the
        /// UpdateView process callback sets it again only when m_mainMode is Send. As a result, a
        /// tab change asks for confirmation only when leaving the compose page.
        /// </summary>
        private bool m_needConfirmExitTypingMail;

        // 邮件详情
        private LBStoredMail m_currentDetailMailInfo;
        // 邮件详情是否展示翻译后的结果
        private bool m_currDetailMailShowTranslate;
        /// <summary>
        /// Filtered and sorted list for the current tab, rebuilt only in View or Detail mode.
        /// Delete-all, get-all and the gathering of list avatar icons all walk this list.
        /// </summary>
        private List<LBStoredMail> m_currMailList;
        /// <summary>
        /// Mail objects chosen for deletion in edit mode, kept in step with m_selectedItemHashSet
        /// by OnMailSelectedChange. It is emptied after a successful remove or an edit cancel.
        /// </summary>
        private readonly List<LBStoredMail> m_currentEditorSelectedMailList
            = new List<LBStoredMail>();

        // 用于删除邮件
        private readonly List<int> m_removeMailIndexList = new List<int>();
        // 用于领取邮件附件
        private readonly List<int> m_getMailIndexList = new List<int>();

        /// <summary>
        /// Recipient shown on the private compose page. These fields are set from the intent during
        /// prepare or copied from the sender fields in the reply handler. A nonzero avatar id makes
        /// CollectAllDynamicResForLoad queue that avatar's icon.
        /// </summary>
        private int m_sendToGameUserAvaterId;
        private ProfessionType m_sendToGameUserProfession;

        private string m_sendToGameUserId;
        private string m_sendToGameUserName;

        /// <summary>
        /// One scene layer description. The controller entry below names the same layer, so the
        /// mail controller is created on it. m_isAlwaysVisible is false.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[1]
        {
            new LayerDesc
            {
                m_layerName = "3DSceneLayer",
                m_layerAssetPath = "Assets/GameProject/Resources@Prefabs/UI/Layer/3DSceneLayer.prefab",
                m_isAlwaysVisible = false,
            }
        };

        /// <summary>
        /// One controller entry, preloaded and created from a prefab. Because it is the only entry,
        /// InitAllUIControllers reads index zero of m_uiCtrlArray.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray
            = new UIControllerDesc[1]
            {
                new UIControllerDesc
                {
                    m_layerName = "3DSceneLayer",
                    m_ctrlFullName = typeof(MailUIController).FullName,
                    m_isPreLoad = true,
                    m_createCtrlInstanceWithPrefab = true,
                }
            };

        /// <summary>
        /// The name argument is not forwarded. The base always receives the class name, which is
        /// the same string as TaskName.
        /// </summary>
        public MailUITask(string name)
            : base(typeof(MailUITask).Name)
        {

        }

        /// <summary>
        /// Builds a returnable intent back to prevIntent, stores the mode and, for SendPrivate
        /// only, the recipient's avatar, profession, id and full name. A SendPrivate call with a
        /// null playerInfo logs an error and returns before starting, so onPipelineEnd is never
        /// called. The task starts through UIManager, and onPipelineEnd, when given, receives the
        /// pipeline result.
        /// </summary>
        public static void StartTask(UIIntent prevIntent,
            MailUITask.Mode mode,ProPlayerSimplestInfo playerInfo = null,
            Action<bool> onPipelineEnd = null)
        {
            var intent = new UIIntentReturnable(prevIntent, TaskName);
            intent.SetParam(OpenMode, (int)mode);
            if (mode == Mode.SendPrivate)
            {
                if (playerInfo != null)
                {
                    int avartarId = playerInfo.AvatarId;
                    intent.SetParam(ParamKeySend2PlayerGameUserAvatarId, avartarId);
                    intent.SetParam(ParamKeySend2PlayerGameUserProfesssion, playerInfo.Profession);
                    string guserId = playerInfo.PlayerGameUserId;
                    intent.SetParam(ParamKeySend2PlayerGameUserId, guserId);
                    // Stores the name combined with the guild code name by CharacterUIHelper.
                    // UpdateView passes this stored string straight to the compose page.
                    intent.SetParam(ParamKeySend2PlayerGameUserName, CharacterUIHelper.GetPlayerFullName(playerInfo.Name, playerInfo.GuildCodeName));
                }
                else
                {
                    Debug.LogError("收件人不能为空");
                    return;
                }
            }
            UIManager.Instance.StartUITaskWithPrepare(intent, null, true, (res)=>
            {
                if (onPipelineEnd != null)
                    onPipelineEnd(res);
            });
        }

        /// <summary>
        /// Reapplies the open mode from the intent on every call, so the page shown after prepare
        /// is the one the intent names, not the one last shown. Recipient values are copied into
        /// fields, and then the id and name entries are set to null, so a later prepare on the same
        /// intent reads null for them. An intent that is not a UIIntentCustom reports failure
        /// through onPrepareEnd(false).
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            var intentCustom = intent as UIIntentCustom;
            if (intentCustom != null)
            {
                // The stored int is cast back to Mode. A value outside the enum matches no case in
                // SetMode, which then keeps the current page and tab.
                SetMode((Mode) intentCustom.GetStructParam<int>(OpenMode));
                m_sendToGameUserId = intentCustom.GetClassParam<string>(ParamKeySend2PlayerGameUserId);
                m_sendToGameUserName = intentCustom.GetClassParam<string>(ParamKeySend2PlayerGameUserName);
                m_sendToGameUserAvaterId = intentCustom.GetStructParam<int>(ParamKeySend2PlayerGameUserAvatarId);
                m_sendToGameUserProfession = (ProfessionType)intentCustom.GetStructParam<int>(ParamKeySend2PlayerGameUserProfesssion);
                intentCustom.SetParam(ParamKeySend2PlayerGameUserId, null);
                intentCustom.SetParam(ParamKeySend2PlayerGameUserName, null);
                onPrepareEnd(true);
                return;
            }
            onPrepareEnd(false);
        }
        /// <summary>
        /// Turns on the 3D layer blur and subscribes to new-mail and translation events before the
        /// base start runs. OnStop undoes all three. OnPause undoes only blur and translation, so
        /// new-mail notices still arrive while paused, and OnMailNewArrivalNtf filters them by
        /// State.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            RegisterNetWorkEvent();
            RegisterTranslateEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Pushes MainLayer back only when it is not already InStack. Blur and the translation
        /// subscription are restored. The new-mail subscription is not added again, because OnPause
        /// left it in place.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);
            RegisterTranslateEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            CloseItemSimpleInfoPanel();
            UnRegisterNetWorkEvent();
            UnRegisterTranslateEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            CloseItemSimpleInfoPanel();
            UnRegisterTranslateEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// On start or resume the tick set is emptied, so old selections do not reappear. The list
        /// is rebuilt only when a list or detail page will be drawn; on a compose page
        /// m_currMailList keeps whatever it last held.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_selectedItemHashSet.Clear();
            }
            
            if (m_mainMode == ModeMain.View
                || m_mainMode == ModeMain.Detail)
            {
                UpdateMailList();
            }
        }
                

        /// <summary>
        /// Builds the predicate list handed to LBMail.GetFilteredMailList. It holds one category
        /// predicate for the current tab, none for All, and the display predicate in every case,
        /// which checks IsDisplay against the current server time. The result is then sorted with
        /// MailComparer, so unread and newest mail lead the list.
        /// </summary>
        private void UpdateMailList()
        {
            var filterList = new List<Func<LBStoredMail, bool>>();
            
            switch (m_subMode)
            {
                case ModeCategory.Private:
                    filterList.Add(GetPlayer2PlayerMailFilter);
                    break;
                case ModeCategory.System:
                    filterList.Add(GetSystemMailFilter);
                    break;
                case ModeCategory.Guild:
                    filterList.Add(GetGuildMailFilter);
                    break;
                case ModeCategory.Alliance:
                    filterList.Add(GetAllianceMailFilter);
                    break;
                case ModeCategory.Trade:
                    filterList.Add(GetAuctionMailFilter);
                    break;
            }
            
            filterList.Add(GetDisplayMailFilter);
            

            m_currMailList = LBMail.GetFilteredMailList(filterList);

            m_currMailList.Sort(MailComparer.Instance);
        }

        /// <summary>
        /// Dynamic resources are needed on start or resume, on the private send page for the
        /// recipient avatar, in detail mode for the sender avatar and attachment icons, and in list
        /// mode for the sender avatars. The guild and alliance send pages need none.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                return true;
            
            if (m_mainMode == ModeMain.Send && m_subMode == ModeCategory.Private)
                return true;

            if (m_mainMode == ModeMain.Detail && m_currentDetailMailInfo != null)
                return true;

            if (m_mainMode == ModeMain.View)
                return true;

            return false;
        }


        /// <summary>
        /// Gathers sprite paths for the base loader. On start or resume it first adds shared item,
        /// profession and error icons. Then only one page branch runs: the recipient avatar on the
        /// private compose page, the sender avatar plus attachment icons on a detail page, or every
        /// sender avatar in the current list. An avatar id of zero adds nothing.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                NpcUIHelper.CollectProfessionTypeIconResPath(resList);
                resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error");
            }
            // 如果是发送模式
            if (m_mainMode == ModeMain.Send && m_subMode == ModeCategory.Private)
            {
                // 已选的收件人 头像Icon
                if (m_sendToGameUserAvaterId != 0)
                {
                    // Each avatar follows the same three steps: look up the NPC talker config by
                    // avatar id, build a square icon path under the character image folder, and
                    // add it to the list.
                    var npcTalkerRes = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(m_sendToGameUserAvaterId);
                    var path = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerRes.ResPath);
                    resList.Add(path);
                }
            }
            else if (m_mainMode == ModeMain.Detail && m_currentDetailMailInfo != null)
            {
                // 发件人 头像Icon
                var avatarId = m_currentDetailMailInfo.GetReadonlyStoredMailInfo().m_mailInfo.m_senderAvartarId;
                if (avatarId != 0)
                {
                    var npcTalkerRes = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(avatarId);
                    var path = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerRes.ResPath);
                    resList.Add(path);
                }

                // 邮件附件 Icon
                if (m_currentDetailMailInfo != null && m_currentDetailMailInfo.GetAttachments() != null)
                {
                    foreach (var attachment in m_currentDetailMailInfo.GetAttachments())
                    {
                        // The icon path depends only on the attachment's type and config id. Two
                        // attachments of the same item therefore produce one entry after the
                        // Contains check.
                        var itemFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(attachment.m_type, attachment.m_configId);
                        // 去重处理
                        if (!resList.Contains(itemFullPath))
                        {
                            resList.Add(itemFullPath);
                        }
                    }
                }
            }
            else if (m_mainMode == ModeMain.View)
            {
                // 个人邮件列表的 发件人头像Icon
                foreach (var mailItem in m_currMailList)
                {
                    // Reads the mail info through the client type, as the filter methods do, to
                    // get the sender's avatar id.
                    var mailInfo = (mailItem as LBStoredMailClient).GetMailInfo();
                    var avatarId = mailInfo.m_senderAvartarId;
                    if (avatarId != 0)
                    {
                        var npcTalkerRes = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(avatarId);
                        var path = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                            "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerRes.ResPath);
                        resList.Add(path);
                    }
                }
            }

            return resList;
        }

        /// <summary>
        /// After the base builds its controllers, takes the one MailUIController and wires its
        /// compose, tab, list-item, selection and detail events to handlers in this task. Named
        /// buttons are bound on the main controller and on its nested detail controller.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
                m_mailUICtrl = m_uiCtrlArray[0] as MailUIController;

            if (m_mailUICtrl != null)
            {
                m_mailUICtrl.m_mailSendUIController.EventOnMailSendButtonClick
                    += OnMailSendButtonClick;
                
                m_mailUICtrl.m_mailSendUIController.EventOnGroupMailSendButtonClick
                    += OnGroupMailSendButtonClick;

                m_mailUICtrl.m_mailSendUIController.EventOnMailSendCancelButtonClick +=
                    OnMailSendCancelButtonClick;

                m_mailUICtrl.EventOnMailTableTypeChange += OnMailTableTypeChange;

                m_mailUICtrl.EventOnMailItemClick += OnMailItemClick;

                m_mailUICtrl.EventOnMailSelectedChange += OnMailSelectedChange;
                
                m_mailUICtrl.SetButtonClickListener("CloseButton", OnMailUICloseButtonClick);

                m_mailUICtrl.SetButtonClickListener("GetAllButton", OnGetAllMailButtonClick);

                m_mailUICtrl.SetButtonClickListener("DeleteAllButton", OnDeleteAllMailButtonClick);

                m_mailUICtrl.SetButtonClickListener("BackGroundButton", OnBackGroundButtonClick);

                // Detail buttons are bound on the nested detail controller. Their handlers cast
                // the obj they receive to MailItemDetailUICtrl to reach the mail being shown.
                m_mailUICtrl.m_mailItemDetailUICtrl.SetButtonClickListener(
                    "DeleteButton", OnMailDetailUIButtonClick_Delete);

                m_mailUICtrl.m_mailItemDetailUICtrl.SetButtonClickListener(
                    "GetAttachementButton", OnMailDetailUIButtonClick_GetAttachement);

                m_mailUICtrl.m_mailItemDetailUICtrl.SetButtonClickListener(
                    "RePlyMailButton", OnMailDetailUIButtonClick_RePlyMail);

                m_mailUICtrl.m_mailItemDetailUICtrl.SetButtonClickListener(
                    "ConfirmButton", OnMailDetailUIButtonClick_Confirm);
                
                m_mailUICtrl.m_mailItemDetailUICtrl.SetButtonClickListener(
                    "TranslateButton", OnTranslateButtonClick);

                m_mailUICtrl.m_mailItemDetailUICtrl.EventOnAttchementItemClick += OnMailAttchementItemClick;

                m_mailUICtrl.m_mailItemDetailUICtrl.EventOnAttchementItem3DTouch += OnMailAttchementItem3DTouch;

                m_mailUICtrl.m_mailItemDetailUICtrl.EventOnMailDetailScrollViewClick += OnMailDetailScrollViewClick;
            }
        }

        /// <summary>
        /// Redraws in a fixed order: unread badges, a cleared controller, the tab toggle, and then
        /// the page for m_mainMode. UpdateSelectedToggle clears m_needConfirmExitTypingMail, and
        /// the flag is set again only after the UI process ends. A tab change while the process is
        /// still playing therefore needs no confirmation.
        /// </summary>
        protected override void UpdateView()
        {
            UpdateUnreadMailCount();
            
            m_mailUICtrl.ClearUIMode();
            UpdateSelectedToggle();
            if (m_mainMode == ModeMain.Send)
            {
                if (m_subMode == ModeCategory.Private)
                {
                    m_mailUICtrl.UpdateSendUIInfo(
                        m_sendToGameUserAvaterId,
                        m_sendToGameUserProfession,
                        m_sendToGameUserName,
                        m_sendToGameUserId,
                        CharacterUIHelper.GetCurrentPlayerFullName(),
                        m_dynamicResCacheDict);
                }
                else
                {
                    m_mailUICtrl.UpdateSendUIInfo(CharacterUIHelper.GetCurrentPlayerFullName());
                }
            }
            else if (m_mainMode == ModeMain.View)
            {
                m_mailUICtrl.UpdateMailListUIInfo(m_subMode, m_currMailList, false,m_dynamicResCacheDict,m_selectedItemHashSet);
            }
            else if (m_mainMode==ModeMain.Detail)
            {
                // Detail mode is entered only from OnMailItemClick, which sets
                // m_currentDetailMailInfo first. When that mail reports IsDeleted, the page falls
                // back to the list drawn from m_currMailList of this same update.
                if (m_currentDetailMailInfo.IsDeleted())
                {
                    m_mainMode = ModeMain.View;
                    m_mailUICtrl.UpdateMailListUIInfo(m_subMode, m_currMailList, false,m_dynamicResCacheDict,m_selectedItemHashSet);
                }
                else
                {
                    m_mailUICtrl.UpdateMailInfoDetail(m_currentDetailMailInfo, m_dynamicResCacheDict,m_currDetailMailShowTranslate);
                }
            }   
            // Plays the controller's show process. Its callback runs when the process ends and
            // turns the compose-page confirmation back on only for the Send page.
            PlayUIProcess(m_mailUICtrl.GetUIProcess(true), true, (proc, res) =>
            {
                m_needConfirmExitTypingMail = m_mainMode == ModeMain.Send;
            });
        }


        /// <summary>
        /// Ignored unless the task is Running. On the list page a full pipeline refresh pulls the
        /// new mail into the list. On compose or detail pages only the tab badges change, so the
        /// open page is not redrawn.
        /// </summary>
        private void OnMailNewArrivalNtf(MailNewArrivalNtf ntf)
        {
            if (State == TaskState.Running)
            {
                if (m_mainMode == ModeMain.View)
                {
                    StartUpdatePipeLine(null, false, false, true, null);
                }
                else
                {
                    UpdateUnreadMailCount();
                }
            }

        }

        private void RegisterTranslateEvent()
        {
            TranslateManager.Instance.EventOnStringTranslateComplete += OnStringTranslateComplete;
        }

        private void UnRegisterTranslateEvent()
        {
            TranslateManager.Instance.EventOnStringTranslateComplete -= OnStringTranslateComplete;
        }

        /// <summary>
        /// Raised by TranslateManager when a translation finishes. It is skipped while a pipeline
        /// is already running; otherwise it redraws so UpdateMailInfoDetail can show translated
        /// text. Each translate click requests two strings, so this can run twice.
        /// </summary>
        private void OnStringTranslateComplete()
        {
            if (m_currPipeLineCtx.m_isRuning)
            {
                return;
            }
            StartUpdatePipeLine(null, true, false, true, null);
        }

        /// <summary>
        /// Checks input, a non-empty title and content, and the chat ban before sending. On success
        /// it moves to the All list, refreshes and shows a success tip. On any other result code it
        /// shows the error tip, logs, and leaves the page and tab unchanged.
        /// </summary>
        private void OnMailSendButtonClick(string targetGameUserId, string mailTitle, string mailContent)
        {
            Debug.Log("MailUITask::OnMailSendButtonClick");

            if (!IsUIInputEnable)
                return;

            if (string.IsNullOrEmpty(mailTitle) || string.IsNullOrEmpty(mailContent))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_Mail_TitleOrContentCantNull));
                return;
            }
            if (CheckIsPlayerInBanned())
            {
                return;
            }
            MailSendReqNetTask.StartTask(targetGameUserId, mailTitle, mailContent, (res) =>
            {
                if (res == (int) ProErrorCodes.ErrorSystemSuccess)
                {
                    m_mainMode = ModeMain.View;
                    m_subMode = ModeCategory.All;
                    StartUpdatePipeLine(null, false, false, true, null);
                    
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_Mail_SendSuccess));
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(res);
                    Debug.LogError("MailUITask:MailSendReqNetTask Fail: result " + res);
                }
            });
        }
        
        /// <summary>
        /// Sends to the guild or the alliance depending on the current tab. With any other tab
        /// nothing is sent after validation. A successful send lands on that same tab's list.
        /// </summary>
        private void OnGroupMailSendButtonClick(string title, string content)
        {
            if (!IsUIInputEnable)
                return;

            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(content))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_Mail_TitleOrContentCantNull));
                return;
            }
            if (CheckIsPlayerInBanned())
            {
                return;
            }
            if (m_subMode == ModeCategory.Guild)
            {
                GuildMailSendReqNetTask.StartTask(title, content, (res) =>
                {
                    if (res == (int) ProErrorCodes.ErrorSystemSuccess)
                    {
                        m_mainMode = ModeMain.View;
                        m_subMode = ModeCategory.Guild;
                        StartUpdatePipeLine(null, false, false, true, null);

                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_Mail_SendSuccess));
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(res);
                    }
                });
            }
            else if (m_subMode == ModeCategory.Alliance)
            {
                AllianceMailSendReqNetTask.StartTask(title, content, (res) =>
                {
                    if (res == (int) ProErrorCodes.ErrorSystemSuccess)
                    {
                        m_mainMode = ModeMain.View;
                        m_subMode = ModeCategory.Alliance;
                        StartUpdatePipeLine(null, false, false, true, null);
                        
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_Mail_SendSuccess));
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(res);
                    }
                });
            }
        }

        /// <summary>
        /// Asks for confirmation before leaving the compose page. Only the confirm action moves to
        /// the list and keeps the current tab; the other action passes null and leaves the page as
        /// it is.
        /// </summary>
        private void OnMailSendCancelButtonClick()
        {
            var tip = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_Mail_IsEditoringMail_IsOrNotLeave);

            MsgBoxUITask.ShowMsgBox(tip, () =>
            {
                m_mainMode = ModeMain.View;
                StartUpdatePipeLine(null, false, false, true, null);
            },null);
        }

        /// <summary>
        /// From the compose page, confirming switches to the chosen tab's list. Declining redraws
        /// the toggle back to the current tab and sets the flag again, because UpdateSelectedToggle
        /// clears it. Outside the compose page, a click on the tab already shown does nothing
        /// unless a detail page is open, in which case it returns to that list.
        /// </summary>
        private void OnMailTableTypeChange(ModeCategory currentSubMode)
        {
            if (m_needConfirmExitTypingMail)
            {
                var tip = StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_Mail_IsEditoringMail_IsOrNotLeave);

                MsgBoxUITask.ShowMsgBox(tip, () =>
                {
                    m_mainMode = ModeMain.View;
                    m_subMode = currentSubMode;
                    StartUpdatePipeLine(null, false, false, true, null);
                }, () =>
                {
                    UpdateSelectedToggle();
                    m_needConfirmExitTypingMail = true;
                });
            }
            else if (m_subMode != currentSubMode || m_mainMode == ModeMain.Detail)
            {
                m_mainMode = ModeMain.View;
                m_subMode = currentSubMode;
                StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        /// <summary>
        /// Acts only from the list page. The read request is sent without waiting: the detail page
        /// opens at once, and the badge count refreshes when the server confirms. The translate
        /// flag is reset so a newly opened mail starts untranslated.
        /// </summary>
        private void OnMailItemClick(LBStoredMail lbMail)
        {
            Debug.Log("MailUITask::OnMailItemClick");

            if (!IsUIInputEnable)
                return;

            if (m_mainMode == ModeMain.View)
            {
                // set readed
                var mailInfo = lbMail as LBStoredMailClient;
                if (mailInfo != null)
                {
                    if (mailInfo.IsReaded() == false)
                    {
                        MailSetReadedReqNetTask.StartTask(lbMail.GetReadonlyStoredMailInfo().m_index, (res) =>
                        {
                            // 标记成功 更新界面
                            if (res)
                            {
                                // 查看时动态刷新未读邮件数量
                                UpdateUnreadMailCount();
                            }
                        });
                    }

                    m_currentDetailMailInfo = lbMail;
                    m_currDetailMailShowTranslate = false;
                    m_mainMode = ModeMain.Detail;
                    StartUpdatePipeLine(null, false, false, true, null);
                }
            }
        }

        /// <summary>
        /// Pauses before returning, so OnPause drops the panel handle, blur and translation events.
        /// StartTask always builds a UIIntentReturnable, so for intents made there the cast yields
        /// the task to go back to.
        /// </summary>
        private void OnMailUICloseButtonClick(UIControllerBase obj)
        {
            Debug.Log("MailUITask::OnMailUICloseButtonClick");
            if (!IsUIInputEnable)
                return;
            Pause();
            var returnableIntent = m_currIntent as UIIntentReturnable;
            if (returnableIntent != null)
            {
                UIManager.Instance.ReturnUITask(returnableIntent.PrevTaskIntent);
            }
        }

        /// <summary>
        /// Collects stored indexes of read mails in the current tab, skipping mails that can only
        /// be deleted by time; unread mails are kept. For example, a list of three with one unread
        /// and one time-only mail sends a single index.
        /// </summary>
        private void OnDeleteAllMailButtonClick(UIControllerBase ctrl)
        {
            m_removeMailIndexList.Clear();
            foreach (var mailInfo in m_currMailList)
            {
                if (((LBStoredMailClient) mailInfo).IsReaded() && mailInfo.GetDeleteType() != MailDeleteType.MailDeleteType_OnlyByTime)
                {
                    m_removeMailIndexList.Add(mailInfo.GetStoredIndex());
                }
            }
            TryRemoveMailListAndUpdateView();
        }

        /// <summary>
        /// Collects every mail in the current tab whose attachments are still inside. Mails already
        /// claimed are skipped. An empty result only logs in TryGetMailListAndUpdateView.
        /// </summary>
        private void OnGetAllMailButtonClick(UIControllerBase ctrl)
        {
            // 领取所有未领取的附件
            m_getMailIndexList.Clear();
            foreach (var mailInfo in m_currMailList)
            {
                if (IsMailHasAttachment(mailInfo))
                {
                    m_getMailIndexList.Add(mailInfo.GetStoredIndex());
                }
            }
            TryGetMailListAndUpdateView();
        }
        
        private void OnBackGroundButtonClick(UIControllerBase obj)
        {
        }

        /// <summary>
        /// Edit-mode delete. An empty selection shows a tip and stops. Otherwise, after
        /// confirmation, the selected mails' m_index values replace the remove list and one request
        /// is sent.
        /// </summary>
        private void OnMailUIEditDeleteButtonClick(UIControllerBase obj)
        {
            var tip = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_Mail_PleaseChooseItems);
            
            if (m_currentEditorSelectedMailList.Count == 0)
            {
                TipWindowUITask.ShowTipWindow(tip);
                return;
            }
            
            tip = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_Mail_WhetherToDeleteMail);

            MsgBoxUITask.ShowMsgBox(tip, true, () =>
            {
                m_removeMailIndexList.Clear();
                foreach (var mailInfo in m_currentEditorSelectedMailList)
                {
                    m_removeMailIndexList.Add(mailInfo.GetReadonlyStoredMailInfo().m_index);
                }

                TryRemoveMailListAndUpdateView();
            });
        }

        /// <summary>
        /// Drops the data selection and refreshes. m_selectedItemHashSet is left as it is here.
        /// </summary>
        private void OnMailUIEditCancelButtonClick(UIControllerBase obj)
        {
            Debug.Log("MailUITask::OnMailUIEditCancelButtonClick");
            if (!IsUIInputEnable)
                return;
            m_currentEditorSelectedMailList.Clear();
            
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Clears the UI tick set before the input check, so ticks are dropped even when input is
        /// disabled.
        /// </summary>
        private void OnMailUIEditButtonClick(UIControllerBase obj)
        {
            m_selectedItemHashSet.Clear();
            Debug.Log("MailUITask::OnMailUIEditButtonClick");
            if (!IsUIInputEnable)
                return;

            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Keeps two records of each tick: the instance id in m_selectedItemHashSet, used to redraw
        /// ticks, and the mail object in m_currentEditorSelectedMailList, used to build the delete
        /// request. A mail with attachments still inside, or one deletable only by time, is refused
        /// with a tip and its item is unticked, so neither record changes.
        /// </summary>
        private void OnMailSelectedChange(UIControllerBase ctrl, LBStoredMail mailInfo, bool currentValue)
        {
            // 不起更新管道 手动明确改变状态 以避免多选或取消选中时的闪烁问题
            if (currentValue)
            {
                if (mailInfo.HasAttachement() && mailInfo.HasAttachementStillInMail())
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_Mail_AttachementStillInMailCannotRemoveTip));
                    (ctrl as MailItemUIController).SetMailItemSelectState(false);
                    return;
                }
                
                if (mailInfo.GetDeleteType() == MailDeleteType.MailDeleteType_OnlyByTime)
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_Mail_UnableToDeleteMessageManually));
                    (ctrl as MailItemUIController).SetMailItemSelectState(false);
                    return;
                }
                
                // UI 选中时的处理
                m_selectedItemHashSet.Add((ctrl as MailItemUIController).m_lbStoredMailClientCache.GetMailInstanceId());
                
                // 数据层面的处理
                if (m_currentEditorSelectedMailList.Contains(mailInfo) == false)
                {
                    m_currentEditorSelectedMailList.Add(mailInfo);
                }
                else
                {
                    Debug.LogWarning("MailUITask::OnMailSelectedChange mail is Contains");
                }
            }
            else
            {
                // UI 取消选中时的处理
                m_selectedItemHashSet.Remove((ctrl as MailItemUIController).m_lbStoredMailClientCache.GetMailInstanceId());
                
                // 数据层面的处理
                if (m_currentEditorSelectedMailList.Contains(mailInfo))
                {
                    m_currentEditorSelectedMailList.Remove(mailInfo);
                }
            }
        }
        /// <summary>
        /// Opens or toggles the tip panel for the attachment at index. It first checks that a
        /// detail mail exists and has more than index attachments.
        /// </summary>
        private void OnMailAttchementItemClick(int index)
        {
            if (!IsUIInputEnable)
                return;
            if (m_currentDetailMailInfo == null)
                return;
            var attchements = m_currentDetailMailInfo.GetAttachments();

            if (attchements == null)
                return;
            
            if (index >= attchements.Count)
                return;
            
            ShowItemSimpleInfoPanel(attchements[index], index);
        }

        /// <summary>
        /// Opens the full item detail task for the attachment, with m_currIntent as the intent to
        /// return to. The same checks as a plain click apply first.
        /// </summary>
        private void OnMailAttchementItem3DTouch(int index)
        {
            if (!IsUIInputEnable)
                return;
            if (m_currentDetailMailInfo == null)
                return;
            var attchements = m_currentDetailMailInfo.GetAttachments();

            if (attchements == null)
                return;
            
            if (index >= attchements.Count)
                return;
            
            // close old panel
            Pause();

            var item = new FakeLBStoreItem(attchements[index]);
            ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(item, m_currIntent,null,false);
        }

        private void OnMailDetailScrollViewClick()
        {
            
        }

        /// <summary>
        /// Called when the tip panel moves on to another UI task. Pausing here releases blur and
        /// translation events, as in OnPause.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
        }
        
        /// <summary>
        /// Toggles between original and translated text. Turning it on only sends requests for
        /// content and title, and the redraw comes later from OnStringTranslateComplete. Turning it
        /// off redraws at once with the flag false.
        /// </summary>
        private void OnTranslateButtonClick(UIControllerBase ctrl)
        {
            if (m_currentDetailMailInfo == null)
                return;
            
            m_currDetailMailShowTranslate = !m_currDetailMailShowTranslate;
            if (m_currDetailMailShowTranslate)
            {
                // 发送请求 请求翻译邮件
                TranslateManager.Instance.TranslateString(m_currentDetailMailInfo.GetReadonlyStoredMailInfo().m_mailInfo.m_content);
                TranslateManager.Instance.TranslateString(m_currentDetailMailInfo.GetReadonlyStoredMailInfo().m_mailInfo.m_title);
            }
            else
            {
                StartUpdatePipeLine(null, true, false, true, null);
            }
        }

        /// <summary>
        /// Copies the shown mail's sender into the recipient fields and opens the private compose
        /// page. If obj is not a detail controller, the previous recipient is kept. The pipeline
        /// then queues the new recipient's avatar icon.
        /// </summary>
        private void OnMailDetailUIButtonClick_RePlyMail(UIControllerBase obj)
        {
            Debug.Log("MailUITask::OnMailDetailUIButtonClick_RePlyMail");
            
            if (!IsUIInputEnable)
                return;
            
            var ctrl = obj as MailItemDetailUICtrl;

            if (ctrl != null)
            {
                var mailInfo = ctrl.m_mailInfoClient.GetReadonlyStoredMailInfo().m_mailInfo;
                m_sendToGameUserId = mailInfo.m_senderGameUserId;
                m_sendToGameUserAvaterId = mailInfo.m_senderAvartarId;
                m_sendToGameUserName = mailInfo.m_senderPlayerName;
                m_sendToGameUserProfession = mailInfo.m_profession;
            }
            
            m_mainMode = ModeMain.Send;
            m_subMode = ModeCategory.Private;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Refuses mails whose attachments are still inside, then asks for confirmation using a
        /// string-table message before removing only this mail. Input is turned off inside the
        /// confirm action and turned back on by the remove task's stop handler.
        /// </summary>
        private void OnMailDetailUIButtonClick_Delete(UIControllerBase obj)
        {
            Debug.Log("MailUITask::OnMailDetailUIButtonClick_Delete");
            
            if (!IsUIInputEnable)
                return;
            
            var ctrl = obj as MailItemDetailUICtrl;
            if (ctrl != null)
            {
                // 没有领取附件的邮件 不能删除
                var mailInfoClient = ctrl.m_mailInfoClient;
                if (IsMailHasAttachment(mailInfoClient))
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_Mail_PleaseGetAttachementFirst));
                    return;
                }

                var stringTableData = ConfigDataLoader.GetConfigDataStringTable(416);
                var msg = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(stringTableData.ValueStrKey);
                MsgBoxUITask.ShowMsgBox(msg, true, () =>
                {
                    EnableUIInput(false);
                    // The shared list is cleared first, so indexes left by an earlier failed
                    // request do not go out again with this one.
                    m_removeMailIndexList.Clear();
                    m_removeMailIndexList.Add(mailInfoClient.GetStoredIndex());
                    TryRemoveMailListAndUpdateView();
                });
            }
        }

        /// <summary>
        /// Claims one mail's attachments. Input stays off until the network task stops. The stop
        /// handler turns input back on in every case, then refreshes with a success tip, shows the
        /// error code on failure, or shows nothing after a network error.
        /// </summary>
        private void OnMailDetailUIButtonClick_GetAttachement(UIControllerBase obj)
        {
            Debug.Log("MailUITask::OnMailDetailUIButtonClick_GetAttachement");
            
            if (!IsUIInputEnable)
                return;
            
            var ctrl = obj as MailItemDetailUICtrl;
            if (ctrl != null)
            {
                var mailInfoClient = ctrl.m_mailInfoClient;
                if (mailInfoClient.HasAttachementStillInMail() == false)
                {
                    Debug.LogWarning("MailUITask::OnMailDetailUIButtonClick_GetAttachement Try Get Not HasAttachementStillInMail");
                    return;
                }
                
                EnableUIInput(false);
                var task = new MailGetAttachmentReqNetTask(mailInfoClient.GetStoredIndex());
                task.EventOnStop+= (Task task1) =>
                {
                    EnableUIInput(true);
                    if (task1 is MailGetAttachmentReqNetTask task2 && !task2.IsNetworkError)
                    {
                        if (task2.Result == (int) ProErrorCodes.ErrorSystemSuccess)
                        {
                            StartUpdatePipeLine(null, false, false, true, null);

                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                                StringTableId.StringTableId_MailGetAttachItemSuccess));
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result);
                            Debug.LogError(
                                "MailUITask::OnMailDetailUIButtonClick_GetAttachement MailGetAttachmentReqNetTask Fail: result " +
                                task2.Result);
                        }
                    }
                };
                task.Start();
            }
        }

        private void OnMailDetailUIButtonClick_Confirm(UIControllerBase obj)
        {
            Debug.Log("MailUITask::OnMailDetailUIButtonClick_Confirm");
            
            if (!IsUIInputEnable)
                return;
            
            // 返回Mail列表
            m_mainMode = ModeMain.View;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Maps the open mode to a page and tab. The three send modes open the compose page on the
        /// matching tab, and View opens the All list.
        /// </summary>
        private void SetMode(Mode mode)
        {
            switch (mode)
            {
                case Mode.SendPrivate:
                    m_mainMode = ModeMain.Send;
                    m_subMode = ModeCategory.Private;
                    break;
                
                case Mode.SendGuild:
                    m_mainMode = ModeMain.Send;
                    m_subMode = ModeCategory.Guild;
                    break;
                
                case Mode.SendAlliance:
                    m_mainMode = ModeMain.Send;
                    m_subMode = ModeCategory.Alliance;
                    break;
                
                case Mode.View:
                    m_mainMode = ModeMain.View;
                    m_subMode = ModeCategory.All;
                    break;
            }
        }

        /// <summary>
        /// Mail sending is blocked by the chat ban. When banned and the chat block is the client
        /// type, the ban tip shows the remaining time. The return value is read again from
        /// IsBanned, so if the cast fails the tip is skipped but true is still returned.
        /// </summary>
        private bool CheckIsPlayerInBanned()
        {
            if(m_playerCtx.GetLBChat().IsBanned())
            {
                var chatBanned = m_playerCtx.GetLBChat() as LogicBlockChatClient;
                if (chatBanned!=null)
                {
                    var banTime = chatBanned.GetBannedTime();
                    var tip = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_ChatBannedTip);
                    var serverDiffTime = banTime - m_playerCtx.GetCurrServerTime();
                    string timeRemaining;
                    // Above 54 minutes the time is shown in whole hours: 100 minutes is 1.67
                    // hours, shown as "2". At 54 minutes or less it is shown in tenths of an hour,
                    // rounded up to the next 6 minutes: 30 minutes gives Ceil(5)/10, shown as
                    // "0.5", and 31 minutes gives Ceil(5.17)/10, shown as "0.6". The lower branch
                    // never shows more than 0.9.
                    if (serverDiffTime.TotalMinutes > 54)
                    {
                        timeRemaining = serverDiffTime.TotalHours.ToString("f0");
                    }
                    else
                    {
                        //serverDiffTime.TotalMinutes/6⌉/10
                        var timeTotalMinutes= Mathf.Ceil((float) serverDiffTime.TotalMinutes / 6f) / 10;
                        timeRemaining = timeTotalMinutes.ToString("f1");
                    }
                    TipWindowUITask.ShowTipWindow(string.Format(tip,timeRemaining));
                }
            }

            return m_playerCtx.GetLBChat().IsBanned();
        }

        private void RegisterNetWorkEvent()
        {
            // The player context property can yield null, so subscribing and unsubscribing are
            // both guarded.
            if (m_playerCtx != null)
            {
                m_playerCtx.EventOnMailNewArrivalNtf += OnMailNewArrivalNtf;
            }
        }

        private void UnRegisterNetWorkEvent()
        {
            if (m_playerCtx != null)
            {
                m_playerCtx.EventOnMailNewArrivalNtf -= OnMailNewArrivalNtf;
            }
        }

        /// <summary>
        /// Turns on the toggle for m_subMode. It clears m_needConfirmExitTypingMail first, so any
        /// OnMailTableTypeChange raised by setting isOn takes the branch that needs no
        /// confirmation.
        /// </summary>
        private void UpdateSelectedToggle()
        {
            m_needConfirmExitTypingMail = false;
            switch (m_subMode)
            {
                case ModeCategory.All:
                    m_mailUICtrl.AllToggle.isOn = true;
                    break;
                
                case ModeCategory.Private:
                    m_mailUICtrl.PlayerToggle.isOn = true;
                    break;
                
                case ModeCategory.System:
                    m_mailUICtrl.SystemToggle.isOn = true;
                    break;
                
                case ModeCategory.Guild:
                    m_mailUICtrl.GuildToggle.isOn = true;
                    break;
                
                case ModeCategory.Alliance:
                    m_mailUICtrl.AllianceToggle.isOn = true;
                    break;
                
                case ModeCategory.Trade:
                    m_mailUICtrl.AuctionToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// Counts unread, displayed mail per category by running the filter query five times, each
        /// with one category predicate and the unread predicate, reusing one list. The All badge is
        /// the sum of the five counts, so mail of a type outside these filters is not included in
        /// it.
        /// </summary>
        private void UpdateUnreadMailCount()
        {
            var filterList = new List<Func<LBStoredMail, bool>>()
            {
                GetPlayer2PlayerMailFilter,
                GetUnReadMailFilter
            };
            var playerMailCount = LBMail.GetFilteredMailList(filterList).Count;
            
            filterList.Clear();
            filterList.Add(GetSystemMailFilter);
            filterList.Add(GetUnReadMailFilter);
            var systemMailCount = LBMail.GetFilteredMailList(filterList).Count;
            
            filterList.Clear();
            filterList.Add(GetGuildMailFilter);
            filterList.Add(GetUnReadMailFilter);
            var guildMailCount = LBMail.GetFilteredMailList(filterList).Count;
            
            filterList.Clear();
            filterList.Add(GetAllianceMailFilter);
            filterList.Add(GetUnReadMailFilter);
            var allianceMailCount = LBMail.GetFilteredMailList(filterList).Count;
            
            filterList.Clear();
            filterList.Add(GetAuctionMailFilter);
            filterList.Add(GetUnReadMailFilter);
            var auctionMailCount = LBMail.GetFilteredMailList(filterList).Count;

            var allCount = playerMailCount + systemMailCount + guildMailCount + allianceMailCount + auctionMailCount;
            
            m_mailUICtrl.UpdateMailStoreInfo(allCount,playerMailCount,systemMailCount,guildMailCount,allianceMailCount,auctionMailCount);
        }
        
        /// <summary>
        /// Sends one remove request for every gathered index. The list is cleared only on success,
        /// so a failed request leaves its indexes in place until the next delete gathers a new
        /// list.
        /// </summary>
        private void TryRemoveMailListAndUpdateView()
        {
            if (m_removeMailIndexList.Count <= 0)
            {
                Debug.Log("MailUITask::TryRemoveMailListAndUpdateView  MailList is Empty");
                return;
            }

            var task = new MailRemoveReqNetTask(m_removeMailIndexList);
            // Runs when the remove task stops. Input is re-enabled before the result is checked,
            // so the screen is unlocked after success, a failure code or a network error alike. On
            // success it also clears the edit selection and returns to the list page.
            task.EventOnStop += delegate(Task t)
            {
                EnableUIInput(true);
                if (t is MailRemoveReqNetTask task2 && !task2.IsNetworkError)
                {
                    if (task2.Result == (int) ProErrorCodes.ErrorSystemSuccess)
                    {
                        m_removeMailIndexList.Clear();
                        m_currentEditorSelectedMailList.Clear();
                        m_mainMode = ModeMain.View;
                        
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_Mail_DeleteMailSuccess));
                        
                        StartUpdatePipeLine(null, false, false, true, null);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result);
                        Debug.LogError("MailUITask::TryRemoveMailListAndUpdateView MailRemoveReqNetTask Fail: result " + task2.Result);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Only forgets the panel task and calls nothing on it. The next attachment click then
        /// starts a new panel instead of toggling this one.
        /// </summary>
        private void CloseItemSimpleInfoPanel()
        {
            m_itemSimpleInfoUITask = null;
        }

        /// <summary>
        /// A click on the attachment whose panel is already open closes it. Otherwise the panel
        /// gets the OnlyDetail option, or NoButton when the item has no detail info. Cells 0 to 3
        /// anchor it at the cell's right edge and open to the right; higher indexes use the left
        /// edge and open to the left. A cell at x 100 with width 80 gives pivot x 140 for index 2
        /// and 60 for index 5.
        /// </summary>
        private void ShowItemSimpleInfoPanel(ItemInfo itemInfo, int index)
        {
            if (itemInfo == null)
                return;
            
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                // hide
                CloseItemSimpleInfoPanel();
                return;
            }

            var lbItem = new FakeLBStoreItem(itemInfo);
            var option = "OnlyDetail";
            
            if (ClientStoreItemBaseHelper.IsItemHasDetailInfo(lbItem) == false)
            {
                option = "NoButton";
            }
            
            // show
            var startPos = m_mailUICtrl.GetItemSimpleInfoPanelPos(0f);
            var posY = startPos.y;
            
            var itemPos = m_mailUICtrl.m_mailItemDetailUICtrl.GetAttchementItemPositionByIndex(index);
            var itemSize = m_mailUICtrl.m_mailItemDetailUICtrl.GetAttchementItemSizeByIndex(index);

            Vector3 cellPivot;
            if (index < 4)
            {
                cellPivot = new Vector3(itemPos.x + itemSize.x * 0.5f, posY, itemPos.z);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(lbItem, m_currIntent, true, cellPivot,option, ItemSimpleInfoUITask.PositionType.OnRight);
            }
            else
            {
                cellPivot = new Vector3(itemPos.x - itemSize.x * 0.5f, posY, itemPos.z);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(lbItem, m_currIntent, true, cellPivot,option, ItemSimpleInfoUITask.PositionType.OnLeft);
            }

            // Earlier subscribers on the returned task are removed before this task adds its
            // handler, so this pause callback is the only one attached.
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Claims attachments from every gathered mail in one request. On success it clears the
        /// list, returns to the list page and shows a tip only when the reply reports a reward. On
        /// failure the indexes are kept and the error code is shown.
        /// </summary>
        private void TryGetMailListAndUpdateView()
        {
            if (m_getMailIndexList.Count <= 0)
            {
                Debug.Log("MailUITask::TryGetMailListAndUpdateView  MailList is Empty");
                return;
            }

            var task = new MailGetAllMailReqNetTask(m_getMailIndexList);
            task.EventOnStop += delegate(Task t)
            {
                EnableUIInput(true);
                if (t is MailGetAllMailReqNetTask task2 && !task2.IsNetworkError)
                {
                    if (task2.Result == (int) ProErrorCodes.ErrorSystemSuccess)
                    {
                        m_getMailIndexList.Clear();
                        m_mainMode = ModeMain.View;
                        if (task2.GetReward)
                        {
                            //是否存在可领取，如果有可以领取,弹 tip 领取成功.
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MailGetAttachItemSuccess);
                        }
                        StartUpdatePipeLine(null, false, false, true, null);
						
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result);
                        Debug.LogError("MailUITask::TryGetMailListAndUpdateView MailGetAllMailReqNetTask Fail: result " + task2.Result);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Read from GameManager on every access, not cached. It is null when the context is
        /// another type.
        /// </summary>
        private ProjectXPlayerContext m_playerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;

        /// <summary>
        /// Category predicates used by UpdateMailList and UpdateUnreadMailCount. Each matches one
        /// MailType, except the system filter, which accepts a set of system types.
        /// </summary>
        private bool GetPlayer2PlayerMailFilter(LBStoredMail mailInfo)
        {
            return (mailInfo as LBStoredMailClient).GetMailType() == MailType.MailType_Player2Player;
        }

        private bool GetSystemMailFilter(LBStoredMail mailInfo)
        {
            var mailType = (mailInfo as LBStoredMailClient).GetMailType();
            
            // 注意所有的系统邮件，都应该添加到这里，不然不会归类到 系统邮件中
            return mailType == MailType.MailType_SysNormal
                   || mailType == MailType.MailType_SysQuestReward
                   || mailType == MailType.MailType_SysInfectCompleteReward
                   || mailType == MailType.MailType_SysCaptainKilled
                   || mailType == MailType.MailType_SysContinousCriminalSet
                   || mailType == MailType.MailType_SysContinousCriminalUnSet
                   || mailType == MailType.MailType_SysDrivingLicense
                   || mailType == MailType.MailType_SysPlayerKilled
                   || mailType == MailType.MailType_SysProduce
                   || mailType == MailType.MailType_SysStationRedploy;
        }
        
        private bool GetGuildMailFilter(LBStoredMail mailInfo)
        {
            return (mailInfo as LBStoredMailClient).GetMailType() == MailType.MailType_Guild;
        }
        
        private bool GetAllianceMailFilter(LBStoredMail mailInfo)
        {
            return (mailInfo as LBStoredMailClient).GetMailType() == MailType.MailType_Alliance;
        }
        
        private bool GetAuctionMailFilter(LBStoredMail mailInfo)
        {
            return (mailInfo as LBStoredMailClient).GetMailType() == MailType.MailType_Auction;
        }

        /// <summary>
        /// Uses the current server time, so the same mail can pass on one refresh and fail on a
        /// later one.
        /// </summary>
        private bool GetDisplayMailFilter(LBStoredMail mailInfo)
        {
            return mailInfo.IsDisplay(
                m_playerCtx.GetCurrServerTime());
        }

        /// <summary>
        /// Also requires IsDisplay, so hidden unread mail is left out of the badge counts.
        /// </summary>
        private bool GetUnReadMailFilter(LBStoredMail mailInfo)
        {
            return (mailInfo as LBStoredMailClient).IsReaded() == false &&
                   mailInfo.IsDisplay(
                       m_playerCtx.GetCurrServerTime());
        }

        /// <summary>
        /// True only when the mail has attachments and they are still inside; a null mail gives
        /// false. Used to refuse deletion and to gather indexes for get-all.
        /// </summary>
        private bool IsMailHasAttachment(LBStoredMail mail)
        {
            return mail != null && mail.HasAttachement() && mail.HasAttachementStillInMail();
        }

        private LogicBlockMailClient LBMail => m_playerCtx.GetLBMail() as LogicBlockMailClient;

        /// <summary>
        /// Layer and controller descriptions the base class reads to build this task's UI.
        /// </summary>
        protected override LayerDesc[] LayerDescArray => m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;
    }
}
