/*
 * Shows one kill record in detail: the winner and loser with their avatars, ships and professions,
 * the items that were lost, and the guild compensation state, with buttons that branch into other
 * UI tasks. The static starter puts the record and a compensation flag into a returnable intent.
 * UpdateDataCache reads them back into m_currKillRecord, which CollectAllDynamicResForLoad and
 * UpdateView both use. Clicks from the single controller come back through RegisterUIEvent
 * handlers. Any handler that opens a task expected to return here calls Pause first, and Pause
 * also drops the compensation-notification subscription that OnStart and OnResume add.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;
using UnityEngine;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterKillRecordDetailInfoUITask : UITaskBase
    {
        /// <summary>
        /// Wrapper around the item most recently shown in the floating item panel. It is rebuilt on
        /// each ShowItemSimpleInfoPanel call.
        /// </summary>
        public FakeLBStoreItem m_currFakeItem;
        /// <summary>
        /// The item panel opened by this task, if any. The ship and lost-item handlers compare it
        /// against the clicked item so that a second click on the same item takes the close branch
        /// instead of reopening the panel.
        /// </summary>
        public ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        /// <summary>
        /// Record currently on screen. UpdateDataCache clears it first and sets it only after every
        /// intent check passes, so a bad intent leaves it null and UpdateView logs instead of
        /// drawing.
        /// </summary>
        public KillRecordInfo m_currKillRecord;
        /// <summary>
        /// Set from the returnable intent's PrevTaskIntent in UpdateDataCache. The back button
        /// reads PrevTaskIntent directly from the current intent, not from this field.
        /// </summary>
        public UIIntent m_returnToUIIntent;
        public CharacterKillRecordDetailInfoUICtrl m_mainCtrl;
        /// <summary>
        /// When true, the back and close handlers show a hangar notice after the closing animation
        /// finishes.
        /// </summary>
        protected bool m_isFromShipSalavgeUI;
        /// <summary>
        /// Read from the intent under KillRecordShowCompensationInfoKey and passed to the
        /// controller, which decides whether the compensation part is drawn.
        /// </summary>
        protected bool m_showCompensationInfo;
        /// <summary>
        /// Intent parameter keys shared by the starter, UpdateDataCache and the handlers that write
        /// a refreshed record back into the intent before re-running the update pipeline.
        /// </summary>
        public const string KillRecordInfoKey = "KillRecordInfo";
        public const string KillRecordShowCompensationInfoKey = "ShowCompensationCompensationInfo";
        protected ProjectXPlayerContext m_playerCtx;
        /// <summary>
        /// The single UI layer this task loads. Its layer name must match m_attachLayerName in
        /// m_uiCtrlDescArray, or the controller will not be attached to it.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
         {
            new UITaskBase.LayerDesc
            {
                m_layerName = "CharacterKillRecordDetailInfoLayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterKillReportDetailUIPrefab.prefab",
                m_isUILayer = true
            }
         };
        /// <summary>
        /// One controller description, so InitAllUIControllers expects m_uiCtrlArray to have length
        /// 1. The type name has the form assembly@full type name and has to resolve to
        /// CharacterKillRecordDetailInfoUICtrl for the cast in InitAllUIControllers to succeed.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "CharacterKillRecordDetailInfoLayer",
                m_attachPath = "CharacterKillReportDetailUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterKillRecordDetailInfoUICtrl"),
                m_ctrlName = "CharacterKillRecordDetailInfoUICtrl",
            },
        };
        public const string TaskName = "CharacterKillRecordDetailInfoUITask";

        /// <summary>
        /// Caches the player context as the ProjectX type. The lifecycle methods and several
        /// handlers look it up again from GameManager instead of using this field.
        /// </summary>
        public CharacterKillRecordDetailInfoUITask(string name) : base(name)
        {
            m_playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        }

        /// <summary>
        /// Opens the detail view for recordInfo. Wrapping returnIntent in a UIIntentReturnable lets
        /// the back button return to the caller. The record and the flag go in as intent
        /// parameters, not fields, because UpdateDataCache reads them from the intent on every
        /// update pipeline. The result is null if the started task is not of this type.
        /// </summary>
        public static CharacterKillRecordDetailInfoUITask StartCharacterKillRecordDetailInfoUITask(UIIntent returnIntent, KillRecordInfo recordInfo, bool isShowCompensationInfoKey = true)
        {
            UIIntentReturnable uIIntentReturnable = new UIIntentReturnable(returnIntent, TaskName)
            {
            };
            uIIntentReturnable.SetParam(KillRecordInfoKey, recordInfo);
            uIIntentReturnable.SetParam(KillRecordShowCompensationInfoKey, isShowCompensationInfoKey);

            return UIManager.Instance.StartUITask(uIIntentReturnable) as CharacterKillRecordDetailInfoUITask;
        }
       
        /// <summary>
        /// Subscribes to compensation updates so that a change to the displayed record's
        /// compensation redraws the view while this task is active. OnPause and OnStop remove the
        /// same handler.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            ProjectXPlayerContext projectxPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectxPlayerContext.EventOnKillRecordCompensationUpdateNtf += OnKillRecordCompensationUpdateNtf;
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// PushLayer runs before the base resume so that the layer is back in the scene stack when
        /// resuming from a task that covered it. The notification handler is re-added here because
        /// OnPause removed it.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            PushLayer();

            ProjectXPlayerContext projectxPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectxPlayerContext.EventOnKillRecordCompensationUpdateNtf += OnKillRecordCompensationUpdateNtf;
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Paired with the subscription in OnResume. Handlers call Pause before opening another
        /// task, which stops notifications from restarting this task's pipeline while it is hidden.
        /// </summary>
        protected override void OnPause()
        {
            ProjectXPlayerContext projectxPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectxPlayerContext.EventOnKillRecordCompensationUpdateNtf -= OnKillRecordCompensationUpdateNtf;
            base.OnPause();
        }

        protected override void OnStop()
        {
            ProjectXPlayerContext projectxPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            projectxPlayerContext.EventOnKillRecordCompensationUpdateNtf -= OnKillRecordCompensationUpdateNtf;
            base.OnStop();
        }

        /// <summary>
        /// Takes the controller only when the base created exactly as many controllers as were
        /// described. If it did not, m_mainCtrl stays unset and no click events are wired.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray != null && m_uiCtrlArray.Length == m_uiCtrlDescArray.Length)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CharacterKillRecordDetailInfoUICtrl;

                RegisterUIEvent();
            }
        }

        /// <summary>
        /// Builds the list of icon paths to preload: both avatars, both ship icons, every lost
        /// item's icon, the shared item-icon resources, and both profession icons. Empty paths are
        /// skipped. The list is not deduplicated, so the same ship on both sides adds its icon
        /// twice. With no record it returns an empty list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            if (m_currKillRecord != null)
            {
                string  winnerAvatarResPath = CharacterUIHelper.GetSquareIconFromAvatarId(m_currKillRecord.m_winnerInfo.m_playerAvatarId);
                if (!string.IsNullOrEmpty(winnerAvatarResPath))
                {
                    resPathList.Add(winnerAvatarResPath);
                }

                string loserAvatarResPath = CharacterUIHelper.GetSquareIconFromAvatarId(m_currKillRecord.m_losserInfo.m_playerAvatarId);
                if (!string.IsNullOrEmpty(loserAvatarResPath))
                {
                    resPathList.Add(loserAvatarResPath);
                }

                // Ship icons take two steps: first the ship's config object is looked up by id,
                // then the icon path is taken from that config.
                object winnerShipConfigData = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship, m_currKillRecord.m_winnerInfo.m_shipId);
                string winnerShipIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Ship, winnerShipConfigData);
                if (!string.IsNullOrEmpty(winnerShipIconResPath))
                {
                    resPathList.Add(winnerShipIconResPath);
                }

                object loserShipConfigData = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship, m_currKillRecord.m_losserInfo.m_shipId);
                string loserShipIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Ship, loserShipConfigData);
                if (!string.IsNullOrEmpty(loserShipIconResPath))
                {
                    resPathList.Add(loserShipIconResPath);
                }

                foreach (LostItemInfo lostItemInfo in m_currKillRecord.m_lostItemList)
                {
                    object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(lostItemInfo.m_item.m_itemType, lostItemInfo.m_item.m_id);
                    string itemIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(lostItemInfo.m_item.m_itemType, itemConfigData);
                    if (!string.IsNullOrEmpty(itemIconResPath))
                    {
                        resPathList.Add(itemIconResPath);
                    }
                }

                // Adds resources common to every item icon, such as frames, after the per-item
                // icons.
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);

                string winnerNpcProfessionIR = NpcUIHelper.GetNpcProfessionIconResPath(m_currKillRecord.m_winnerInfo.m_profession);
                if (!string.IsNullOrEmpty(winnerNpcProfessionIR))
                {
                    resPathList.Add(winnerNpcProfessionIR);
                }
                
                string loserNpcProfessionIR = NpcUIHelper.GetNpcProfessionIconResPath(m_currKillRecord.m_losserInfo.m_profession);
                if (!string.IsNullOrEmpty(loserNpcProfessionIR))
                {
                    resPathList.Add(loserNpcProfessionIR);
                }
            }
            return resPathList;
        }

        /// <summary>
        /// Both overrides return true so that every pipeline run, including the ones started by
        /// compensation changes, rereads the intent and reloads icons for the possibly new record.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Copies the record and flag out of the current intent. Three failure paths each log and
        /// return with the record still null: the intent is not returnable, the parameter is
        /// missing, or the parameter is not a KillRecordInfo.
        /// </summary>
        protected override void UpdateDataCache()
        {
            m_currKillRecord = null;
            m_returnToUIIntent = null;

            UIIntentReturnable returnableIntent = m_currIntent as UIIntentReturnable;
            if (returnableIntent == null)
            {
                Debug.LogError("CharacterKillRecordDetailInfoUITask::UpdateDataCache::UIIntentReturnable null");
                return;
            }

            object killRecordInfoObj = null;
            if (!returnableIntent.TryGetParam(KillRecordInfoKey, out killRecordInfoObj))
            {
                Debug.LogError("CharacterKillRecordDetailInfoUITask::UpdateDataCache::TryGetParam null");
                return;
            }

            KillRecordInfo killRecordInfo = killRecordInfoObj as KillRecordInfo;
            if (killRecordInfo == null)
            {
                Debug.LogError("CharacterKillRecordDetailInfoUITask::UpdateDataCache::KillRecordInfo null");
                return;
            }

            // The flag and record are assigned only after the record passed its checks, so the
            // fields are either all set together or the record stays null.
            m_showCompensationInfo = returnableIntent.GetStructParam<bool>(KillRecordShowCompensationInfoKey);
            m_currKillRecord = killRecordInfo;
            m_returnToUIIntent = returnableIntent.PrevTaskIntent;
        }

        /// <summary>
        /// Passes the record, the flag and the loaded icon cache to the controller, then plays the
        /// window's opening process. CreateMainWindowProcess is called without an argument here,
        /// while the closing paths pass false.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currKillRecord != null)
            {
                m_mainCtrl.UpdateKillRecordDetailInfo(m_currKillRecord, m_showCompensationInfo, m_dynamicResCacheDict);

                PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(), true);
            }
            else
            {
                Debug.LogError("CharacterKillRecordDetailInfoUITask::UpdateView::m_currKillRecord Null !");
            }
        }

        /// <summary>
        /// Clears the panel's outside bindings before adding this task's three handlers, so
        /// handlers from earlier users of the panel do not fire alongside these.
        /// </summary>
        private void RegisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
        {
            if (task != null)
            {
                task.UnRegisterOutSideBindUIEvent();
                task.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
                task.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
                task.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
            }
        }

        /// <summary>
        /// The local player is identified by name. In that case the own-character view opens at
        /// once with no request. Any other player needs an observe request first, and only a zero
        /// result opens that player's info, passing the ack as a parameter. A network error returns
        /// silently, and any other result shows the error-code tip.
        /// </summary>
        private void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_playerCtx.m_playerName == playerInfo.Name)
            {
                // Pausing first lets the returnable intent, which points back at this task, resume
                // it when the character view returns.
                Pause();

                UIIntentReturnable uiIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");

                UIManager.Instance.StartUITask(uiIntent);

                return;
            }

            CharactorObserveReqNetTas reqNetTask = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
            reqNetTask.EventOnStop += (Task returnTask) =>
            {
                CharactorObserveReqNetTas task = returnTask as CharactorObserveReqNetTas;
                if (task.IsNetworkError)
                {
                    return;
                }

                int result = task.m_ackResult;
                if (result == 0)
                {
                    Pause();

                    CharactorObserverAck observerAck = task.m_charactorObserverAckInfo;

                    UIIntentReturnable uiIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                    uiIntent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, observerAck);

                    UIManager.Instance.StartUITask(uiIntent);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                }
            };
            reqNetTask.Start();
        }

        private void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Pauses before opening the private-mail task with this task's intent as the return
            // point.
            Pause();

            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        /// <summary>
        /// Unlike the other panel actions, this one does not pause and passes no return intent. The
        /// invite window opens on top, with the target's name and user id as parameters.
        /// </summary>
        private void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            UIIntentCustom currIntent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");

            currIntent.SetParam("PlayerName", playerInfo.Name);
            currIntent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);

            UIManager.Instance.StartUITask(currIntent);
        }

        /// <summary>
        /// Has no effect beyond the log line and the input check.
        /// </summary>
        protected void OnScrollViewClick()
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnScrollViewClick");
            if (!IsUIInputEnable)
            {
                return;
            }
        }

        /// <summary>
        /// Pauses, then hands the record to the chat-link task with this task's intent as the place
        /// to come back to.
        /// </summary>
        protected void OnSendLinkButtonClick(KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnSendLinkButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            Pause();

            ChatLinkSendUITask.SendKillRecordChatLink(recordInfo, m_currIntent);
        }

        /// <summary>
        /// Toggles the item panel for the winner's ship. If the open panel already shows that ship,
        /// the reference is dropped. Otherwise a ship ItemInfo is built from the ship id and shown
        /// at the controller's SimpleInfoDummy position.
        /// </summary>
        protected void OnWinnerShipIconButtonClick(KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnWinnerShipIconButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(StoreItemType.StoreItemType_Ship, recordInfo.m_winnerInfo.m_shipId))
            {
                CloseItemSimpleInfoPanel();
            }
            else
            {
                ItemInfo itemInfo = new ItemInfo
                {
                    m_configId = recordInfo.m_winnerInfo.m_shipId,
                    m_type = StoreItemType.StoreItemType_Ship
                };

                this.ShowItemSimpleInfoPanel(itemInfo, m_mainCtrl.SimpleInfoDummy.transform.position);
            }
        }

        /// <summary>
        /// Same toggle as the winner-ship handler, using the loser's ship id and the same anchor
        /// position.
        /// </summary>
        protected void OnLosserShipIconButtonClick(KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnLosserShipIconButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(StoreItemType.StoreItemType_Ship, recordInfo.m_losserInfo.m_shipId))
            {
                CloseItemSimpleInfoPanel();
            }
            else
            {
                ItemInfo itemInfo = new ItemInfo
                {
                    m_configId = recordInfo.m_losserInfo.m_shipId,
                    m_type = StoreItemType.StoreItemType_Ship
                };

                this.ShowItemSimpleInfoPanel(itemInfo, m_mainCtrl.SimpleInfoDummy.transform.position);
            }
        }

        /// <summary>
        /// Opens the character panel for the winner unless the winner's game user id is the local
        /// player's, in which case a tip from the string table is shown. A minimal player info is
        /// assembled from the record's winner fields, because the panel takes a
        /// ProPlayerSimplestInfo.
        /// </summary>
        protected void OnWinnerCaptainIconButtonClick(UIControllerBase uCtrl, KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnWinnerCaptainIconButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_playerCtx.m_gameUserId != recordInfo.m_winnerInfo.m_playerGameUserId)
            {
                ProPlayerSimplestInfo playerInfo = new ProPlayerSimplestInfo();
                playerInfo.PlayerGameUserId = recordInfo.m_winnerInfo.m_playerGameUserId;
                playerInfo.Name = recordInfo.m_winnerInfo.m_playerName;
                playerInfo.AvatarId = recordInfo.m_winnerInfo.m_playerAvatarId;
                playerInfo.Level = recordInfo.m_winnerInfo.m_level;

                // Unity returns world corners in the order bottom-left, top-left, top-right,
                // bottom-right, so corners 2 and 0 are opposite. For example, corners (100,50) and
                // (180,130) give a size of (80,80), and the panel is anchored 40 units to the
                // right of the icon's pivot, which is its right edge when the pivot is centered.
                Vector3[] worldCorners = new Vector3[4];
                uCtrl.transform.GetComponent<RectTransform>().GetWorldCorners(worldCorners);
                Vector2 uCtrlSize = new Vector2(Mathf.Abs(worldCorners[2].x - worldCorners[0].x), Mathf.Abs(worldCorners[2].y - worldCorners[0].y));
                Vector3 pos = new Vector3(uCtrl.transform.position.x + uCtrlSize.x / 2, uCtrl.transform.position.y, uCtrl.transform.position.z);
                CharacterSimpleInfoUITask simpleInfoUITask = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByChatPanel", playerInfo, pos, uCtrlSize, 20, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Right, m_currIntent);

                if (simpleInfoUITask != null)
                {
                    // Hooks the panel's detail, mail and invite buttons to this task's handlers.
                    RegisterCharacterSimpleInfoEvent(simpleInfoUITask);
                }
                else
                {
                    Debug.LogError("CharacterKillRecordUITask::OnPlayerListItemClick Start CharacterSimpleInfoTask Fail !");
                }
            }
            else
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_KillRecordDetailCantLookSelfCharacterInfo));
            }
        }

        /// <summary>
        /// Mirror of the winner-captain handler for the loser. It uses the same size, anchor and
        /// self check, applied to the loser's fields.
        /// </summary>
        protected void OnLosserCaptainIconButtonClick(UIControllerBase uCtrl, KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnLosserCaptainIconButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_playerCtx.m_gameUserId != recordInfo.m_losserInfo.m_playerGameUserId)
            {
                ProPlayerSimplestInfo playerInfo = new ProPlayerSimplestInfo();
                playerInfo.PlayerGameUserId = recordInfo.m_losserInfo.m_playerGameUserId;
                playerInfo.Name = recordInfo.m_losserInfo.m_playerName;
                playerInfo.AvatarId = recordInfo.m_losserInfo.m_playerAvatarId;
                playerInfo.Level = recordInfo.m_losserInfo.m_level;

                Vector3[] worldCorners = new Vector3[4];
                uCtrl.transform.GetComponent<RectTransform>().GetWorldCorners(worldCorners);
                Vector2 uCtrlSize = new Vector2(Mathf.Abs(worldCorners[2].x - worldCorners[0].x), Mathf.Abs(worldCorners[2].y - worldCorners[0].y));
                Vector3 pos = new Vector3(uCtrl.transform.position.x + uCtrlSize.x / 2, uCtrl.transform.position.y, uCtrl.transform.position.z);
                CharacterSimpleInfoUITask simpleInfoUITask = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByChatPanel", playerInfo, pos, uCtrlSize, 20, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Right, m_currIntent);

                if (simpleInfoUITask != null)
                {
                    RegisterCharacterSimpleInfoEvent(simpleInfoUITask);
                }
                else
                {
                    Debug.LogError("CharacterKillRecordUITask::OnPlayerListItemClick Start CharacterSimpleInfoTask Fail !");
                }
            }
            else
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_KillRecordDetailCantLookSelfCharacterInfo));
            }
        }

        /// <summary>
        /// Only KillRecordDetaiLostItemInfoUICtrl cells are handled. A cell whose item id is 0 is
        /// ignored. Otherwise it toggles the item panel the same way the ship handlers do, but
        /// anchors it at LostItemSimpleInfoDummy.
        /// </summary>
        protected void OnLostItemClick(UIControllerBase uCtrl)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnLostItemClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            KillRecordDetaiLostItemInfoUICtrl lostItemCtrl = uCtrl  as KillRecordDetaiLostItemInfoUICtrl;
            if (lostItemCtrl == null || lostItemCtrl.m_currItemInfo.m_item.m_id == 0)
            {
                return;
            }

            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(lostItemCtrl.m_currItemInfo.m_item.m_itemType, lostItemCtrl.m_currItemInfo.m_item.m_id))
            {
                CloseItemSimpleInfoPanel();
            }
            else
            {
                ItemInfo itemInfo = new ItemInfo
                {
                    m_type = lostItemCtrl.m_currItemInfo.m_item.m_itemType,
                    m_configId = lostItemCtrl.m_currItemInfo.m_item.m_id
                };

                this.ShowItemSimpleInfoPanel(itemInfo, m_mainCtrl.LostItemSimpleInfoDummy.transform.position);
            }
        }

        /// <summary>
        /// Plays the closing process and, once it completes, pauses this task and returns to the
        /// task that opened it through the returnable intent. If the intent is not returnable, the
        /// task is paused but nothing is returned to.
        /// </summary>
        protected void OnBackButtonClick()
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnBackButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false), true, (p, r) =>
            {
                Pause();

                UIIntentReturnable returnIntent = m_currIntent as UIIntentReturnable;
                if (returnIntent != null)
                {
                    UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent);
                }

                if (m_isFromShipSalavgeUI)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AlreadyShowKillRecordDetoryedShipInHangar);
                }
            });
        }

        /// <summary>
        /// Unlike the back button, this leaves the whole chain after the closing animation and goes
        /// to the basic UI task instead of the previous one.
        /// </summary>
        protected void OnCloseButtonClick()
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnCloseButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false), true, (p, r) =>
            {
                if (m_isFromShipSalavgeUI)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AlreadyShowKillRecordDetoryedShipInHangar);
                }

                CommonUITaskHelper.ReturnToBasicUITask();
            });
        }

        /// <summary>
        /// Has no effect beyond the log line and the input check.
        /// </summary>
        public void OnBGButtonClick()
        {
            Debug.Log("CharacterKillRecordUITask::OnBGButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
        }

        /// <summary>
        /// Requires the local player to be in a guild. Otherwise it shows a tip and stops. The
        /// record's compensation status then chooses the action: NotStart asks for confirmation and
        /// creates the compensation; Ongoing closes this window and opens the compensation detail;
        /// Closed shows a tip. No input check is made here.
        /// </summary>
        private void OnIssueButtonClick(KillRecordInfo record)
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildlb = ctx.GetLBGuild();
            GuildClient guildClient = guildlb.GetSelfGuild();
            if (guildClient == null)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MustJoinGuildBeforeIssueCompensation);
                return;
            }

            switch (record.m_compensationStatus)
            {
                case CompensationStatus.NotStart:
                    {
                        string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_IssueCompensationMsg);
                        MsgBoxUITask.ShowMsgBox(
                            msg,
                            () =>
                            {
                                // Runs only when the message box is confirmed. A nonzero ack
                                // result shows the error-code tip and leaves the view unchanged.
                                GuildCompensationCreateNet net = new GuildCompensationCreateNet(record.m_instanceId);
                                net.EventOnStop += (Task task) =>
                                {
                                    GuildCompensationCreateNet createTask = task as GuildCompensationCreateNet;
                                    if(createTask == null)
                                    {
                                        return;
                                    }
                                    if(createTask.Ack.Result != 0)
                                    {
                                        TipWindowUITask.ShowTipWindowWithErrorCode(createTask.Ack.Result);
                                        return;
                                    }
                                    else
                                    {
                                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildCompensationIssueSucess);
                                        // On success, the refreshed record is fetched by the ack's
                                        // instance id and written into the intent under
                                        // KillRecordInfoKey. Restarting the update pipeline makes
                                        // UpdateDataCache read it back. If the lookup fails, the
                                        // pipeline still reruns with the old parameter.
                                        LogicBlockKillRecordClient lbRecordClient = ctx.GetLBKillRecord() as LogicBlockKillRecordClient;
                                        KillRecordInfo newRecord = lbRecordClient.GetKillRecordByInstanceId(createTask.Ack.InstanceId);
                                        if (newRecord != null)
                                        {
                                            UIIntentCustom intent = this.CurrentIntent as UIIntentCustom;
                                            intent.SetParam(KillRecordInfoKey, newRecord);
                                        }
                                        StartUpdatePipeLine(CurrentIntent);
                                    }
                                };
                                net.Start();
                            },
                            null);
                    }
                    break;
                case CompensationStatus.Ongoing:
                    {
                        // Pausing inside the completion callback keeps this window visible until
                        // its closing animation ends. The detail task gets CurrentIntent so it can
                        // return here.
                        PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false), true, (p, r) =>
                        {
                            Pause();

                            GuildCompensationDetailUITask.StartTask(record.m_instanceId, CurrentIntent);
                        });
                    }
                    break;
                case CompensationStatus.Closed:
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CantReissueCompensation);
                    }
                    break;
            }
        }

        /// <summary>
        /// The state check stops a second push when the layer is already in the stack. Without it,
        /// OnResume would push it again each time.
        /// </summary>
        protected void PushLayer()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        /// <summary>
        /// Called once from InitAllUIControllers, after m_mainCtrl has been confirmed. This is the
        /// only place the controller's events are connected to this task.
        /// </summary>
        protected void RegisterUIEvent()
        {
            m_mainCtrl.EventOnScrollViewClick += OnScrollViewClick;
            m_mainCtrl.EventOnBGButtonClick += OnBGButtonClick;
            m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
            m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;
            m_mainCtrl.EventOnWinnerShipIconButtonClick += OnWinnerShipIconButtonClick;
            m_mainCtrl.EventOnLosserShipIconButtonClick += OnLosserShipIconButtonClick;
            m_mainCtrl.EventOnWinnerCaptainIconButtonClick += OnWinnerCaptainIconButtonClick;
            m_mainCtrl.EventOnLosserCaptainIconButtonClick += OnLosserCaptainIconButtonClick;
            m_mainCtrl.EventOnSendLinkButtonClick += OnSendLinkButtonClick;
            m_mainCtrl.EventOnItemClick += OnLostItemClick;
            m_mainCtrl.EventOnIssueButtonClick += OnIssueButtonClick;
        }

        /// <summary>
        /// Wraps the item in a FakeLBStoreItem so that the store-item helpers and the item panel
        /// can use it. The panel shows a detail button only when the helper reports detail info.
        /// Otherwise it shows no buttons. All panel events are cleared, and only the
        /// enter-another-task event is kept, so this task pauses when the panel navigates away.
        /// </summary>
        protected void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos)
        {
            if (itemInfo == null)
            {
                return;
            }

            m_currFakeItem = new FakeLBStoreItem(itemInfo);

            string buttonShowType = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(m_currFakeItem))
            {
                buttonShowType = "NoButton";
            }

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(m_currFakeItem, m_currIntent, true, pos, buttonShowType, ItemSimpleInfoUITask.PositionType.UseInput, false);
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Only clears this task's reference. The next click on any icon therefore takes the show
        /// branch.
        /// </summary>
        protected void CloseItemSimpleInfoPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        /// <summary>
        /// Pauses this task when the item panel moves on to another task, the same way the handlers
        /// here pause before they open one.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
        }

        /// <summary>
        /// Redraws only when the notified instance is the one on screen and the kill-record store
        /// returns a record for it. The new record goes into the intent under KillRecordInfoKey,
        /// and the restarted pipeline reloads data and icons from it.
        /// </summary>
        private void OnKillRecordCompensationUpdateNtf(KillRecordCompensationUpdateNtf ntf)
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockKillRecordClient lbRecordClient = ctx.GetLBKillRecord() as LogicBlockKillRecordClient;
            KillRecordInfo newRecord = lbRecordClient.GetKillRecordByInstanceId(ntf.InstanceId);
            if (newRecord != null && m_currKillRecord.m_instanceId == ntf.InstanceId)
            {
                UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
                intent.SetParam(KillRecordInfoKey, newRecord);
                StartUpdatePipeLine(intent);
            }
        }

        /// <summary>
        /// The base class reads these two properties to load the layer and attach the controller
        /// described in the fields above.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
