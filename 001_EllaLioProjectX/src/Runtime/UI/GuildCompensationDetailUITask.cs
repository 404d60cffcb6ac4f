using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildCompensationDetailUITask : GuildUITaskBase
    {
        public enum PipelineMask
        {
            DonateSuc,
            Resume,
        }

        LossCompensation m_lossComp;
        private List<LostItem> m_sortedLostList = new List<LostItem>();
        private ulong m_lastInstanceId;
        private GuildCompensationDetailUIController m_detailCtrl = null;
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask = null;
        public const string TaskName = "GuildCompensationDetailUITask";
        public const string InstanceID = "InstanceID";

        public GuildCompensationDetailUITask(string name) : base(typeof(GuildCompensationDetailUITask).Name)
        {
        }

        public static void StartTask(ulong instanceId, UIIntent preIntent)
        {       
            UIIntentReturnable intent = new UIIntentReturnable(preIntent, TaskName);
            intent.SetParam(InstanceID, instanceId);
            UIManager.Instance.StartUITaskWithPrepare(intent, (result) => 
            {
                if (!result)
                {
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            });
        }
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            ProjectXPlayerContext playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
            ProjectXPlayerContext playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            ProjectXPlayerContext playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            var ppCtx = GetPipeLineCtx();
            ppCtx.AddUpdateMask((uint)PipelineMask.Resume);
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            ProjectXPlayerContext playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnResume(intent, onPipelineEnd);
        }


        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            base.PrepareForStartOrResume(intent, onPrepareEnd);
            UIIntentCustom curIntent = intent as UIIntentCustom;
            var instanceId = curIntent.GetStructParam<ulong>(InstanceID);
            GuildCompensationNet net = new GuildCompensationNet(instanceId);
            net.EventOnStop += delegate (Task task)
            {
                GuildCompensationNet t = task as GuildCompensationNet;
                if (t == null)
                {
                    return;
                }
                if (t.Ack.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(t.Ack.Result);
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(false);
                    }
                    return;
                }
                RefreshCompInfo(t.Ack.LossCompensation);
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(true);
                }
            };
            net.Start();
        }
        protected override bool IsNeedUpdateDataCache()
        {
            var ppCtx = GetPipeLineCtx();
            if (ppCtx.m_isInitPipeLine || ppCtx.IsNeedUpdate((uint)PipelineMask.DonateSuc))
            {
                return true;
            }
            return false;
        }
        protected override void UpdateDataCache()
        {
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            var ppCtx = GetPipeLineCtx();
            if (ppCtx.m_isInitPipeLine || m_lastInstanceId != m_lossComp.m_InstanceId)
            {
                m_lastInstanceId = m_lossComp.m_InstanceId;
                return true;
            }
            return false;
        }
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();         
            var shipInfo = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship, m_lossComp.m_winnerInfo.m_shipId);
            var shipIcon = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Ship, shipInfo);
            if(!string.IsNullOrEmpty(shipIcon))
            {
                resPathList.Add(shipIcon);
            }

            var professionIconPath = NpcUIHelper.GetNpcProfessionIconResPath(m_lossComp.m_winnerInfo.m_profession);
            if (!string.IsNullOrEmpty(professionIconPath))
            {
                resPathList.Add(professionIconPath);
            }
            var avatarIcon = CharacterUIHelper.GetSquareIconFromAvatarId(m_lossComp.m_winnerInfo.m_playerAvatarId);
            resPathList.Add(avatarIcon);


            shipInfo = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Ship, m_lossComp.m_loserInfo.m_shipId);
            shipIcon = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Ship, shipInfo);
            if (!string.IsNullOrEmpty(shipIcon))
            {
                resPathList.Add(shipIcon);
            }

            professionIconPath = NpcUIHelper.GetNpcProfessionIconResPath(m_lossComp.m_loserInfo.m_profession);
            if (!string.IsNullOrEmpty(professionIconPath))
            {
                resPathList.Add(professionIconPath);
            }
            avatarIcon = CharacterUIHelper.GetSquareIconFromAvatarId(m_lossComp.m_loserInfo.m_playerAvatarId);
            resPathList.Add(avatarIcon);

            for (int i = 0; i < m_lossComp.m_lostItemList.Count; i++)
            {
                var itemInfo = m_lossComp.m_lostItemList[i].m_item.m_item;
                var itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_itemType, itemInfo.m_id);
                string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(itemInfo.m_itemType, itemConfig);
                if (!string.IsNullOrEmpty(iconPath))
                {
                    resPathList.Add(iconPath);
                }
            }
            StoreItemUIHelper.CollectCurrecyIconResPath(resPathList);
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            return resPathList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
        }
        private void AutomationInitUIControllers()
        {
            if (m_uiCtrlArray.Length >= 1)
            {
                m_detailCtrl = m_uiCtrlArray[0] as GuildCompensationDetailUIController;
            }
            if (m_detailCtrl != null)
            {
                m_detailCtrl.SetButtonClickListener("RefuseButton", OnRefuseButtonClick);
                m_detailCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_detailCtrl.SetButtonClickListener("CompensationButton", OnDonateAllBtnClick);
                m_detailCtrl.EventOnDonateAllConfirmClick += OnDonateAllConfirmClick;
                m_detailCtrl.EventOnDonateSingleConfirmClick += OnDonateSingleConfirmClick;
                m_detailCtrl.EventOnDonateBtnClick += OnDonateBtnClick;
                m_detailCtrl.EventOnCommonIconClick += OnCommonIconClick;
                m_detailCtrl.EventOnCaptionIconClick += OnCaptionIconClick;
                m_detailCtrl.EventOnAddCurrencyBtnClick += OnAddCurrencyBtnClick;
            }
        }

        protected override void UpdateView()
        {
            m_detailCtrl.UpdateView(m_lossComp, m_sortedLostList, m_dynamicResCacheDict);

            var ppCtx = GetPipeLineCtx();
            if (ppCtx.m_isInitPipeLine || ppCtx.IsNeedUpdate((uint)PipelineMask.Resume))
            {
                var process = m_detailCtrl.GetProcess(true, false);
                PlayUIProcess(process, true);
            }
        }

        protected override void PostUpdateView()
        {
        }

        private void OnRefuseButtonClick(UIControllerBase controllerBase)
        {
            string content = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RefuseGuildCompensationTip);
            MsgBoxUITask.ShowMsgBox(content, () =>
            {
                GuildCompensationCloseNet net = new GuildCompensationCloseNet(m_lossComp.m_InstanceId);
                net.EventOnStop += delegate (Task task)
                {
                    GuildCompensationCloseNet t = task as GuildCompensationCloseNet;
                    if (t == null)
                    {
                        return;
                    }
                    if (t.Ack.Result != (int)ErrorCodes.OK)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(t.Ack.Result);
                        return;
                    }
                    OnBackButtonClick(null);
                };
                net.Start();
            });
        }

        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            var process = m_detailCtrl.GetProcess(false, false);           
            PlayUIProcess(process, true, (p,r) =>
            {
                Pause();
                UIIntentReturnable curIntent =  CurrentIntent as UIIntentReturnable;
                if (curIntent.PrevTaskIntent.TargetTaskName == "GuildCompensationUITask")
                {
                    UIManager.Instance.ReturnUITaskWithPrepare(curIntent.PrevTaskIntent, (ret) =>
                    {
                        if (!ret)
                        {
                            UIManager.Instance.StartUITask(CurrentIntent);
                        }
                    });
                }
                else
                {
                    UIManager.Instance.ReturnUITask(curIntent.PrevTaskIntent);
                }
            }, false);
        }

        private void OnDonateAllBtnClick(UIControllerBase ctrl)
        {
            GuildItemStoreInfoReqNetTask task = new GuildItemStoreInfoReqNetTask(false);
            task.EventOnStop += (Task t) =>
            {
                GuildItemStoreInfoReqNetTask storeInfo = t as GuildItemStoreInfoReqNetTask;
                if (storeInfo == null)
                {
                    return;
                }
                if (storeInfo.m_result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(storeInfo.m_result);
                    return;
                }
                m_detailCtrl.ShowDonateList(m_sortedLostList);
            };
            task.Start();
        }       

        private void OnDonateAllConfirmClick()
        {
            GuildCompensationConfirmNet net = new GuildCompensationConfirmNet(m_lossComp.m_InstanceId);
            net.EventOnStop += delegate (Task t)
            {
                GuildCompensationConfirmNet task = t as GuildCompensationConfirmNet;
                if (task == null)
                {
                    return;
                }
                if (task.Ack.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task.Ack.Result);
                    return;
                }
                RefreshCompInfo(task.Ack.Compensation);
                m_detailCtrl.CloseDonateList();
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildComepsationSucess);
                var ppCtx = GetPipeLineCtx();
                ppCtx.AddUpdateMask((uint)PipelineMask.DonateSuc);
                StartUpdatePipeLine(CurrentIntent);
            };
            net.Start();
        }

        private void OnDonateSingleConfirmClick(LostItem item)
        {
            int itemIndex = m_lossComp.m_lostItemList.IndexOf(item);
            if (itemIndex < 0)
            {
                Debug.LogError("Get lost item failed, item id:" + item.m_item.m_item.m_id);
                return;
            }
            GuildCompensationDonateNet net = new GuildCompensationDonateNet(m_lossComp.m_InstanceId, itemIndex, m_lossComp);
            net.EventOnStop += delegate (Task t)
            {
                GuildCompensationDonateNet task = t as GuildCompensationDonateNet;
                if (task == null)
                {
                    return;
                }
                if (task.Ack.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task.Ack.Result);
                    return;
                }
                RefreshCompInfo(task.Ack.Compensation);
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_PlayerCompensationSucess);
                var ppCtx = GetPipeLineCtx();
                ppCtx.AddUpdateMask((uint)PipelineMask.DonateSuc);
                StartUpdatePipeLine(CurrentIntent);
            };
            net.Start();
        }

        private void OnDonateBtnClick(LostItem item)
        {
            LostItem lostItem = item;
            var palyerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient itemStore = palyerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            var sInfo = lostItem.m_item.m_item;
            var itemInfo = itemStore.GetMSStoreItemById(sInfo.m_itemType, sInfo.m_id, sInfo.m_isBind);
            int count = itemInfo == null ? 0 : itemInfo.GetItemCount();
            if (lostItem.m_compensationStatus == ItemCompensationStatus.CompensationDone)
            {
                return;
            }
            if (count < sInfo.m_count)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CompensationGoodsNotEnough);
                return;
            }
            if (m_lossComp.m_userId == palyerCtx.m_gameUserId)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CantDonatToSelf);
                return;
            }
            m_detailCtrl.ShowDonateHintPanel(item);
        }

        private void OnAddCurrencyBtnClick(CurrencyType currencyType)
        {
            var process = m_detailCtrl.GetProcess(false, false);
            PlayUIProcess(process, true, (pre, result) =>
            {
                CommonUITaskHelper.ToAddCurrency(currencyType, CurrentIntent, (ret) =>
                {
                    if (ret)
                    {
                        Pause();
                    }
                });
            }, false);
        }

        private void OnCaptionIconClick(bool isWinner, UIControllerBase ctrl, LossCompensation comp)
        {
            if (IsUIInputEnable == false) return;
            var curPlayer = isWinner ? comp.m_winnerInfo : comp.m_loserInfo;
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext.m_gameUserId != curPlayer.m_playerGameUserId)
            {
                ProPlayerSimplestInfo playerInfo = new ProPlayerSimplestInfo();
                playerInfo.PlayerGameUserId = curPlayer.m_playerGameUserId;
                playerInfo.Name = curPlayer.m_playerName;
                playerInfo.AvatarId = curPlayer.m_playerAvatarId;
                playerInfo.Level = curPlayer.m_level;

                Vector3[] outCorners = new Vector3[4];
                (ctrl.transform as RectTransform).GetWorldCorners(outCorners);

                Vector2 scale = new Vector2(Mathf.Abs(outCorners[2].x - outCorners[0].x), Mathf.Abs(outCorners[2].y - outCorners[0].y));
                Vector3 pos = new Vector3(ctrl.transform.position.x + scale.x / 2, ctrl.transform.position.y, ctrl.transform.position.z);
                var task = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByChatPanel", playerInfo, pos, scale, 20, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Right, m_currIntent);
                if (task != null)
                {
                    RegisterCharacterSimpleInfoEvent(task);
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

        private void OnCommonIconClick(UIControllerBase ctrl)
        {
            Debug.LogError("ClickCommonIcon");
            if (IsUIInputEnable == false)
                return;

            CommonItemIconUIController iconCtrl = ctrl as CommonItemIconUIController;
            LostItem iteminfo = iconCtrl.ItemData as LostItem;
            FakeLBStoreItem itemData = null;
            if (iteminfo != null)
            {
                var itemInfo = iteminfo.m_item.m_item;
                itemData = new FakeLBStoreItem(itemInfo.m_itemType, itemInfo.m_id, itemInfo.m_isBind,itemInfo.m_isFreezing,itemInfo.m_count);
            }
            else
            {
                var itemInfo = iconCtrl.ItemData as KillRecordOpponentInfo;
                itemData = new FakeLBStoreItem(StoreItemType.StoreItemType_Ship, itemInfo.m_shipId, true,false,1);
            }

            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemData.GetItemType(), itemData.GetConfgId()))
            {
                CloseItemSimpleInfoPanel();
                return;
            }
            var iconSize = CommonUIUtil.GetRectTransformWorldSize(iconCtrl.transform as RectTransform);
            var pos = iconCtrl.transform.position;
            float centerY = m_detailCtrl.ItemDummy.position.y;
            Vector3 detailPos = new Vector3(pos.x + iconSize.x * 0.5f, centerY, pos.z);
            ShowItemSimpleInfoPanel(itemData, detailPos, ItemSimpleInfoUITask.PositionType.OnRight);            

        }

        private void ShowItemSimpleInfoPanel(FakeLBStoreItem itemInfo, Vector3 pos, ItemSimpleInfoUITask.PositionType posType)
        {
            if (itemInfo == null)
                return;
            var itemType = itemInfo.GetItemType();
            var configInfo = itemInfo.GetConfigInfo<object>();
            string mode = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemType, configInfo))
            {
                mode = "NoButton";
            }
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(itemInfo, m_currIntent, true, pos, mode, posType);
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += (str) =>
                {
                    m_itemSimpleInfoUITask = null;
                    this.Pause();
                };
            }
        }

        private void CloseItemSimpleInfoPanel()
        {
            m_itemSimpleInfoUITask = null;
        }

        protected void OnWinnerCaptainIconButtonClick(UIControllerBase uCtrl, KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnWinnerCaptainIconButtonClick");
            if (IsUIInputEnable == false)
                return;

            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext.m_gameUserId != recordInfo.m_winnerInfo.m_playerGameUserId)
            {
                ProPlayerSimplestInfo playerInfo = new ProPlayerSimplestInfo();
                playerInfo.PlayerGameUserId = recordInfo.m_winnerInfo.m_playerGameUserId;
                playerInfo.Name = recordInfo.m_winnerInfo.m_playerName;
                playerInfo.AvatarId = recordInfo.m_winnerInfo.m_playerAvatarId;
                playerInfo.Level = recordInfo.m_winnerInfo.m_level;

                Vector3[] outCorners = new Vector3[4];
                (uCtrl.transform as RectTransform).GetWorldCorners(outCorners);

                Vector2 scale = new Vector2(Mathf.Abs(outCorners[2].x - outCorners[0].x), Mathf.Abs(outCorners[2].y - outCorners[0].y));
                Vector3 pos = new Vector3(uCtrl.transform.position.x + scale.x / 2, uCtrl.transform.position.y, uCtrl.transform.position.z);
                var task = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByChatPanel", playerInfo, pos, scale, 20, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Right, m_currIntent);
                if (task != null)
                {
                    RegisterCharacterSimpleInfoEvent(task);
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

        protected void OnLosserCaptainIconButtonClick(UIControllerBase uCtrl, KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordDetailInfoUITask::OnLosserCaptainIconButtonClick");
            if (IsUIInputEnable == false)
                return;

            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext.m_gameUserId != recordInfo.m_losserInfo.m_playerGameUserId)
            {
                ProPlayerSimplestInfo playerInfo = new ProPlayerSimplestInfo();
                playerInfo.PlayerGameUserId = recordInfo.m_losserInfo.m_playerGameUserId;
                playerInfo.Name = recordInfo.m_losserInfo.m_playerName;
                playerInfo.AvatarId = recordInfo.m_losserInfo.m_playerAvatarId;
                playerInfo.Level = recordInfo.m_losserInfo.m_level;

                Vector3[] outCorners = new Vector3[4];
                (uCtrl.transform as RectTransform).GetWorldCorners(outCorners);

                Vector2 scale = new Vector2(Mathf.Abs(outCorners[2].x - outCorners[0].x), Mathf.Abs(outCorners[2].y - outCorners[0].y));
                Vector3 pos = new Vector3(uCtrl.transform.position.x + scale.x / 2, uCtrl.transform.position.y, uCtrl.transform.position.z);
                var task = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByChatPanel", playerInfo, pos, scale, 20, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Right, m_currIntent);
                if (task != null)
                {
                    RegisterCharacterSimpleInfoEvent(task);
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

        private void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (IsUIInputEnable == false)
                return;

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx.m_playerName == playerInfo.Name)
            {
                this.Pause();
                UIIntentReturnable curIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                UIManager.Instance.StartUITask(curIntent, true);
            }
            else
            {
                CharactorObserveReqNetTas task = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
                task.EventOnStop += (Task returnTask) =>
                {
                    CharactorObserveReqNetTas charactorObserveTask = returnTask as CharactorObserveReqNetTas;
                    if (charactorObserveTask.IsNetworkError == true)
                        return;

                    int result = charactorObserveTask.m_ackResult;
                    if (result == (int)ErrorCodes.OK)
                    {
                        this.Pause();
                        CharactorObserverAck ack = charactorObserveTask.m_charactorObserverAckInfo;
						
                        UIIntentReturnable curIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                        curIntent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, ack);
                        UIManager.Instance.StartUITask(curIntent, true);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                    }
                };
                task.Start();
            }
        }

        private void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (IsUIInputEnable == false)
                return;

            this.Pause();
            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        private void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (IsUIInputEnable == false)
                return;

            UIIntentCustom curIntent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            curIntent.SetParam("PlayerName", playerInfo.Name);
            curIntent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);
            UIManager.Instance.StartUITask(curIntent);

        }

        private int CompareLostItem(LostItem lhs, LostItem rhs, Dictionary<StoreItemType, int> sortDic)
        {
            if (lhs == null)
            {
                return 1;
            }
            if (rhs == null)
            {
                return -1;
            }
            var ltype = sortDic[lhs.m_item.m_item.m_itemType];
            var rtype = sortDic[rhs.m_item.m_item.m_itemType];
            if (ltype > rtype)
            {
                return 1;
            }
            if (ltype < rtype)
            {
                return -1;
            }
            if (lhs.m_item.m_item.m_itemType != StoreItemType.StoreItemType_Equip)
            {
                if (lhs.m_item.m_item.m_id > rhs.m_item.m_item.m_id)
                {
                    return 1;
                }
                else if (lhs.m_item.m_item.m_id == rhs.m_item.m_item.m_id)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            var lEquip = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(lhs.m_item.m_item.m_id);
            var rEquip = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(rhs.m_item.m_item.m_id);
            if (lEquip.Category > EquipCategory.EquipCategory_LimitTypeSplitLine && rEquip.Category < EquipCategory.EquipCategory_LimitTypeSplitLine)
            {
                return 1;
            }
            if (lEquip.Category < EquipCategory.EquipCategory_LimitTypeSplitLine && rEquip.Category > EquipCategory.EquipCategory_LimitTypeSplitLine)
            {
                return -1;
            }
            if (lEquip.ID > rEquip.ID)
            {
                return 1;
            }
            else if (lEquip.ID == rEquip.ID)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        private void RefreshCompInfo(ProLossCompensation loss)
        {
            m_lossComp = CommonLogicUtil.Convert2LossCompensation(loss);
            Dictionary<StoreItemType, int> sortDic = new Dictionary<StoreItemType, int>()
            {
                {StoreItemType.StoreItemType_Ship, 1},
                {StoreItemType.StoreItemType_Weapon, 2},
                {StoreItemType.StoreItemType_Equip, 3},
                {StoreItemType.StoreItemType_DroneAmmo, 4},
                {StoreItemType.StoreItemType_MissileAmmo, 4},
                {StoreItemType.StoreItemType_NormalAmmo, 4}
            };
            m_sortedLostList.Clear();
            foreach (var item in m_lossComp.m_lostItemList)
            {
                if(item.m_compensationStatus != default(ItemCompensationStatus))
                {
                    m_sortedLostList.Add(item);
                }
            }
            m_sortedLostList.Sort((lhs, rhs) => { return CompareLostItem(lhs, rhs, sortDic); });
        }

        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc { m_layerName = "GuildCompensationDetailLayer", m_layerResPath = "GuildCompensation/GuildDonateDetailWindow/GuildDonateDetailWindowPrefab", m_isUILayer = true },
        };

        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                UIControllerName = "GuildCompensationDetailUIController",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildCompensationDetailUIController"),
                UIPrefabResPath = "GuildCompensation/GuildDonateDetailWindow/GuildDonateDetailWindowPrefab",
                IsPrefabResident = false,
            },

        };
    }
}
