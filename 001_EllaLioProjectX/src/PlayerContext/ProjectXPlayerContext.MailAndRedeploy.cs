/*
 * Serves as the player context's client-side bridge for shared player info, string lookups, mail
 * and mothership redeploy. The getters build snapshot objects from the character, guild and team
 * logic blocks, and the string table manager and GDB helper are created once, on first use. Each
 * Send method wraps its arguments in a protocol request and returns whether m_networkClient
 * accepted it; the result comes back later through the matching On handler. On Result 0, those
 * handlers update the mail store, item store, currencies or mothership, and only then raise their
 * event, so subscribers see the updated state.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.SensitiveWords;
using Dest.Math;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider,
        ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {

        #region CommonLB

        public Vector3D GetRandomStandaloneLocation()
        {
            return Vector3D.zero;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller that adds or removes entries
        /// changes the list this context holds.
        /// </summary>
        public List<ActivityInfo> GetActivityList()
        {
            return m_activityList;
        }

        /// <summary>
        /// Reads the character and guild blocks at call time, so the result is a snapshot and does
        /// not follow later changes to level, guild or location.
        /// </summary>
        public PlayerSimpleInfo GetPlayerSimpleInfo()
        {
            PlayerSimpleInfo playerSimpleInfo = new PlayerSimpleInfo()
            {
                m_currSolarSystemId = m_lbCharacter.GetSolarSystemId(),
                m_playerGameUserId = m_gameUserId,
                m_playerName = m_playerName,
                m_isInSpace = m_lbCharacter.IsInSpace(),
                m_grandFaction = m_motherLand,
                m_avatarId = m_avatarId,
                m_level = m_lbCharacter.GetLevel(),
                m_profession = m_lbCharacter.GetProfession(),
                m_gender = m_lbCharacter.GetGender(),
                m_guildId = m_lbGuild.GetGuildId(),
                m_guildCodeName = m_lbGuild.GetGuildCodeName()
            };
            return playerSimpleInfo;
        }

        /// <summary>
        /// A smaller record than GetPlayerSimpleInfo: it adds the guild name but leaves out the
        /// solar system, in-space flag, faction and gender.
        /// </summary>
        public PlayerSimplestInfo GetPlayerSimplestInfo()
        {
            PlayerSimplestInfo playerSimplestInfo = new PlayerSimplestInfo()
            {
                m_gameUserId = m_gameUserId,
                m_name = m_playerName,
                m_avatarId = m_avatarId,
                m_level = m_lbCharacter.GetLevel(),
                m_profession = m_lbCharacter.GetProfession(),
                m_guildId = this.m_lbGuild.GetGuildId(),
                m_guildName = this.m_lbGuild.GetGuildName(),
                m_guildCodeName = this.m_lbGuild.GetGuildCodeName()
            };

            return playerSimplestInfo;
        }

        public string GetStringInDefaultStringTable(string key)
        {
            return this.StrTableManager.GetStringInDefaultStringTable(key);
        }

        public string GetStringInStoryStringTable(string key)
        {
            return this.StrTableManager.GetStringInStoryStringTable(key);
        }

        public string GetStringInGDBStringTable(string key)
        {
            return string.Empty;
        }

        public LogicBlockTeamClient GetLBTeamClient()
        {
            return m_lbTeam;
        }
        #endregion

        /// <summary>
        /// The manager is looked up on first access and kept. If the GameManager's manager is not a
        /// StringTableManager, the 'as' cast yields null, the field stays null, the lookup is tried
        /// again on each access, and the two string getters above would then call through null.
        /// </summary>
        public StringTableManager StrTableManager
        {
            get
            {
                if (m_stringTableManager == null)
                {
                    m_stringTableManager = GameManager.Instance.StringTableManager as StringTableManager;
                }
                return m_stringTableManager;
            }
        }

        /// <summary>
        /// The helper is built from GDBDataLoader and given InitContext(true) once. Later accesses
        /// return the same instance and do not initialise it again.
        /// </summary>
        public GDBHelper GDBHelper
        {
            get
            {
                if (m_gdbHelper == null)
                {
                    m_gdbHelper = new GDBHelper(GDBDataLoader);
                    m_gdbHelper.InitContext(true);
                }
                return m_gdbHelper;
            }
        }

        #region Mail
        /// <summary>
        /// Only the receiver, title and content go into the request. A true result means only that
        /// the network client accepted the message; whether the mail was sent arrives through
        /// OnMailSendAck.
        /// </summary>
        public bool SendMailSendReq(string receiverGameUserId, string title, string content, List<ProItemInfo> attachmentList)
        {
            Debug.Log(string.Format("SendMailSendReq receiverGamerUserID:{0}  title:{1} ", receiverGameUserId, title));
            var req = new MailSendReq
            {
                ReceiverGameUserId = receiverGameUserId,
                Title = title,
                Content = content
            };
            
            bool ret = m_networkClient.SendMessage(req);
            return ret;
        }

        /// <summary>
        /// The request has no receiver field; it carries only the title and content.
        /// </summary>
        public bool SendGuildMailSendReq(string title, string content)
        {
            Debug.Log(string.Format("SendGuildMailSendReq title:{0}  content:{1} ", title, content));
            var req = new GuildMailSendReq
            {
                Title = title,
                Content = content
            };

            return m_networkClient.SendMessage(req);
        }

        public bool SendAllianceMailSendReq(string title, string content)
        {
            Debug.Log(string.Format("SendAllianceMailSendReq title:{0}  content:{1} ", title, content));
            var req = new AllianceMailSendReq
            {
                Title = title,
                Content = content
            };

            return m_networkClient.SendMessage(req);
        }

        /// <summary>
        /// The index given here is the stored index; OnMailSetReadedAck marks as read the index
        /// echoed back in the ack, not this argument.
        /// </summary>
        public bool SendMailSetReadedReq(int mailIndex)
        {
            Debug.Log(string.Format("SendMailSetReadedReq mailIndex:{0}", mailIndex));
            var req = new MailSetReadedReq
            {
                StoredIndex = mailIndex
            };

            bool ret = m_networkClient.SendMessage(req);
            return ret;
        }

        /// <summary>
        /// The log line reads mailIndexList.Count before anything else, so a null list throws here.
        /// An empty list still sends a request with no indices.
        /// </summary>
        public bool SendMailRemoveReq(List<int> mailIndexList)
        {
            Debug.Log(string.Format("SendMailRemoveReq mailCount:{0}", mailIndexList.Count));
            var req = new MailRemoveReq();
            // The request's StoredIndexList is filled with AddRange, so the caller's list is
            // copied into the message.
            req.StoredIndexList.AddRange(mailIndexList);

            bool ret = m_networkClient.SendMessage(req);
            return ret;
        }

        public bool SendMailGetAttachmentReq(int mailIndex)
        {
            Debug.Log(string.Format("SendMailGetAttachmentReq mailIndex:{0}",mailIndex));
            var req  = new MailGetAttachmentReq
            {
                StoredIndex = mailIndex
            };

            bool ret = m_networkClient.SendMessage(req);
            return ret;
        }

        /// <summary>
        /// Same shape as SendMailRemoveReq. What the server returns for these indices is applied in
        /// OnMailGetAllMailAck.
        /// </summary>
        public bool SendMailGetAllMailReq(List<int> mailIndexList)
        {
            Debug.Log(string.Format("SendMailGetAllMailReq mailCount:{0}", mailIndexList.Count));
            var req = new MailGetAllMailReq();
            req.StoredIndexList.AddRange(mailIndexList);

            bool ret = m_networkClient.SendMessage(req);
            return ret;
        }

        /// <summary>
        /// Changes no local state; subscribers get only the result code.
        /// </summary>
        public void OnMailSendAck(MailSendAck ack)
        {
            Debug.Log("OnMailSendAck Result:" + ack.Result);
            if (EventOnMailSendAck != null)
            {
                EventOnMailSendAck(ack.Result);
            }
        }

        public void OnGuildMailSendAck(GuildMailSendAck ack)
        {
            Debug.Log("OnGuildMailSendAck Result:" + ack.Result);
            if (EventOnGuildMailSendAck != null)
            {
                EventOnGuildMailSendAck(ack.Result);
            }
        }


        /// <summary>
        /// Result 0 means success. Only then is the mail marked read. The event fires for every
        /// result, so subscribers must check ack.Result themselves.
        /// </summary>
        public void OnMailSetReadedAck(MailSetReadedAck ack)
        {
            Debug.Log("OnMailSetReadedAck Result:" + ack.Result);
            if (ack.Result == 0)
            {
                m_lbMail.SetMailReaded(ack.StoredIndex);
            }

            if (EventOnMailSetReadedAck != null)
            {
                EventOnMailSetReadedAck(ack);
            }
        }

        /// <summary>
        /// Removes every index the server lists in the ack, which may differ from the list that was
        /// requested. On a non-zero result nothing is removed, but the event still fires.
        /// </summary>
        public void OnMailRemoveAck(MailRemoveAck ack)
        {
            Debug.Log("OnMailRemoveAck Result:" + ack.Result);

            // remove
            if (ack.Result == 0)
            {
                foreach (int tempMailIndex in ack.StoredIndexList)
                {
                    m_lbMail.RemoveMail(tempMailIndex);
                }
            }

            if (EventOnMailRemoveAck != null)
            {
                EventOnMailRemoveAck(ack);
            }
        }

        /// <summary>
        /// On success the attachment is taken off the stored mail first. The items are then applied
        /// with the GetNewItem reason, then the currencies, so a listener sees the mail, inventory
        /// and wallet already updated.
        /// </summary>
        public void OnMailGetAttachmentAck(MailGetAttachmentAck ack)
        {
            Debug.Log("OnMailGetAttachmentAck Result:" + ack.Result);
            // remove attachment
            if (ack.Result == 0)
            {
                m_lbMail.RemoveAttachment(ack.StoredIndex);
                foreach (var tempStoreItemUpdateInfo in ack.StoreItemUpdateList)
                {
                    // Each protocol entry is converted to a logic-side update before being
                    // applied; the CurrencyUpdateList loop below does the same.
                    m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(tempStoreItemUpdateInfo), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }

                foreach (var tempCurrencyUpdateInfo in ack.CurrencyUpdateList)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(tempCurrencyUpdateInfo));
                }
            }

            if (EventOnMailGetAttachmentAck != null)
            {
                EventOnMailGetAttachmentAck(ack);
            }
        }

        /// <summary>
        /// No result check applies here: every entry is converted, masked and stored at the index
        /// the server assigned. The event fires once, after all new mail is added.
        /// </summary>
        public void OnMailNewArrivalNtf(MailNewArrivalNtf ntf)
        {
            Debug.Log(string.Format("OnMailNewArrivalNtf NewMailInfoCount:{0}", ntf.NewMailInfo.Count));
            foreach (var tempStoredMailInfo in ntf.NewMailInfo)
            {
                MailInfo mailInfo = CommonLogicUtil.Convert2MailInfo(tempStoredMailInfo.MailInfo);
                // Masking happens before the mail is stored, so the stored copy and every later
                // reader only see the filtered title and content.
                ReplaceSensitiveWord(mailInfo);
                m_lbMail.AddNewMail2Store(mailInfo, tempStoredMailInfo.Index);
            }

            if (EventOnMailNewArrivalNtf != null)
            {
                EventOnMailNewArrivalNtf(ntf);
            }
        }

        /// <summary>
        /// On success the mail store gets the returned index list first. The items and currencies
        /// are then applied just as in OnMailGetAttachmentAck.
        /// </summary>
        public void OnMailGetAllMailAck(MailGetAllMailAck ack)
        {
            Debug.Log("OnMailGetAllMailAck Result:" + ack.Result);
            // get attachment
            if (ack.Result == 0)
            {
                m_lbMail.GetAllMailList(ack.StoredIndexList);
                foreach (var tempStoreItemUpdateInfo in ack.StoreItemUpdateList)
                {
                   m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(tempStoreItemUpdateInfo), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }

                foreach (var tempCurrencyUpdateInfo in ack.CurrencyUpdateList)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(tempCurrencyUpdateInfo));
                }
            }

            if (EventOnMailGetAllMailAck != null)
            {
                EventOnMailGetAllMailAck(ack);
            }
        }

        /// <summary>
        /// A null info is ignored. Otherwise the title and content are each run through the
        /// sensitive-word filter with '*' as the replacement character, and the results are written
        /// back into the same object.
        /// </summary>
        void ReplaceSensitiveWord(MailInfo info)
        {
            if (info != null)
            {
                info.m_title = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(info.m_title, '*');
                info.m_content = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(info.m_content, '*');
            }
        }

        /// <summary>
        /// Each event is raised after any local update in its handler. The two Action&lt;int&gt;
        /// events carry only the result code, and the others pass the whole ack so subscribers can
        /// read its indices and lists.
        /// </summary>
        public event System.Action<int> EventOnMailSendAck;
        public event System.Action<int> EventOnGuildMailSendAck;
        public event System.Action<MailSetReadedAck> EventOnMailSetReadedAck;
        public event System.Action<MailRemoveAck> EventOnMailRemoveAck;
        public event System.Action<MailGetAttachmentAck> EventOnMailGetAttachmentAck;
        public event System.Action<MailNewArrivalNtf> EventOnMailNewArrivalNtf;
        public event System.Action<MailGetAllMailAck> EventOnMailGetAllMailAck;
        #endregion

        #region MSRedeploy
        /// <summary>
        /// Unlike the mail senders, a failed send is also logged as an error; the return value is
        /// still just the send result.
        /// </summary>
        public bool SendRedployStartReq(int solarSystemId, int spaceStationId)
        {
            Debug.Log(string.Format("SendMessage send SendRedployStartReq solarSystemId:{0},spaceStationId:{1}", solarSystemId, spaceStationId));
            var req = new RedployStartReq();
            req.SolarSystemId = solarSystemId;
            req.SpaceStationId = spaceStationId;
            bool bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError("SendMessage send RedployStartReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The item id and count sent here are echoed in RedeploySpeedUpAck and passed to the
        /// mothership block on success.
        /// </summary>
        public bool SendRedeploySpeedUpReq(int itemId, int count)
        {
            Debug.Log(string.Format("SendMessage send SendRedeploySpeedUpReq itemId:{0},count:{1}", itemId, count));
            var req = new RedeploySpeedUpReq();
            req.ItemId = itemId;
            req.Count = count;
            bool bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError("SendMessage send RedeploySpeedUpReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes no arguments and, unlike the two senders above, logs nothing when the send
        /// succeeds.
        /// </summary>
        public bool SendRedeploySpeedUpByRealMoneyReq()
        {
            var req = new RedeploySpeedUpByRealMoneyReq();
            bool bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError("SendMessage send RedeploySpeedUpByRealMoneyReq fail");
                return false;
            }
            return true;
        }

        public bool SendRedeployConfirmReq()
        {
            var req = new RedeployConfirmReq();
            bool bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError("SendMessage send RedeployConfirmReq fail");
                return false;
            }
            return true;
        }

        public bool SendRedeployCancleReq()
        {
            var req = new RedeployCancleReq();
            bool bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError("SendMessage send RedeployCancleReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// On Result 0, the redeploy info in the ack is converted and handed to the mothership
        /// block to start the redeploy. Any other result is only logged. The event fires in both
        /// cases with the result code.
        /// </summary>
        private void OnRedployStartAck(RedployStartAck ack)
        {
            Debug.Log(string.Format("OnTechUpgradeStartAck msg.Result == {0}", ack.Result));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnRedployStartAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                m_lbMotherShip.RedployStart(CommonLogicUtil.Convert2MSRedeployInfo(ack.MSRedeployInfo));
            }

            if (EventOnRedployStartAck != null)
            {
                EventOnRedployStartAck(ack.Result);
            }
        }

        /// <summary>
        /// On success the mothership block gets the item id and count from the ack together with
        /// the converted redeploy info. The event is raised with the result either way.
        /// </summary>
        private void OnRedeploySpeedUpAck(RedeploySpeedUpAck ack)
        {
            Debug.Log(string.Format("OnRedeploySpeedUpAck msg.Result == {0}", ack.Result));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnRedeploySpeedUpAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                m_lbMotherShip.RedeploySpeedUp(ack.ItemId, ack.Count, CommonLogicUtil.Convert2MSRedeployInfo(ack.MSRedeployInfo));
            }

            if (EventOnRedeploySpeedUpAck != null)
            {
                EventOnRedeploySpeedUpAck(ack.Result);
            }
        }
        #endregion
    }

}
