/*
 * Client-side player context logic that sends battle pass, black market and chat requests to the
 * server and applies the server's replies and notifications. Each Send method builds one protocol
 * message and hands it to the shared network client; it returns false and logs an error if
 * SendMessage refuses it. Each Ack handler applies item, ship item and currency changes to the
 * battle pass, item store and character logic blocks only when Result is 0. It then raises its
 * event with the raw result code either way, so listeners also see failures. Notifications pass
 * their data straight to the battle pass blocks.
 */
namespace EllaLio.ProjectX.PlayerContext
{
    using EllaLio.ZendaNex.Runtime.PlayerContext;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.Protocol;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    /// <summary>
    /// 项目X的玩家总逻辑
    /// 由各个逻辑块组合而成:
    /// LBCharacter  -- 角色
    /// </summary>
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        public event Action<int> EventOnAuctionItemOnShelveAck;

        public event Action<int> EventOnAuctionItemUnShelveAck;

        public event Action<int> EventOnAuctionItemCallBackAck;

        /// <summary>
        /// Unlike the other auction events, which carry only an int, this one passes the whole
        /// AuctionItemBuyAck to listeners.
        /// </summary>
        public event Action<AuctionItemBuyAck> EventOnAuctionItemBuyAck;

        /// <summary>
        /// 从Proto数据结构中初始化该接口的实现类的现有字段
        /// </summary>
        /// <param name="proInfo">Proto数据结构</param>
        protected void InitPlayerBasicStaticInfo(ProPlayerBasicStaticInfo proInfo)
        {
            // Copies the static profile from the proto message into fields that the rest of the
            // class reads.
            m_playerName = proInfo.CharactorPlayerName;
            m_gameUserId = proInfo.GameUserId;
            m_platformAuthId = proInfo.PlatformAuthId;
            // The proto integers are cast straight to the enums with no range check, so an unknown
            // value becomes an enum value with no named member instead of an error.
            m_gender = (GenderType) proInfo.Gender;
            m_age = (ushort) proInfo.Age;
            m_motherLand = (GrandFaction) proInfo.MotherLand;
            m_profession = (ProfessionType) proInfo.Profession;
            // An AvatarId of 0 is replaced by 1, so proto 0 gives 1 and proto 7 stays 7.
            m_avatarId = (proInfo.AvatarId != 0) ? proInfo.AvatarId : 1;
            // The proto times are tick counts passed to DateTime(long), so the resulting DateTime
            // has an Unspecified Kind.
            m_nextDailyRefreshTime = new DateTime(proInfo.NextDailyRefreshTime);
            m_nextWeeklyRefreshTime = new DateTime(proInfo.NextWeeklyRefreshTime);
            m_createTime = new DateTime(proInfo.CreateTime);
            // ToUniversalTime treats an Unspecified time as local, so the UTC value depends on the
            // device time zone. For example, 10:00 read in UTC+8 becomes 02:00 UTC.
            m_createTimeUtc = m_createTime.ToUniversalTime();
            m_disconnectTimeoutTime = proInfo.DisconnectTimeoutTime;
        }

        public string PlatformAuthId
        {
            get
            {
                return this.m_platformAuthId;
            }
            set
            {
                this.m_platformAuthId = value;
            }
        }

        /// <summary>
        /// A true result only means SendMessage accepted the request. The server's outcome arrives
        /// later in OnBattlePassRmbUpgradeAck, which echoes IsPackage back.
        /// </summary>
        public bool SendBattlePassRmbUpgradeReq(bool isPackage)
        {
            Debug.Log(string.Format("SendMessage RmbUpgradeReq {0}", isPackage));
            BattlePassRmbUpgradeReq content = new BattlePassRmbUpgradeReq
            {
                IsPackage = isPackage
            };
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send BattlePassRmbUpgradeReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The reply goes to OnBattlePassRewardBalanceAck, which passes Level and IsUpgradedReward
        /// back to the battle pass block to mark that reward as claimed.
        /// </summary>
        public bool SendBattlePassRewardBalanceReq(int level, bool isUpgradeReward)
        {
            BattlePassRewardBalanceReq content = new BattlePassRewardBalanceReq
            {
                Level = level,
                IsUpgradedReward = isUpgradeReward
            };
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send BattlePassRmbUpgradeReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The request carries no fields. The server's reply lists every granted item and currency
        /// change, which OnBattlePassAllLevelRewardBalanceAck applies.
        /// </summary>
        public bool SendBattlePassAllRewardBalanceReq()
        {
            if (!base.m_networkClient.SendMessage(new BattlePassAllLevelRewardBalanceReq()))
            {
                Debug.LogError("SendMessage send SendBattlePassAllRewardBalanceReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The reply is handled by OnBattlePassLevelPurchaseAck, which raises the level using the
        /// BuyLevel echoed in the ack.
        /// </summary>
        public bool SendBattlePassLevelPurchaseReq(int buyLevel)
        {
            BattlePassLevelPurchaseReq content = new BattlePassLevelPurchaseReq
            {
                BuyLevel = buyLevel
            };
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send SendBattlePassLevelPurchaseReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The reply is handled by OnBattlePassChallangeQuestAccRewardBalanceAck using the
        /// AccRewardIndex echoed in the ack.
        /// </summary>
        public bool SendBattlePassChallangeQuestAccRewardBalanceReq(int accRewardIndex)
        {
            BattlePassChallangeQuestAccRewardBalanceReq content = new BattlePassChallangeQuestAccRewardBalanceReq
            {
                AccRewardIndex = accRewardIndex
            };
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send BattlePassRmbUpgradeReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The whole notification goes to InitBattlePass on m_dsBattlePass. The other battle pass
        /// handlers in this class work on m_lbBattlePass instead.
        /// </summary>
        private void OnDSBattlePassNtf(DSBattlePassNtf ntf)
        {
            Debug.Log(string.Format("OnDSBattlePassNtf version = {0}", ntf.Version));
            this.m_dsBattlePass.InitBattlePass(ntf);
        }

        private void OnBattlePassRefreshNtf(BattlePassRefreshNtf ntf)
        {
            Debug.Log(string.Format("BattlePassRefreshNtf period = {0}, challange group index= {1}", ntf.PeriodId, ntf.ChallangeGroupIndex));
            // Passes the new period id and challenge group index to the battle pass logic block.
            this.m_lbBattlePass.OnBattlePassRefresh(ntf.PeriodId, ntf.ChallangeGroupIndex);
        }

        private void OnBattlePassExpAddNtf(BattlePassExpAddNtf ntf)
        {
            Debug.Log(string.Format("BattlePassExpAddNtf addex = {0}", ntf.ExpAdd));
            // ExpAdd is an increment added by the logic block, not a new total.
            this.m_lbBattlePass.OnAddExp(ntf.ExpAdd);
        }

        private void OnBattlePassRmbUpgradeAck(BattlePassRmbUpgradeAck ack)
        {
            Debug.Log(string.Format("BattlePassRmbUpgradeAck result = {0}", ack.Result));
            // A Result of 0 means success, and only then are the battle pass and currency state
            // changed. Any other code leaves state untouched but is still reported through the
            // event below.
            if (ack.Result == 0)
            {
                this.m_lbBattlePass.OnRmbUpgrade(ack.IsPackage, ack.Exp);
                // This ack carries a single currency update rather than a list, so it is converted
                // once and applied once.
                CurrencyUpdateInfo updateInfo = CommonLogicUtil.Convert2CurrencyUpdateInfo(ack.CurrencyUpdateInfo);
                this.m_lbCharacter.OnUpdateCurrencyInfo(updateInfo);
            }
            // The null check is needed because an event with no subscribers is null, and invoking
            // it would throw.
            if (this.EventOnBattlePassRmbUpgrade != null)
            {
                this.EventOnBattlePassRmbUpgrade(ack.Result);
            }
        }

        private void OnBattlePassLevelPurchaseAck(BattlePassLevelPurchaseAck ack)
        {
            Debug.Log(string.Format("OnBattlePassLevelPurchaseAck result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                // The level is raised first, and then the currency change from the purchase is
                // applied to the character.
                this.m_lbBattlePass.OnLevelPurchase(ack.BuyLevel);
                CurrencyUpdateInfo updateInfo = CommonLogicUtil.Convert2CurrencyUpdateInfo(ack.CurrencyUpdate);
                this.m_lbCharacter.OnUpdateCurrencyInfo(updateInfo);
            }
            if (this.EventOnBattlePassLevelPurchase != null)
            {
                this.EventOnBattlePassLevelPurchase(ack.Result);
            }
        }

        private void OnBattlePassRewardBalanceAck(BattlePassRewardBalanceAck ack)
        {
            Debug.Log(string.Format("BattlePassRewardBalanceAck result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                // The level is marked as claimed before the rewards are applied. For example, an
                // ack with two store items and one currency entry leads to two
                // UpdateItemByStoreItemInfo calls with GetNewItem and one OnUpdateCurrencyInfo
                // call.
                this.m_lbBattlePass.OnLevelRewardBalance(ack.Level, ack.IsUpgradedReward);
                foreach (ProStoreItemUpdateInfo proItemInfo in ack.MStoreItemList)
                {
                    StoreItemUpdateInfo info = CommonLogicUtil.Convert2StoreItemUpdateInfo(proItemInfo);
                    this.m_lbItemStore.UpdateItemByStoreItemInfo(info, LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
                foreach (ProCurrencyUpdateInfo proCurrencyInfo in ack.CurrencyUpdate)
                {
                    CurrencyUpdateInfo currencyInfo = CommonLogicUtil.Convert2CurrencyUpdateInfo(proCurrencyInfo);
                    this.m_lbCharacter.OnUpdateCurrencyInfo(currencyInfo);
                }
            }
            if (this.EventOnBattlePassRewardBalance != null)
            {
                this.EventOnBattlePassRewardBalance(ack.Result);
            }
        }

        private void OnBattlePassAllLevelRewardBalanceAck(BattlePassAllLevelRewardBalanceAck ack)
        {
            Debug.Log(string.Format("BattlePassAllLevelRewardBalanceAck result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                // OnAllLevelRewardBalance takes no arguments. The combined rewards of all claimed
                // levels come only through the item and currency lists that follow.
                this.m_lbBattlePass.OnAllLevelRewardBalance();
                foreach (ProStoreItemUpdateInfo proItemInfo in ack.MStoreItemList)
                {
                    StoreItemUpdateInfo info = CommonLogicUtil.Convert2StoreItemUpdateInfo(proItemInfo);
                    this.m_lbItemStore.UpdateItemByStoreItemInfo(info, LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
                foreach (ProCurrencyUpdateInfo proCurrencyInfo in ack.CurrencyUpdate)
                {
                    CurrencyUpdateInfo currencyInfo = CommonLogicUtil.Convert2CurrencyUpdateInfo(proCurrencyInfo);
                    this.m_lbCharacter.OnUpdateCurrencyInfo(currencyInfo);
                }
            }
            if (this.EventOnBattlePassAllRewardBalance != null)
            {
                this.EventOnBattlePassAllRewardBalance(ack.Result);
            }
        }

        private void OnBattlePassChallangeQuestAccRewardBalanceAck(BattlePassChallangeQuestAccRewardBalanceAck ack)
        {
            Debug.Log(string.Format("BattlePassChallangeQuestAccRewardBalanceAck result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                // Only store items are applied here. This ack is not read for currency changes.
                this.m_lbBattlePass.OnChallangeQuestAccRewardBalance(ack.AccRewardIndex);
                foreach (ProStoreItemUpdateInfo proItemInfo in ack.MStoreItemList)
                {
                    StoreItemUpdateInfo info = CommonLogicUtil.Convert2StoreItemUpdateInfo(proItemInfo);
                    this.m_lbItemStore.UpdateItemByStoreItemInfo(info, LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
            }
            if (this.EventOnBattlePassChallangeQuestAccRewardBalance != null)
            {
                this.EventOnBattlePassChallangeQuestAccRewardBalance(ack.Result);
            }
        }

        /// <summary>
        /// Exposes the client battle pass block through its base type so that callers can read
        /// progress state.
        /// </summary>
        public LogicBlockBattlePassBase GetLBBattlePass()
        {
            return this.m_lbBattlePass;
        }

        public event Action<int> EventOnBattlePassRmbUpgrade;

        public event Action<int> EventOnBattlePassRewardBalance;

        public event Action<int> EventOnBattlePassAllRewardBalance;

        public event Action<int> EventOnBattlePassLevelPurchase;

        public event Action<int> EventOnBattlePassChallangeQuestAccRewardBalance;

        /// <summary>
        /// The capitalised parameters are copied into the request fields of the same name. The
        /// reply is handled by OnBlackMarketBuyItemAck.
        /// </summary>
        public bool SendBlackMarketBuyItemReq(int ShopItemId, int ShopItemCount)
        {
            BlackMarketBuyItemReq content = new BlackMarketBuyItemReq
            {
                ShopItemId = ShopItemId,
                ShopItemCount = ShopItemCount
            };
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send BlackMarketBuyItemReq fail");
                return false;
            }
            return true;
        }

        public void OnBlackMarketBuyItemAck(BlackMarketBuyItemAck ack)
        {
            // On a nonzero result the error is logged and every store and currency update is
            // skipped. The event below still fires with the code.
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnBlackMarketBuyItemAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                ILBStaticPlayerShip currShip = this.GetLBCharacter().GetCurrShip();
                // Ship item updates are applied only when the character has a current ship whose
                // store is a LogicBlockShipCompItemStoreClient. Otherwise the
                // ShipStoreItemUpdateInfo entries are not applied.
                LogicBlockShipCompItemStoreClient client = (currShip == null) ? null : (currShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient);
                if (client != null)
                {
                    foreach (ProShipStoreItemUpdateInfo info in ack.ShipStoreItemUpdateInfo)
                    {
                        ShipStoreItemUpdateInfo updateInfo = CommonLogicUtil.Convert2ShipStoreItemUpdateInfo(info);
                        client.UpdateItemByStoreItemInfo(updateInfo);
                    }
                }
                // The item store is fetched through GetLBItemStore and cast here, whereas the
                // battle pass handlers use the m_lbItemStore field directly.
                LogicBlockItemStoreClient itemStore = this.GetLBItemStore() as LogicBlockItemStoreClient;
                // Each new item is recorded with the GetNewItem reason, as in the battle pass
                // reward handlers, followed by each currency change on the character.
                foreach (ProStoreItemUpdateInfo proItemInfo in ack.StoreItemUpdateInfo)
                {
                    StoreItemUpdateInfo info = CommonLogicUtil.Convert2StoreItemUpdateInfo(proItemInfo);
                    itemStore.UpdateItemByStoreItemInfo(info, LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
                foreach (ProCurrencyUpdateInfo proCurrencyInfo in ack.CurrencyUpdateInfo)
                {
                    CurrencyUpdateInfo currencyInfo = CommonLogicUtil.Convert2CurrencyUpdateInfo(proCurrencyInfo);
                    this.m_lbCharacter.OnUpdateCurrencyInfo(currencyInfo);
                }
            }
            if (this.EventOnBlackMarketBuyItemAck != null)
            {
                this.EventOnBlackMarketBuyItemAck(ack.Result);
            }
        }

        public event Action<int> EventOnBlackMarketBuyItemAck;

        public bool SendAllianceChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("Send AllianceChatMsg Req");
            // Both nested proto objects are created empty here so the fill helpers have targets to
            // write into.
            ChatInAllianceReq content = new ChatInAllianceReq
            {
                ChatInfo = new ProChatInfo(),
                ChatContent = new ProChatCententInfo()
            };
            // The two fill helpers take their arguments in opposite order. FillReqChatInfo gets
            // the proto target first, and FillChatReqContentInfo gets the source ChatInfo first.
            this.FillReqChatInfo(content.ChatInfo, chatInfo);
            this.FillChatReqContentInfo(chatInfo, content.ChatContent);
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send SendAllianceChatMsgReq fail");
                return false;
            }
            return true;
        }

        public bool SendWisperChatMsgReq(string receiverGameUserId, ChatInfo chatInfo)
        {
            Debug.Log(string.Format("SendMessage send SendWisperChatMSg receiverGameUserID: {0}", receiverGameUserId));
            // A whisper is built like an alliance message, plus DestGameUserId, which names the
            // receiving player.
            ChatInWisperReq content = new ChatInWisperReq
            {
                ChatInfo = new ProChatInfo(),
                ChatContent = new ProChatCententInfo(),
                DestGameUserId = receiverGameUserId
            };
            this.FillReqChatInfo(content.ChatInfo, chatInfo);
            this.FillChatReqContentInfo(chatInfo, content.ChatContent);
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send SendWisperChatMsgReq fail");
                return false;
            }
            return true;
        }

        public bool SendLocalChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("Send LocalChatMsg Req");
            // Local chat uses the same construction as alliance chat but sends a ChatInLocalReq
            // with no destination field.
            ChatInLocalReq content = new ChatInLocalReq
            {
                ChatInfo = new ProChatInfo(),
                ChatContent = new ProChatCententInfo()
            };
            this.FillReqChatInfo(content.ChatInfo, chatInfo);
            this.FillChatReqContentInfo(chatInfo, content.ChatContent);
            if (!base.m_networkClient.SendMessage(content))
            {
                Debug.LogError("SendMessage send SendLocalChatMsgReq fail");
                return false;
            }
            return true;
        }
    }
}
