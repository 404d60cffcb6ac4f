/*
 * Builds guild, alliance and player-search protocol requests and sends each one through
 * m_networkClient for this player context. Some requests carry version numbers or last-entry
 * timestamps taken from the guild data cached in m_lbGuild. When nothing is cached, those values
 * stay zero or unset. Two refresh calls are throttled by cooldown fields that stop repeats within
 * 10 seconds. Each method returns whether SendMessage succeeded, except that a throttled call
 * returns true without sending. Most methods log an error when the send fails.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using System;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Runtime;
using UnityEngine;
using EllaLio.Utils;

namespace EllaLio.ProjectX.PlayerContext
{
    //Guild APIs:
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Asks for the main panel data of guildId, passing the three version numbers the caller
        /// already holds. momentsBriefInfoVersion defaults to 0 when the caller omits it. The
        /// SendMessage result is returned as is.
        /// </summary>
        public bool SendGuildMainPanelInfoReq(uint guildId, ushort basicInfoVersion, ushort simpleRuntimeInfoVersion,
           uint momentsBriefInfoVersion = 0)
        {
            Debug.Log(string.Format("SendGuildMainPanelInfoReq: guildId = {0}, basicInfoVersion = {1}, simpleRuntimeInfoVersion = {2}, momentsBriefInfoVersion = {3}", guildId, basicInfoVersion, simpleRuntimeInfoVersion, momentsBriefInfoVersion));
            var req = new GuildMainPanelInfoReq
            {
                GuildId = guildId,
                BasicInfoVersion = basicInfoVersion,
                SimpleRuntimeInfoVersion = simpleRuntimeInfoVersion,
                MomentsBriefInfoVersion = momentsBriefInfoVersion,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage GuildMainPanelInfoReq fail"));

            return bRet;
        }
        /// <summary>
        /// Builds a join-oriented search from key, a language type and the SearchGuildName flag.
        /// The same key string is sent whatever the flag is; only the flag changes between the two
        /// kinds of search.
        /// </summary>
        public bool SendGuildSearch4JoinReq(string key, int languageType, bool isSearchGuildName)
        {
            Debug.Log(string.Format("SendMessage send SendGuildSearch4JoinReq key:{0} languageType:{1} isSearchGuildName:{2}", key, languageType, isSearchGuildName));
            var req = new GuildSearch4JoinReq
            {
                Key = key,
                LanguageType = languageType,
                SearchGuildName = isSearchGuildName
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildSearch4JoinReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Name and code go out together in one request. Neither value is checked for null or empty
        /// before sending.
        /// </summary>
        public bool SendGuildChangeNameAndCodeReq(string name, string code)
        {
            Debug.Log(string.Format("SendMessage send GuildChangeNameAndCodeReq name:{0} code:{1}", name, code));
            var req = new GuildChangeNameAndCodeReq
            {
                NewGuildName = name,
                NewGuildCode = code,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send GuildChangeNameAndCodeReq fail"));
                return false;
            }
            return true;

        }

        /// <summary>
        /// The GuildJoinPolicy enum is cast to int for the request, so the wire value is the enum's
        /// underlying number. The log line labels languageType as region.
        /// </summary>
        public bool SendGuildChangeBasicInfoReq(int languageType, string announcement, string manifesto, GuildJoinPolicy policy)
        {
            Debug.Log(string.Format("SendMessage send SendGuildChangeBasicInfoReq region:{0} announcement:{1} manifesto:{2} policy:{3}",
                languageType, announcement, manifesto, policy));
            var req = new GuildChangeBasicInfoReq
            {
                LanguageType = languageType,
                Announcement = announcement,
                Manifesto = manifesto,
                JoinPllicy = (int)policy
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildChangeBasicInfoReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends GuildDismissStartReq with no fields, so the guild is not named here.
        /// SendGuildUndismissReq below sends the matching GuildDismissAbortReq.
        /// </summary>
        public bool SendGuildDismissReq()
        {
            Debug.Log(string.Format("SendMessage send SendGuildDissolveReq"));
            var req = new GuildDismissStartReq();

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildDissolveReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counterpart of SendGuildDismissReq. It sends GuildDismissAbortReq, which also carries no
        /// fields.
        /// </summary>
        public bool SendGuildUndismissReq()
        {
            Debug.Log(string.Format("SendMessage send SendGuildUndissolveReq"));
            var req = new GuildDismissAbortReq();

            bool bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildDissolveReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends GuildLeaveReq, which has no fields, so the request does not name which guild is
        /// being left.
        /// </summary>
        public bool SendGuildLeaveReq()
        {
            Debug.Log(string.Format("SendMessage send SendGuildLeaveReq"));
            var req = new GuildLeaveReq();

            bool bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildLeaveReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks to join the guild given by guildId. Nothing is read from or written to the cache.
        /// </summary>
        public bool SendGuildJoinReq(uint guildId)
        {
            Debug.Log(string.Format("SendMessage send SendGuildJoinReq GuildId:{0}", guildId));
            var req = new GuildJoinReq
            {
                GuildId = guildId
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildJoinReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes an already built ProGuildLogoInfo and passes it through unchanged, unlike
        /// SendGuildLogoSetReq, which packs the logo from separate ids. The join policy arrives
        /// here as a plain int, not as the GuildJoinPolicy enum.
        /// </summary>
        public bool SendGuildCreateReq(string name, string codeName, int languageType, int joinPllicy, ProGuildLogoInfo logoInfo)
        {
            Debug.Log(string.Format("SendMessage send SendGuildCreateReq Name:{0} CodeName:{1} languageType:{2} JoinPllicy:{3} LogoInfo:{4}",
                name, codeName, languageType, joinPllicy, logoInfo));
            var req = new GuildCreateReq
            {
                Name = name,
                CodeName = codeName,
                LanguageType = languageType,
                JoinPllicy = joinPllicy,
                LogoInfo = logoInfo
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildCreateReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Player lookup by name. Unlike most methods here, it logs nothing before sending.
        /// </summary>
        public bool SendPlayerSearchReq(string name)
        {
            var req = new PlayerSearchReq
            {
                Name = name,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage SendPlayerSearchReq fail"));
            return bRet;
        }

        /// <summary>
        /// Unlike SendGuildSearch4JoinReq, this search sends no language type, only key and the
        /// name-search flag.
        /// </summary>
        public bool SendGuildSearchReq(string key, bool searchName)
        {
            var req = new GuildSearchReq
            {
                Key = key,
                SearchGuildName = searchName,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage SendGuildSearchReq fail"));
            return bRet;
        }
        /// <summary>
        /// Alliance lookup by a single key string.
        /// </summary>
        public bool SendAllianceSearchReq(string key)
        {
            var req = new AllianceSearchReq
            {
                Key = key,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage SendAllianceSearchReq fail"));
            return bRet;
        }

        /// <summary>
        /// optType is cast to int. userId, guildId and allienceId are all sent exactly as given;
        /// none is cleared to match the operation type.
        /// </summary>
        public bool SendGuildDiplomacyUpdateReq(string userId, uint guildId, uint allienceId, DeplomacyOptType optType)
        {
            var req = new GuildDiplomacyUpdateReq
            {
                PlayerGameUserId = userId,
                GuildId = guildId,
                AllienceId = allienceId,
                OptType = (int)optType
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage SendGuildDiplomacyUpdateReq fail"));
            return bRet;
        }

        /// <summary>
        /// Reads the cached member list from m_lbGuild and copies its basic, dynamic and runtime
        /// versions into the request. With no cache, all three stay 0. For example, the first
        /// request sends 0/0/0, while a cache holding basic 4, dynamic 9 and runtime 2 sends
        /// exactly 4/9/2.
        /// </summary>
        public bool SendGuidMemberListInfoReq()
        {
            var memberListInfo = m_lbGuild.GetMemberListInfo();
            uint basicVersion = 0, dynamicVersion = 0, runtimeVersion = 0;
            if (memberListInfo != null)
            {
                basicVersion = memberListInfo.m_basicVersion;
                dynamicVersion = memberListInfo.m_dynamicVersion;
                runtimeVersion = memberListInfo.m_runtimeVersion;
            }

            var req = new GuildMemberListInfoReq
            {
                BasicVersion = basicVersion,
                DynamicVersion = dynamicVersion,
                RuntimeVersion = runtimeVersion
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage RequestMemberListInfo fail"));
            return bRet;
        }
        /// <summary>
        /// Removes the member identified by playerGameUserId.
        /// </summary>
        public bool SendGuildMemberRemove(string playerGameUserId)
        {
            var req = new GuildMemberRemoveReq
            {
                PlayerGameUserId = playerGameUserId,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage SendGuildMemberRemove fail"));
            return bRet;
        }
        /// <summary>
        /// Two flags choose which diplomacy lists are wanted. Both may be true or both false. The
        /// version comes from the caller, not from m_lbGuild as it does in
        /// SendGuidMemberListInfoReq.
        /// </summary>
        public bool SendGuildDiplomacyDetailInfoReq(bool friendList, bool enemyList, uint version)
        {
            var req = new GuildDiplomacyDetailInfoReq
            {
                FriendlyList = friendList,
                EnemyList = enemyList,
                Version = version
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildDiplomacyDetailInfoReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The request has no fields, so no solar system is named by this call.
        /// </summary>
        public bool SendGuildBaseSolarSystemSetReq()
        {
            var req = new GuildBaseSolarSystemSetReq();

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildBaseSolarSystemSetReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Version starts at 0, and CacheLastLogTime is left unset when nothing is cached.
        /// </summary>
        public bool SendGuildStaffingLogListReq(bool reqFromZero)
        {
            var req = new GuildStaffingLogListReq
            {
                Version = 0
            };

            //如果缓存里面存在列表数据则带上数据的版本号
            var staffingLogInfo = m_lbGuild.GetStaffingLogListInfo();
            // When a staffing log is cached, its list version is always sent. The last cached log
            // time is sent only when reqFromZero is false. Example: a cache at version 7 with
            // reqFromZero true sends version 7 and time 0. The same cache with reqFromZero false
            // sends version 7 and the ticks of the newest cached entry time.
            if (staffingLogInfo != null)
            {
                req.Version = staffingLogInfo.listInfo.m_version;
                // Ticks is the DateTime count of 100-nanosecond intervals. It is sent as a long,
                // not as a DateTime.
                req.CacheLastLogTime = reqFromZero ? 0 : staffingLogInfo.GetCacheLastLogTime().Ticks;
            }
            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildBaseSolarSystemSetReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The apply-list version is supplied by the caller, not read from the cache.
        /// </summary>
        public bool SendGuildApplListReq(uint version)
        {
            var req = new GuildJoinApplyListReq
            {
                Version = version
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage SendGuildApplListReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The agree flag is passed through unchanged for the applicant named by useId.
        /// </summary>
        public bool SendGuildJoinApplyConfirmReq(string useId, bool agree)
        {
            var req = new GuildJoinApplyConfirmReq
            {
                PlayerGameUserId = useId,
                Agree = agree
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage SendGuildJoinApplyConfirmReq Fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Logs the four ids first, then packs each pair into one int with the first id in the high
        /// 16 bits. Example: bgId 3 and paintingId 5 give LayerId (3 &lt;&lt; 16) | 5 = 196613. The
        /// colour ids are packed the same way.
        /// </summary>
        public bool SendGuildLogoSetReq(int bgId, int paintingId, int bgColorId, int paintingColorId)
        {
            Debug.Log(string.Format("SendMessage send SendGuildLogoSetReq bgID:{0} paintingID:{1} bgColorID:{2} paintingColorID:{3}",
                bgId,
                paintingId,
                bgColorId,
                paintingColorId));
            // The packing keeps the pairs apart only when the low id is between 0 and 65535. A
            // larger or negative low id sets bits in the high half and mixes with the first id.
            var req = new GuildLogoSetReq
            {
                Logo = new ProGuildLogoInfo
                {
                    LayerId = (bgId << 16) | paintingId,
                    LayerColor = (bgColorId << 16) | paintingColorId,
                }
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage send SendGuildLogoSetReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The job enum is cast to int. isAppoint is sent as is alongside the user id.
        /// </summary>
        public bool SendGuildMemberJobUpdateReq(string userId, GuildJobType job, bool isAppoint)
        {
            Debug.Log(string.Format("SendGuildMemberJobUpdateReq:UserId-{0} job-{1} isAppoint-{2}", userId, job, isAppoint));
            var req = new GuildMemberJobUpdateReq
            {
                PlayerGameUserId = userId,
                Jobs = (int)job,
                IsAppoint = isAppoint
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage SendGuildMemberJobUpdateReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The cache lookup is per guildId.
        /// </summary>
        public bool SendGuildMessageGetReq(uint guildId, bool forceRefresh)
        {
            var req = new GuildMessageGetReq
            {
                GuildId = guildId,
            };

            var messageInfo = m_lbGuild.GetGuildMessageInfo(guildId);
            // Version and last message time are sent only when that guild's messages are cached
            // and forceRefresh is false. A forced refresh, or an empty cache, sends only the guild
            // id.
            if (messageInfo != null && !forceRefresh)
            {
                req.CacheLastMessageTime = messageInfo.GetCacheLastGuildMessageTime().Ticks;
                req.Version = messageInfo.listInfo.m_version;
            }

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage SendGuildMessageGetReq fail"));
            return bRet;
        }

        /// <summary>
        /// Posts content to the message board of guildId. Content is not checked before sending.
        /// </summary>
        public bool SendGuildMessageWriteReq(uint guildId, string content)
        {
            var req = new GuildMessageWriteReq
            {
                GuildId = guildId,
                Content = content,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage SendGuildMessageWriteReq fail"));
            return bRet;
        }

        /// <summary>
        /// Deletes one message by its instance id.
        /// </summary>
        public bool SendGuildMessageDeleteReq(ulong messageInstanceId)
        {
            var req = new GuildMessageDeleteReq
            {
                InstanceId = messageInstanceId,
            };

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
                Debug.LogError(string.Format("SendMessage GuildMessageDeleteReq fail"));
            return bRet;
        }

        /// <summary>
        /// Sends GuildLeaderTransferAbortReq with no fields.
        /// </summary>
        public bool SendGuildLeaderTransferAbortReq()
        {
            Debug.Log("Send GuildLeaderTransferAbortReq");
            var req = new GuildLeaderTransferAbortReq();

            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage GuildLeaderTransferAbortReq fail"));
                return false;
            }
            return true;

        }
        public bool SendGuildItemStoreInfoReq(bool isForceSend)
        {
            // m_guildItemStoreInfoReqCoolDownTime holds the time before which repeats are refused,
            // and a value of DateTime.MaxValue disables the check. Example: a send at time t sets
            // the cooldown to t+10s. A call at t+4s without isForceSend raises
            // s_regainInfoErrorEvent with 0 and returns true without sending. A call at t+10s or
            // later sends normally.
            if (m_guildItemStoreInfoReqCoolDownTime != DateTime.MaxValue && m_guildItemStoreInfoReqCoolDownTime > DateTime.Now && !isForceSend)
            {
                //提示玩家刷新过快
                s_regainInfoErrorEvent?.Invoke(0);
                return true;
            }
            else
            {
                // The cooldown is reset before SendMessage runs. A forced call or a failed send
                // therefore still starts a new 10-second window.
                m_guildItemStoreInfoReqCoolDownTime = System.DateTime.Now.AddSeconds(10);
            }

            var req = new GuildItemStoreInfoReq();
            // Adds one version per cached store item, in the order GetGuildItemStoreInfo yields
            // them. An empty cache sends an empty list.
            foreach (var itemInfo in m_lbGuild.GetGuildItemStoreInfo())
            {
                req.ItemDSVersionList.Add(itemInfo.GetInternalStoreItemInfo().m_version);
            }
            var bRet = m_networkClient.SendMessage(req);
            if (!bRet)
            {
                Debug.LogError(string.Format("SendMessage GuildItemStoreInfoReq fail"));
                return false;
            }
            return true;
        }

        public bool SendGuildCurrencyInfoReq(bool isForceSend)
        {
            // Same throttle as the item store, but it reads Timer.m_currTime instead of
            // DateTime.Now, and DateTime.MinValue is the value that disables the check. A refused
            // call raises s_guildCurrencyRefreshErrorEvent with 0 and returns true.
            if (m_guildCurrencyInfoReqCdTime != DateTime.MinValue && m_guildCurrencyInfoReqCdTime > Timer.m_currTime && !isForceSend)
            {
                //提示玩家刷新过快
                s_guildCurrencyRefreshErrorEvent?.Invoke(0);
                return true;
            }
            // Takes the current timer time and moves it 10 seconds ahead. This happens before
            // sending, so a failed send also starts the cooldown. This method logs nothing on
            // failure.
            m_guildCurrencyInfoReqCdTime = Timer.m_currTime;
            m_guildCurrencyInfoReqCdTime = m_guildCurrencyInfoReqCdTime.AddSeconds(10);


            var req = new GuildCurrencyInfoReq();
            if (!m_networkClient.SendMessage(req))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// The donation amount is passed through unchanged; its sign and size are not checked here.
        /// </summary>
        public bool SendGuildDonateTradeMoneyReq(int donateTradeMoney)
        {
            var req = new GuildDonateTradeMoneyReq
            {
                DonateTradeMoney = donateTradeMoney
            };

            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage GuildDonateReq fail"));
                return false;
            }

            return true;
        }
        
        //#公会钱包
        public bool SendGuildWalletInfoReq()
        {
            // Requests wallet data with an empty request.
            var req = new GuildWalletInfoReq();
            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage GuildWalletInfoReq fail"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the wallet announcement text unchanged.
        /// </summary>
        public bool SendGuildWalletAnnouncementSetReq(string walletAnnouncement)
        {
            var req = new GuildWalletAnnouncementSetReq
            {
                WalletAnnouncement = walletAnnouncement
            };
            
            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage GuildWalletAnnouncementSetReq fail"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Requests the guild action list with an empty request.
        /// </summary>
        public bool SendGuildActionInfoReq()
        {
            var req = new GuildActionInfoReq();
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildActionInfoReq failed!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refers to a single action by instanceId.
        /// </summary>
        public bool SendGuildActionInfoUpdateReq(ulong instanceId)
        {
            var req = new GuildActionInfoUpdateReq
            {
                InstanceId = instanceId
            };
            
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildActionInfoUpdateReq failed!");
                return false;
            }
            return true;

        }
        /// <summary>
        /// Creates an action from a config id in the given solar system.
        /// </summary>
        public bool SendGuildActionCreateReq(int configId, int solarSystemId)
        {
            var req = new GuildActionCreateReq();
            req.ConfigId = configId;
            req.SolarSystemId = solarSystemId;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildActionCreateReq failed!");
                return false;
            }
            return true;

        }
        /// <summary>
        /// Deletes the action with this instanceId.
        /// </summary>
        public bool SendGuildActionDeleteReq(ulong instanceId)
        {
            var req = new GuildActionDeleteReq();
            req.InstanceId = instanceId;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildActionCreateReq failed!");
                return false;
            }
            return true;

        }

        //#公会日志
        public bool SendGuildCurrencyLogInfoReq(int startIndex = 1, int filterFlag = 0)
        {
            var currencyLogFilter = new DFRDataFilterCurrencyLog(GetLBGuild().GetGuildId(), filterFlag);
            var guildId = GetLBGuild().GetGuildId();

            // startIndex defaults to 1 and filterFlag to 0. The request carries only these two
            // values.
            var req = new GuildCurrencyLogInfoReq
            {
                StartIndex = startIndex,
                FilterFlag = filterFlag
            };
            
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage GuildCurrencyLogInfoReq fail"));
                return false;
            }

            return true;
        }

        //#公会信息初始化
        public bool SendPlayerGuildInfoInitReq(uint guildJoinApplyListVersion, uint guildMessageListVersion, int benefitsListVersion)
        {
            // Bundles three list versions into one init request. benefitsListVersion is an int,
            // while the other two are uint.
            var req = new PlayerGuildInfoInitReq
            {
                BenefitsListVersion = benefitsListVersion,
                GuildJoinApplyListVersion = guildJoinApplyListVersion,
                GuildMessageListVersion = guildMessageListVersion
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage PlayerGuildInfoInitReq fail"));
                return false;
            }
            return true;
        }
        
        //#公会生产
        public bool SendGetGuildProductionInfoReq(uint productionVersion)
        {
            // The caller's production data version is sent in the ProdcutionDataVersion field.
            var req = new GetGuildProductionInfoReq
            {
                ProdcutionDataVersion = productionVersion
            };
            
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage SendGetGuildProductionInfoReq fail"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// ProduceCount is fixed at 1, so each call asks for a single run on lineId with
        /// templeteId, whatever the caller wants.
        /// </summary>
        public bool SendGuildProductionLineStartReq(ulong lineId, int templeteId)
        {
            var req = new GuildProductionLineStartReq
            {
                LineId = lineId,
                ProduceTempleteId = templeteId,
                ProduceCount = 1
            };
            
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage SendGuildProductionLineStartReq fail"));
                return false;
            }
            return true;
        }
    }
}
