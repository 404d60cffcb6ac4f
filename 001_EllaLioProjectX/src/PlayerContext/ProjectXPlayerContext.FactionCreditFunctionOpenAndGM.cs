/*
 * Handles the client side of several server round trips for the player context: faction credit
 * updates and reward claims, wing ship enable and disable, function-open state and panel-open
 * requests, and GM commands and diagnostics. Each Send method builds a protocol request, hands it
 * to m_networkClient.SendMessage and returns whether that hand-off succeeded, so true does not
 * mean the server accepted it. The matching On handlers receive the replies later, log them, write
 * successful results into the logic blocks and data sections, and raise a public event so UI
 * listeners learn the outcome. Handlers that check a Result treat 0 as success.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using UnityEngine.UI;
using EllaLio.Utils;
using EllaLio.ProjectX.Runtime.UI;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient,
    IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider,
    ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Writes the change into the faction logic block before raising the event, so listeners
        /// reading faction state inside the callback already see the new credit. The event passes
        /// AddCreditValue as a float, matching its Action&lt;int, float&gt; signature.
        /// </summary>
        private void OnFactionCreditModifyNtf(FactionCreditModifyNtf msg)
        {
            Debug.Log(string.Format("OnFactionCreditModifyNtf FactionId={0} AddCreditValue={1}", msg.FactionId, msg.AddCreditValue));
            m_lbFaction.ModifyFactionCredit(msg.FactionId, msg.AddCreditValue);
            EventOnFactionCreditModifyNtf?.Invoke(msg.FactionId, msg.AddCreditValue);
        }

        private void OnFactionWeeklyRefreshNtf(FactionWeeklyRefreshNtf msg)
        {
            Debug.Log("OnFactionWeeklyRefreshNtf");
            // The refresh notification carries no fields of its own, so the quest block is simply
            // told to update with the arguments 0 and null.
            m_lbFactionCreditQuest.OnFactionInfoUpdate(0, null);
        }

        /// <summary>
        /// On success, granted items and currencies are applied before the quest block records the
        /// claim, so inventory and currency already show the reward when the claim is marked. The
        /// event is raised in both branches, so listeners must check the result code; on failure Id
        /// and GrandFaction are still taken from the ack as sent.
        /// </summary>
        private void OnFactionCreditQuestWeeklyRewardAck(FactionCreditQuestWeeklyRewardAck ack)
        {
            Debug.Log(string.Format("OnFactionCreditQuestWeeklyRewardAck Result = {0}, Id = {1}, GrandFaction = {2}", ack.Result, ack.Id, ack.GrandFaction));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnFactionCreditQuestWeeklyRewardAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                foreach (var item in ack.UpdateItem)
                {
                    // Each granted item is merged into the item store with the GetNewItem reason.
                    m_lbItemStore.UpdateItemByStoreItemInfo(item.Convert2StoreItemUpdateInfo(), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
                foreach (var currency in ack.UpdateCurrency)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(currency.Convert2CurrencyUpdateInfo());
                }
                m_lbFactionCreditQuest.OnGetFactionCreditQuestWeeklyReward(ack.Id, (GrandFaction)ack.GrandFaction);
            }

            EventOnFactionCreditQuestWeeklyReward?.Invoke(ack.Result, ack.Id, (GrandFaction)ack.GrandFaction);
        }

        /// <summary>
        /// Follows the same order as the weekly reward handler (items, then currencies, then the
        /// quest block), but records a level reward through OnGetFactionCreditLevelReward.
        /// </summary>
        private void OnFactionCreditLevelRewardAck(FactionCreditLevelRewardAck ack)
        {
            Debug.Log(string.Format("OnFactionCreditQuestWeeklyRewardAck Result = {0}, Id = {1}, GrandFaction = {2}", ack.Result, ack.Id, ack.GrandFaction));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnFactionCreditQuestWeeklyRewardAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                foreach (var item in ack.UpdateItem)
                {
                    m_lbItemStore.UpdateItemByStoreItemInfo(item.Convert2StoreItemUpdateInfo(), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
                foreach (var currency in ack.UpdateCurrency)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(currency.Convert2CurrencyUpdateInfo());
                }
                m_lbFactionCreditQuest.OnGetFactionCreditLevelReward(ack.Id, (GrandFaction)ack.GrandFaction, ack.Id);
            }
            // Raised for every ack, success or failure, with the raw result code.
            EventOnFactionCreditLevelRewar?.Invoke(ack.Result, ack.Id, (GrandFaction)ack.GrandFaction);
        }
        /// <summary>
        /// Listeners receive the faction id and the added credit amount.
        /// </summary>
        public event Action<int, float> EventOnFactionCreditModifyNtf;
        /// <summary>
        /// Listeners receive the result code, the reward id and the grand faction.
        /// </summary>
        public event Action<int, int, GrandFaction> EventOnFactionCreditQuestWeeklyReward;
        public event Action<int, int, GrandFaction> EventOnFactionCreditLevelRewar;
        /// <summary>
        /// Only sends the request; the wing ship is enabled when OnFightWingShipEnableAck arrives
        /// with result 0. A failed send is logged and returns false.
        /// </summary>
        public bool SendFightWingShipEnableReq()
        {
            var req = new FightWingShipEableReq();
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendFightWingShipEnableReq fail");
                return false;
            }
            return true;
        }

        public bool SendFightWingShipDisableReq()
        {
            var req = new FightWingShipDisableReq();
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendFightWingShipDisableReq fail");
                return false;
            }
            return true;
        }
        /// <summary>
        /// On success, the self ship's wing ship control is cast to the client control type and
        /// enabled. The event fires with the result code whether or not the change was applied.
        /// </summary>
        private void OnFightWingShipEnableAck(FightWingShipEableAck ack)
        {
            Debug.Log(string.Format("OnFightWingShipEnableAck msg.Result == {0}", ack.Result));
            if (ack.Result == 0)
            {
                (SelfShip.GetLBWingShipCtrl() as LogicBlockShipCompWingShipCtrlClient).WingShipEnable();
            }
            EventOnFightWingShipEnableAck?.Invoke(ack.Result);
        }
        /// <summary>
        /// Mirrors the enable handler: disables the wing ship only on result 0, and always raises
        /// the event.
        /// </summary>
        private void OnFightWingShipDisableAck(FightWingShipDisableAck ack)
        {
            Debug.Log(string.Format("OnFightWingShipDisableAck msg.Result == {0}", ack.Result));
            if (ack.Result == 0)
            {
                (SelfShip.GetLBWingShipCtrl() as LogicBlockShipCompWingShipCtrlClient).WingShipDisable();
            }
            EventOnFightWingShipDisableAck?.Invoke(ack.Result);
        }
        public event Action<int> EventOnFightWingShipEnableAck;
        public event Action<int> EventOnFightWingShipDisableAck;
        /// <summary>
        /// The enum is sent as its int value. Unlike the other Send methods here, a failed send is
        /// returned without a log line.
        /// </summary>
        public bool SendFunctionOpenAnimationEndReq(SystemFuncType systemFuncType)
        {
            var req = new FunctionOpenAnimationEndReq();
            req.FunctionType = (int)systemFuncType;
            return m_networkClient.SendMessage(req);
        }

        /// <summary>
        /// The reply is handled by OnPlayerUserInfoOpenAck, which only forwards the result code
        /// through EventOnPlayerUserInfoOpenAck.
        /// </summary>
        public bool SendPlayerUserInfoOpenReq()
        {
            var req = new PlayerUserInfoOpenReq();
            if(m_networkClient.SendMessage(req))
            {
                return true;
            }
            else
            {
                Debug.LogError("SendMessage send PlayerUserInfoOpenReq fail");
                return false;
            }
        }

        public bool SendPlayerLoginActivityOpenReq()
        {
            var req = new PlayerLoginActivityOpenReq();
            if(m_networkClient.SendMessage(req))
            {
                return true;
            }
            else
            {
                Debug.LogError("SendMessage send PlayerLoginActivityOpenReq fail");
                return false;
            }
        }

        public bool SendPlayerQuestionnaireOpenReq()
        {
            var req = new PlayerQuestionnaireOpenReq();
            if (m_networkClient.SendMessage(req))
            {
                return true;
            }
            else
            {
                Debug.LogError("SendMessage send PlayerQuestionnaireOpenReq fail");
                return false;
            }
        }

        /// <summary>
        /// Initializes the function-open data section from the full state in the notification; the
        /// version is only logged.
        /// </summary>
        private void OnDSFunctionOpenStateNtf(DSFunctionOpenStateNtf msg)
        {
            Debug.Log(string.Format("OnDSFunctionOpenStateNtf version {0}", msg.Version));
            m_dsFunctionOpenState.InitDataSectionFunctionOpenState(msg);
        }

        /// <summary>
        /// Marks the function as open without checking any result and raises no event, unlike the
        /// animation-end ack below.
        /// </summary>
        public void OnFunctionOpenStateUpdateAck(FunctionOpenStateUpdateAck msg)
        {
            Debug.Log(string.Format("OnFunctionOpenStateUpdateAck msg.FunctionType:{0}", msg.FunctionType));
            m_lbFunctionOpenState.SetFunctionOpenState((SystemFuncType)msg.FunctionType, true);
        }

        /// <summary>
        /// Completes the round trip started by SendFunctionOpenAnimationEndReq: the animation-end
        /// flag is set first, then the event passes on the raw int function type.
        /// </summary>
        public void OnFunctionOpenAnimationEndAck(FunctionOpenAnimationEndAck msg)
        {
            Debug.Log(string.Format("OnFunctionOpenAnimationEndAck msg.FunctionType:{0}", msg.FunctionType));
            m_lbFunctionOpenState.SetFunctionOpenAnimationEnd((SystemFuncType)msg.FunctionType, true);
            EventOnFunctionOpenAnimationEndAck?.Invoke(msg.FunctionType);
        }

        public void OnPlayerUserInfoOpenAck(PlayerUserInfoOpenAck msg)
        {
            Debug.Log(string.Format("PlayerUserInfoOpenAck msg.result:{0}", msg.Result));
            EventOnPlayerUserInfoOpenAck?.Invoke(msg.Result);
        }

        public void OnPlayerLoginActivityOpenAck(PlayerLoginActivityOpenAck msg)
        {
            Debug.Log(string.Format("PlayerLoginActivityOpenAck msg.result:{0}", msg.Result));
            EventOnPlayerLoginActivityOpenAck?.Invoke(msg.Result);
        }

        public void OnPlayerQuestionnaireOpenAck(PlayerQuestionnaireOpenAck msg)
        {
            Debug.Log(string.Format("PlayerQuestionnaireOpenAck msg.result:{0}", msg.Result));
            EventOnPlayerQuestionnaireOpenAck?.Invoke(msg.Result);
        }

        public event Action<int> EventOnFunctionOpenAnimationEndAck;
        public event Action<int> EventOnPlayerUserInfoOpenAck;
        public event Action<int> EventOnPlayerLoginActivityOpenAck;
        public event Action<int> EventOnPlayerQuestionnaireOpenAck;

        /// <summary>
        /// The whole command text is put unchanged into CmdParameterList; the outcome arrives in
        /// OnGMAck.
        /// </summary>
        public bool SendGMReq(string sendMsg)
        {
            // 服务器GM
            var req = new GMClientProtocolReq()
            {
                CmdParameterList = sendMsg,
            };

            var retValue = m_networkClient.SendMessage(req);
            return retValue;
        }

        /// <summary>
        /// On failure, logs the error code and shows a failure tip. On success, shows a success
        /// tip, then scans the parameter list in the ack for GMClearCompletedQuest, matched
        /// case-insensitively. When it is found, the processing and waiting quest lists are cleared
        /// in both the logic block and the data section, the data section's completion set is
        /// cleared, and every quest signal is removed.
        /// </summary>
        protected void OnGMAck(GMClientProtocolAck msg)
        {
            if (msg.Result != 0)
            {
                UnityEngine.Debug.LogError("GameManagerProtocolAck failed,errorCode = " + msg.Result);
                TipWindowUITask.ShowTipWindow("操作失败");
            }
            else
            {
                TipWindowUITask.ShowTipWindow("操作成功");
                foreach (var parameter in msg.CmdParameterList)
                {
                    if (string.Equals(parameter, "GMClearCompletedQuest", StringComparison.OrdinalIgnoreCase))
                    {
                        // LBQuest
                        m_lbQuest.GetProcessingQuestList().Clear();
                        m_lbQuest.GetQuestWaitForAcceptList().Clear();
                        
                        // DSQuest
                        m_dsQuest.m_questProcessingList.Clear();
                        m_dsQuest.m_questWaitForAcceptList.Clear();
                        // Only the data section keeps a completion set, so it has no logic-block
                        // counterpart to clear.
                        m_dsQuest.m_questCompletionSet.Clear();

                        // LBQuestSignal
                        var keys = new List<ulong>(m_lbSignal.GetSignalDict().Keys);
                        foreach (var key in keys)
                        {
                            m_lbSignal.RemoveSignalByInstanceId(key);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Passes only the quest id to the quest block, which performs the state change.
        /// </summary>
        protected void OnQuestGMSetUnaccept2CompleteNtf(QuestGMSetUnaccept2CompleteNtf msg)
        {
            m_lbQuest.OnGMSetUnaccept2Complete(msg.QuestId);
        }

        /// <summary>
        /// The player's property value is always logged. The weapon and equipment breakdown that
        /// follows is logged only while the character is in space; otherwise the handler returns
        /// early.
        /// </summary>
        protected void OnGameManagerPropertiesValueNtf(GMClientPropertiesValueNtf msg)
        {
            Debug.LogWarning(string.Format("服务器{0}属性（id={1}）值为：{2}",(PropertiesId)msg.PropertyId, msg.PropertyId, msg.PropertyValueForPlayer));
            if (!m_lbCharacter.IsInSpace())
            {
                return;
            }
            Debug.LogWarning(string.Format("服务器默认武器{0}属性（id={1}）值为：{2}", (PropertiesId)msg.PropertyId, msg.PropertyId, msg.PropertyValueForNormalAttack));
            // Builds the high-slot values into one string, each followed by two spaces. For
            // example, values 5 and 8 give "5  8  ".
            string tmp0 = string.Empty;
            foreach (var index in msg.PropertyValueForHightSlot)
            {
                tmp0 = tmp0 + index + "  ";
            }
            Debug.LogWarning(string.Format("服务器高槽武器、可使用装备{0}属性（id={1}）值为：{2}", (PropertiesId)msg.PropertyId, msg.PropertyId, tmp0));
            Debug.LogWarning(string.Format("服务器超级武器、装备{0}属性（id={1}）值为：{2}", (PropertiesId)msg.PropertyId, msg.PropertyId, msg.PropertyValueForSuperWeapon));
            Debug.LogWarning(string.Format("服务器战术装备{0}属性（id={1}）值为：{2}", (PropertiesId)msg.PropertyId, msg.PropertyId, msg.PropertyValueForTacticalEquip));
        }

        /// <summary>
        /// The server sends the ship properties as preformatted text, which is logged as it is.
        /// </summary>
        protected void OnGMClientShipValueNtf(GMClientShipValueNtf msg)
        {
            Debug.Log(string.Format("服务器飞船属性 ：\n{0}", msg.ResultStr));
        }

        /// <summary>
        /// The infection state arrives as preformatted text and is only logged.
        /// </summary>
        protected void OnGMClientSolarSystemInfectStateNtf(GMClientSolarSystemInfectStateNtf msg)
        {
            Debug.Log(string.Format("星系感染情况 ：\n{0}", msg.ResultStr));
        }

        /// <summary>
        /// Logs before sending and again if the send fails, then returns the send result unchanged.
        /// </summary>
        public bool SendGuildAndSelfDynamicInfoReq()
        {
            Debug.Log(string.Format("SendGuildAndSelfDynamicInfoReq"));
            var req = new GuildAndSelfDynamicInfoReq();
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendGuildAndSelfDynamicInfoReq fail");
            }
            return ret;
        }

    }
}
