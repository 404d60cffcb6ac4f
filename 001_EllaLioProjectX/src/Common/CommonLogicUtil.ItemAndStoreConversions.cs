/*
 * Converts game-side data objects (fields prefixed m_) to and from the Pro* protocol message
 * types, one pair of static methods per kind of data: captains, redeploy state, items, mail, store
 * entries, ship slots, ammo, costs, tech upgrades and currency. Enums cross as int casts and
 * DateTime values cross as Ticks, which are rebuilt with new DateTime(ticks). That constructor
 * gives DateTimeKind.Unspecified, so the Kind is lost on a round trip. Larger converters call the
 * smaller ones: mail uses the item-list and format-parameter converters, and store and update
 * converters use Convert2ItemInfo and Convert2ProItemInfo. No state is shared between calls. Null
 * input is handled only where a method checks for it; elsewhere it is dereferenced.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Copies the protocol captain's static fields into a new NpcCaptainStaticInfo. Each int is
        /// cast straight to its enum with no range check, so an unknown number becomes an unnamed
        /// enum value rather than an error. BirthDay holds ticks: 0 gives DateTime.MinValue, and a
        /// negative tick count or one above DateTime.MaxValue.Ticks makes the DateTime constructor
        /// throw ArgumentOutOfRangeException. info must not be null.
        /// </summary>
        public static NpcCaptainStaticInfo Convert2NpcCaptainStaticInfo(ProHiredCaptainStaticInfo info)
        {
            return new NpcCaptainStaticInfo
            {
                m_instanceId = info.InstanceId,
                m_resId = info.ResId,
                m_lastNameId = info.LastNameId,
                m_firstNameId = info.FirstNameId,
                m_profession = (ProfessionType)info.Profession,
                m_subRank = (SubRankType)info.SubRank,
                m_grandFaction = (GrandFaction)info.GrandFaction,
                m_gender = (GenderType)info.Gender,
                m_age = info.Age,
                m_birthDay = new DateTime(info.BirthDay),
                m_constellation = (ConstellationType)info.Constellation,
                m_personality = (NpcPersonalityType)info.Personality,
                m_shipGrowthLineId = info.ShipGrowthLineId
            };
        }

        /// <summary>
        /// Inverse of Convert2NpcCaptainStaticInfo: enums widen to int and the birthday is sent as
        /// Ticks. Converting the result back yields the same values, but the birthday comes back
        /// with Kind Unspecified.
        /// </summary>
        public static ProHiredCaptainStaticInfo Convert2ProHiredCaptainStaticInfo(NpcCaptainStaticInfo info)
        {
            return new ProHiredCaptainStaticInfo
            {
                InstanceId = info.m_instanceId,
                ResId = info.m_resId,
                LastNameId = info.m_lastNameId,
                FirstNameId = info.m_firstNameId,
                Profession = (int)info.m_profession,
                SubRank = (int)info.m_subRank,
                GrandFaction = (int)info.m_grandFaction,
                Gender = (int)info.m_gender,
                Age = info.m_age,
                BirthDay = info.m_birthDay.Ticks,
                Constellation = (int)info.m_constellation,
                Personality = (int)info.m_personality,
                ShipGrowthLineId = info.m_shipGrowthLineId
            };
        }

        /// <summary>
        /// Builds a full captain from the protocol form. The static half is built by
        /// Convert2NpcCaptainStaticInfo and the dynamic half is copied field by field and list by
        /// list.
        /// </summary>
        public static NpcCaptainInfo Convert2NpcCaptainInfo(ProHiredCaptainInfo proCaptainInfo)
        {
            // The nested initializer on m_dynamicInfo fills the object that NpcCaptainInfo already
            // holds and does not create a new one, so construction must leave m_dynamicInfo
            // non-null or this throws NullReferenceException. DynmicInfo on the input must also be
            // non-null.
            NpcCaptainInfo npcCaptainInfo = new NpcCaptainInfo
            {
                m_staticInfo = Convert2NpcCaptainStaticInfo(proCaptainInfo.StaticInfo),
                m_dynamicInfo = { m_level = proCaptainInfo.DynmicInfo.Level, m_exp = proCaptainInfo.DynmicInfo.Exp, m_state = (NpcCaptainState)proCaptainInfo.DynmicInfo.State }
            };
            // Initial and addition feats go to separate lists in protocol order, each converted by
            // Convert2IdLevelInfo. Add is called directly, so the target lists must already exist.
            foreach (ProIdLevelInfo captainPro in proCaptainInfo.DynmicInfo.InitFeats)
            {
                npcCaptainInfo.m_dynamicInfo.m_initFeats.Add(Convert2IdLevelInfo(captainPro));
            }
            foreach (ProIdLevelInfo captainPro2 in proCaptainInfo.DynmicInfo.AdditionFeats)
            {
                npcCaptainInfo.m_dynamicInfo.m_additionFeats.Add(Convert2IdLevelInfo(captainPro2));
            }
            npcCaptainInfo.m_dynamicInfo.m_currShipId = proCaptainInfo.DynmicInfo.CurrShipId;
            // Each available ship keeps only its captain-ship id and repair flag, in the order the
            // protocol list gives them.
            foreach (ProHiredCaptainShipInfo availableShip in proCaptainInfo.DynmicInfo.AvailableShipList)
            {
                npcCaptainInfo.m_dynamicInfo.m_availableShipList.Add(new NpcCaptainShipInfo
                {
                    m_npcCaptainShipId = availableShip.CaptainShipId,
                    m_needRepair = availableShip.NeedRepair
                });
            }
            return npcCaptainInfo;
        }

        /// <summary>
        /// Mirror of Convert2NpcCaptainInfo. The feat and ship lists of the freshly created
        /// ProHiredCaptainDynmicInfo are appended to directly, so they must exist once it is
        /// constructed.
        /// </summary>
        public static ProHiredCaptainInfo Convert2ProHiredCaptainInfo(NpcCaptainInfo info)
        {
            ProHiredCaptainInfo proHiredCaptainInfo = new ProHiredCaptainInfo
            {
                StaticInfo = Convert2ProHiredCaptainStaticInfo(info.m_staticInfo),
                DynmicInfo = new ProHiredCaptainDynmicInfo
                {
                    Exp = info.m_dynamicInfo.m_exp,
                    Level = info.m_dynamicInfo.m_level,
                    State = (byte)info.m_dynamicInfo.m_state
                }
            };
            // Feats are converted with Convert2ProIdLevelInfo in list order. m_initFeats,
            // m_additionFeats and m_availableShipList are iterated without null checks, so all
            // three must be non-null.
            foreach (IdLevelInfo idLevelInfo in info.m_dynamicInfo.m_initFeats)
            {
                proHiredCaptainInfo.DynmicInfo.InitFeats.Add(Convert2ProIdLevelInfo(idLevelInfo));
            }
            foreach (IdLevelInfo idLevelInfo2 in info.m_dynamicInfo.m_additionFeats)
            {
                proHiredCaptainInfo.DynmicInfo.AdditionFeats.Add(Convert2ProIdLevelInfo(idLevelInfo2));
            }
            proHiredCaptainInfo.DynmicInfo.CurrShipId = info.m_dynamicInfo.m_currShipId;
            foreach (NpcCaptainShipInfo npcCaptainShipInfo in info.m_dynamicInfo.m_availableShipList)
            {
                proHiredCaptainInfo.DynmicInfo.AvailableShipList.Add(new ProHiredCaptainShipInfo
                {
                    CaptainShipId = npcCaptainShipInfo.m_npcCaptainShipId,
                    NeedRepair = npcCaptainShipInfo.m_needRepair
                });
            }
            return proHiredCaptainInfo;
        }

        /// <summary>
        /// Redeploy data is optional: null in gives null out, and this is one of the few converters
        /// here that accepts null. The three tick counts become DateTime values, so each must lie
        /// in the valid DateTime tick range.
        /// </summary>
        public static MSRedeployInfo Convert2MSRedeployInfo(ProMSRedeployInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }
            return new MSRedeployInfo
            {
                m_redeployStartTime = new DateTime(proInfo.RedeployStartTime),
                m_redeployChargingEndTime = new DateTime(proInfo.RedeployChargingEndTime),
                m_redeployOriginalChargingEndTime = new DateTime(proInfo.RedeployChargingOriginalEndTime),
                m_redeployDestSolarsystemId = proInfo.RedeployDestSolarsystemId,
                m_redeployDestStationId = proInfo.RedeployDestStationId
            };
        }

        /// <summary>
        /// Same null rule as Convert2MSRedeployInfo, so a missing redeploy stays missing in both
        /// directions. The three times go out as Ticks.
        /// </summary>
        public static ProMSRedeployInfo Convert2ProMSRedeployInfo(MSRedeployInfo info)
        {
            if (info == null)
            {
                return null;
            }
            return new ProMSRedeployInfo
            {
                RedeployStartTime = info.m_redeployStartTime.Ticks,
                RedeployChargingEndTime = info.m_redeployChargingEndTime.Ticks,
                RedeployChargingOriginalEndTime = info.m_redeployOriginalChargingEndTime.Ticks,
                RedeployDestSolarsystemId = info.m_redeployDestSolarsystemId,
                RedeployDestStationId = info.m_redeployDestStationId
            };
        }

        /// <summary>
        /// Field-for-field copy. The int ItemType is cast to StoreItemType unchecked. proInfo must
        /// be non-null.
        /// </summary>
        public static ItemInfo Convert2ItemInfo(ProItemInfo proInfo)
        {
            return new ItemInfo
            {
                m_configId = proInfo.ConfigId,
                m_type = (StoreItemType)proInfo.ItemType,
                m_count = proInfo.Count,
                m_instanceId = proInfo.InstanceId,
                m_isBind = proInfo.IsBind
            };
        }

        /// <summary>
        /// Inverse of Convert2ItemInfo: the StoreItemType enum goes out as its int value. item must
        /// be non-null.
        /// </summary>
        public static ProItemInfo Convert2ProItemInfo(ItemInfo item)
        {
            return new ProItemInfo
            {
                ConfigId = item.m_configId,
                ItemType = (int)item.m_type,
                Count = item.m_count,
                InstanceId = item.m_instanceId,
                IsBind = item.m_isBind
            };
        }

        /// <summary>
        /// Returns null for both a null list and an empty one, never an empty list. For example, a
        /// mail whose AttchmentList has 0 entries ends up with m_attachmentList == null, so callers
        /// must null-check before iterating.
        /// </summary>
        public static List<ItemInfo> Convert2ItemInfoList(List<ProItemInfo> proItemList)
        {
            if (proItemList == null || proItemList.Count == 0)
            {
                return null;
            }
            List<ItemInfo> list = new List<ItemInfo>();
            // The explicit enumerator in a using block behaves like foreach: it is disposed at the
            // end, and changing proItemList during the loop makes MoveNext throw
            // InvalidOperationException.
            using (List<ProItemInfo>.Enumerator enumerator = proItemList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProItemInfo proInfo = enumerator.Current;
                    list.Add(Convert2ItemInfo(proInfo));
                }
            }
            return list;
        }

        /// <summary>
        /// Copies mail scalars and rebuilds four times from ticks: send, timeout and display times.
        /// ReadedExpiredTime is copied raw, not converted. The attachments pass through
        /// Convert2ItemInfoList, so a mail with no attachments gets a null list even when
        /// HasAttachment is true.
        /// </summary>
        public static MailInfo Convert2MailInfo(ProMailInfo proInfo)
        {
            MailInfo mailInfo = new MailInfo
            {
                m_instanceId = proInfo.InstanceId,
                m_mailType = (MailType)proInfo.MailType,
                m_hasAttachment = proInfo.HasAttachment,
                m_isReaded = proInfo.IsReaded,
                m_predefineMailId = proInfo.PredefineMailId,
                m_deleteType = (MailDeleteType)proInfo.DeleteType,
                m_senderGameUserId = proInfo.SenderGameUserId,
                m_senderAvartarId = proInfo.SenderAvatarId,
                m_senderPlayerName = proInfo.SenderPlayerName,
                m_senderGuildCodeName = proInfo.SendGuildCodeName,
                m_receiverGameUserId = proInfo.ReciverGameUserId,
                m_title = proInfo.Title,
                m_content = proInfo.Content,
                m_binContent = proInfo.BinContent,
                m_binContentType = (MailBinContentType)proInfo.BinContentType,
                m_attachmentList = Convert2ItemInfoList(proInfo.AttchmentList),
                m_sendTime = new DateTime(proInfo.SendTime),
                m_timeoutTime = new DateTime(proInfo.TimeoutTime),
                m_profession = (ProfessionType)proInfo.Profession,
                m_displayTime = new DateTime(proInfo.DisplayTime),
                m_readedExpiredTime = proInfo.ReadedExpiredTime
            };
            // The title and content parameter lists are created lazily, on the first element. With
            // an empty protocol list the field stays null, so null here means no parameters,
            // matching the null checks in Convert2ProMailInfo.
            foreach (ProFormatStringParamInfo proInfo2 in proInfo.TitleFormatStrParamList)
            {
                if (mailInfo.m_titleFormatStrParamList == null)
                {
                    mailInfo.m_titleFormatStrParamList = new List<FormatStringParamInfo>();
                }
                mailInfo.m_titleFormatStrParamList.Add(Convert2FormatStringParamInfo(proInfo2));
            }
            foreach (ProFormatStringParamInfo proInfo3 in proInfo.ContentFormatStrParamList)
            {
                if (mailInfo.m_contentFormatStrParamList == null)
                {
                    mailInfo.m_contentFormatStrParamList = new List<FormatStringParamInfo>();
                }
                mailInfo.m_contentFormatStrParamList.Add(Convert2FormatStringParamInfo(proInfo3));
            }
            return mailInfo;
        }

        /// <summary>
        /// Reverse of Convert2MailInfo. The protocol message's AttchmentList and both
        /// format-parameter lists are appended to, not replaced, so they must exist after
        /// construction.
        /// </summary>
        public static ProMailInfo Convert2ProMailInfo(MailInfo info)
        {
            ProMailInfo proMailInfo = new ProMailInfo
            {
                InstanceId = info.m_instanceId,
                MailType = (int)info.m_mailType,
                HasAttachment = info.m_hasAttachment,
                IsReaded = info.m_isReaded,
                PredefineMailId = info.m_predefineMailId,
                DeleteType = (int)info.m_deleteType,
                SenderGameUserId = info.m_senderGameUserId,
                SenderPlayerName = info.m_senderPlayerName,
                SenderAvatarId = info.m_senderAvartarId,
                SendGuildCodeName = info.m_senderGuildCodeName,
                ReciverGameUserId = info.m_receiverGameUserId,
                Title = info.m_title,
                Content = info.m_content,
                BinContent = info.m_binContent,
                BinContentType = (int)info.m_binContentType,
                SendTime = info.m_sendTime.Ticks,
                TimeoutTime = info.m_timeoutTime.Ticks,
                Profession = (int)info.m_profession,
                DisplayTime = info.m_displayTime.Ticks,
                ReadedExpiredTime = info.m_readedExpiredTime
            };
            // Attachments are sent only when the flag is set and the list is non-null. A mail
            // holding items with m_hasAttachment false sends no items, and a set flag with a null
            // list sends an empty list.
            if (info.m_hasAttachment && info.m_attachmentList != null)
            {
                foreach (ItemInfo itemInfo in info.m_attachmentList)
                {
                    proMailInfo.AttchmentList.Add(Convert2ProItemInfo(itemInfo));
                }
            }
            // A null parameter list leaves the protocol list empty, and Convert2MailInfo turns
            // empty back into null. So null and empty both arrive as null after a round trip.
            if (info.m_titleFormatStrParamList != null)
            {
                foreach (FormatStringParamInfo formatStringParamInfo in info.m_titleFormatStrParamList)
                {
                    proMailInfo.TitleFormatStrParamList.Add(Convert2ProFormatStringParamInfo(formatStringParamInfo));
                }
            }
            if (info.m_contentFormatStrParamList != null)
            {
                foreach (FormatStringParamInfo formatStringParamInfo2 in info.m_contentFormatStrParamList)
                {
                    proMailInfo.ContentFormatStrParamList.Add(Convert2ProFormatStringParamInfo(formatStringParamInfo2));
                }
            }
            return proMailInfo;
        }

        /// <summary>
        /// Wraps the item converter with the store-slot metadata: index, deleted flag, flag and
        /// version. m_itemInfo must be non-null because Convert2ProItemInfo dereferences it.
        /// </summary>
        public static ProStoreItemInfo Convert2ProStoreItemInfo(StoreItemInfo itemInfo)
        {
            return new ProStoreItemInfo
            {
                ItemInfo = Convert2ProItemInfo(itemInfo.m_itemInfo),
                Deleted = itemInfo.m_deleted,
                Flag = itemInfo.m_flag,
                Index = itemInfo.m_index,
                Version = itemInfo.m_version
            };
        }

        /// <summary>
        /// Inverse of Convert2ProStoreItemInfo. The protocol ItemInfo must be present or
        /// Convert2ItemInfo throws.
        /// </summary>
        public static StoreItemInfo Convert2StoreItemInfo(ProStoreItemInfo proItemInfo)
        {
            return new StoreItemInfo
            {
                m_index = proItemInfo.Index,
                m_deleted = proItemInfo.Deleted,
                m_version = proItemInfo.Version,
                m_flag = proItemInfo.Flag,
                m_itemInfo = Convert2ItemInfo(proItemInfo.ItemInfo)
            };
        }

        /// <summary>
        /// Ship store entries carry the item plus its store index and freezing flag. They have no
        /// deleted, flag or version fields, unlike general store entries.
        /// </summary>
        public static ProShipStoreItemInfo Convert2ProShipStoreItemInfo(ShipStoreItemInfo shipItemInfo)
        {
            return new ProShipStoreItemInfo
            {
                ItemInfo = Convert2ProItemInfo(shipItemInfo.m_itemInfo),
                StoreIndex = shipItemInfo.m_storeIndex,
                IsFreezing = shipItemInfo.m_isFreezing
            };
        }

        /// <summary>
        /// Inverse of Convert2ProShipStoreItemInfo. proItemInfo.ItemInfo must be non-null.
        /// </summary>
        public static ShipStoreItemInfo Convert2ShipStoreItemInfo(ProShipStoreItemInfo proItemInfo)
        {
            return new ShipStoreItemInfo
            {
                m_itemInfo = Convert2ItemInfo(proItemInfo.ItemInfo),
                m_storeIndex = proItemInfo.StoreIndex,
                m_isFreezing = proItemInfo.IsFreezing
            };
        }

        /// <summary>
        /// Unlike Convert2ItemInfoList, only null input returns null. An empty input with 0 entries
        /// returns a new empty list, so callers here can tell no list from an empty list.
        /// </summary>
        public static List<ShipStoreItemInfo> Convert2ShipStoreItemInfoList(List<ProShipStoreItemInfo> proItemList)
        {
            if (proItemList == null)
            {
                return null;
            }
            List<ShipStoreItemInfo> list = new List<ShipStoreItemInfo>();
            using (List<ProShipStoreItemInfo>.Enumerator enumerator = proItemList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProShipStoreItemInfo proInfo = enumerator.Current;
                    list.Add(Convert2ShipStoreItemInfo(proInfo));
                }
            }
            return list;
        }

        /// <summary>
        /// Extension method. The update has three independent slots: normal, bind and freezing. A
        /// change value is copied only when its matching item is non-null, so a change value paired
        /// with a null item is dropped and the protocol field keeps its default.
        /// </summary>
        public static ProStoreItemUpdateInfo Convert2ProStoreItemUpdateInfo(this StoreItemUpdateInfo updateInfo)
        {
            ProStoreItemUpdateInfo proStoreItemUpdateInfo = new ProStoreItemUpdateInfo();
            if (updateInfo.m_item != null)
            {
                proStoreItemUpdateInfo.ChangeValue = updateInfo.m_changeValue;
                proStoreItemUpdateInfo.Item = Convert2ProStoreItemInfo(updateInfo.m_item);
            }
            if (updateInfo.m_bindItem != null)
            {
                proStoreItemUpdateInfo.BindItemChangeValue = updateInfo.m_bindItemChangeValue;
                proStoreItemUpdateInfo.BindItem = Convert2ProStoreItemInfo(updateInfo.m_bindItem);
            }
            if (updateInfo.m_freezingItem != null)
            {
                proStoreItemUpdateInfo.FreezingItemChangeValue = updateInfo.m_freezingItemChangeValue;
                proStoreItemUpdateInfo.FreezingItem = Convert2ProStoreItemInfo(updateInfo.m_freezingItem);
            }
            return proStoreItemUpdateInfo;
        }

        /// <summary>
        /// Inverse extension. Each slot is filled only when the protocol item is present. Absent
        /// slots leave both the item and its change value at the defaults StoreItemUpdateInfo sets
        /// when constructed.
        /// </summary>
        public static StoreItemUpdateInfo Convert2StoreItemUpdateInfo(this ProStoreItemUpdateInfo proInfo)
        {
            StoreItemUpdateInfo storeItemUpdateInfo = new StoreItemUpdateInfo();
            if (proInfo.Item != null)
            {
                storeItemUpdateInfo.m_changeValue = proInfo.ChangeValue;
                storeItemUpdateInfo.m_item = Convert2StoreItemInfo(proInfo.Item);
            }
            if (proInfo.BindItem != null)
            {
                storeItemUpdateInfo.m_bindItemChangeValue = proInfo.BindItemChangeValue;
                storeItemUpdateInfo.m_bindItem = Convert2StoreItemInfo(proInfo.BindItem);
            }
            if (proInfo.FreezingItem != null)
            {
                storeItemUpdateInfo.m_freezingItemChangeValue = proInfo.FreezingItemChangeValue;
                storeItemUpdateInfo.m_freezingItem = Convert2StoreItemInfo(proInfo.FreezingItem);
            }
            return storeItemUpdateInfo;
        }

        /// <summary>
        /// Same three-slot rule as Convert2ProStoreItemUpdateInfo, using ship store entries. The
        /// field names differ between the sides, for example m_shipBindItem maps to ShipBindItem,
        /// while m_bindItemChangeValue maps to BindItemChangeValue.
        /// </summary>
        public static ProShipStoreItemUpdateInfo Convert2ProShipStoreItemUpdateInfo(ShipStoreItemUpdateInfo updateInfo)
        {
            ProShipStoreItemUpdateInfo proShipStoreItemUpdateInfo = new ProShipStoreItemUpdateInfo();
            if (updateInfo.m_shipItem != null)
            {
                proShipStoreItemUpdateInfo.ChangeValue = updateInfo.m_changeValue;
                proShipStoreItemUpdateInfo.ShipItem = Convert2ProShipStoreItemInfo(updateInfo.m_shipItem);
            }
            if (updateInfo.m_shipBindItem != null)
            {
                proShipStoreItemUpdateInfo.BindItemChangeValue = updateInfo.m_bindItemChangeValue;
                proShipStoreItemUpdateInfo.ShipBindItem = Convert2ProShipStoreItemInfo(updateInfo.m_shipBindItem);
            }
            if (updateInfo.m_shipFreezingItem != null)
            {
                proShipStoreItemUpdateInfo.FreezingItemChangeValue = updateInfo.m_freezingItemChangeValue;
                proShipStoreItemUpdateInfo.ShipFreezingItem = Convert2ProShipStoreItemInfo(updateInfo.m_shipFreezingItem);
            }
            return proShipStoreItemUpdateInfo;
        }

        /// <summary>
        /// Inverse of Convert2ProShipStoreItemUpdateInfo, with a slot filled only when its protocol
        /// ship item is non-null.
        /// </summary>
        public static ShipStoreItemUpdateInfo Convert2ShipStoreItemUpdateInfo(ProShipStoreItemUpdateInfo proInfo)
        {
            ShipStoreItemUpdateInfo shipStoreItemUpdateInfo = new ShipStoreItemUpdateInfo();
            if (proInfo.ShipItem != null)
            {
                shipStoreItemUpdateInfo.m_changeValue = proInfo.ChangeValue;
                shipStoreItemUpdateInfo.m_shipItem = Convert2ShipStoreItemInfo(proInfo.ShipItem);
            }
            if (proInfo.ShipBindItem != null)
            {
                shipStoreItemUpdateInfo.m_bindItemChangeValue = proInfo.BindItemChangeValue;
                shipStoreItemUpdateInfo.m_shipBindItem = Convert2ShipStoreItemInfo(proInfo.ShipBindItem);
            }
            if (proInfo.ShipFreezingItem != null)
            {
                shipStoreItemUpdateInfo.m_freezingItemChangeValue = proInfo.FreezingItemChangeValue;
                shipStoreItemUpdateInfo.m_shipFreezingItem = Convert2ShipStoreItemInfo(proInfo.ShipFreezingItem);
            }
            return shipStoreItemUpdateInfo;
        }

        /// <summary>
        /// Guild updates have a single slot. The change value travels only with a non-null item.
        /// </summary>
        public static ProGuildStoreItemUpdateInfo Convert2ProGuildStoreItemUpdateInfo(GuildStoreItemUpdateInfo updateInfo)
        {
            ProGuildStoreItemUpdateInfo proGuildStoreItemUpdateInfo = new ProGuildStoreItemUpdateInfo();
            if (updateInfo.m_item != null)
            {
                proGuildStoreItemUpdateInfo.ChangeValue = updateInfo.m_changeValue;
                proGuildStoreItemUpdateInfo.Item = Convert2ProGuildStoreItemInfo(updateInfo.m_item);
            }
            return proGuildStoreItemUpdateInfo;
        }

        /// <summary>
        /// Inverse of Convert2ProGuildStoreItemUpdateInfo. A missing Item leaves the whole result
        /// at its constructed defaults.
        /// </summary>
        public static GuildStoreItemUpdateInfo Convert2GuildStoreItemUpdateInfo(ProGuildStoreItemUpdateInfo proInfo)
        {
            GuildStoreItemUpdateInfo guildStoreItemUpdateInfo = new GuildStoreItemUpdateInfo();
            if (proInfo.Item != null)
            {
                guildStoreItemUpdateInfo.m_changeValue = proInfo.ChangeValue;
                guildStoreItemUpdateInfo.m_item = Convert2GuildStoreItemInfo(proInfo.Item);
            }
            return guildStoreItemUpdateInfo;
        }

        /// <summary>
        /// Same shape as Convert2ProStoreItemInfo, but built from GuildStoreItemInfo. m_itemInfo
        /// must be non-null.
        /// </summary>
        public static ProGuildStoreItemInfo Convert2ProGuildStoreItemInfo(GuildStoreItemInfo itemInfo)
        {
            return new ProGuildStoreItemInfo
            {
                ItemInfo = Convert2ProItemInfo(itemInfo.m_itemInfo),
                Deleted = itemInfo.m_deleted,
                Flag = itemInfo.m_flag,
                Index = itemInfo.m_index,
                Version = itemInfo.m_version
            };
        }

        /// <summary>
        /// Inverse of Convert2ProGuildStoreItemInfo. ItemInfo on the protocol side must be present.
        /// </summary>
        public static GuildStoreItemInfo Convert2GuildStoreItemInfo(ProGuildStoreItemInfo proInfo)
        {
            return new GuildStoreItemInfo
            {
                m_index = proInfo.Index,
                m_deleted = proInfo.Deleted,
                m_version = proInfo.Version,
                m_flag = proInfo.Flag,
                m_itemInfo = Convert2ItemInfo(proInfo.ItemInfo)
            };
        }

        /// <summary>
        /// The parameter id enum is sent as an int and the value is copied unchanged.
        /// </summary>
        public static ProCustomizedParameterInfo Convert2ProCustomizedParameterInfo(CustomizedParameterInfo info)
        {
            return new ProCustomizedParameterInfo
            {
                Id = (int)info.m_id,
                Value = info.m_value
            };
        }

        /// <summary>
        /// The int Id is cast back to CustomizedParameter with no range check.
        /// </summary>
        public static CustomizedParameterInfo Convert2CustomizedParameterInfo(ProCustomizedParameterInfo proInfo)
        {
            return new CustomizedParameterInfo
            {
                m_id = (CustomizedParameter)proInfo.Id,
                m_value = proInfo.Value
            };
        }

        /// <summary>
        /// Note the renaming: the local m_storeIndex travels as ItemIndex.
        /// </summary>
        public static ProShipSlotGroupInfo Convert2ProShipSlotGroupInfo(ShipSlotGroupInfo slotGroupInfo)
        {
            return new ProShipSlotGroupInfo
            {
                ConfigId = slotGroupInfo.m_configId,
                ItemType = (int)slotGroupInfo.m_itemType,
                ItemIsBind = slotGroupInfo.m_itemIsBind,
                ItemIndex = slotGroupInfo.m_storeIndex,
                ItemIsFreezing = slotGroupInfo.m_itemIsFreezing
            };
        }

        /// <summary>
        /// Inverse of Convert2ProShipSlotGroupInfo: ItemIndex comes back as m_storeIndex, and
        /// ItemType is cast unchecked to StoreItemType.
        /// </summary>
        public static ShipSlotGroupInfo Convert2ShipSlotGroupInfo(ProShipSlotGroupInfo proGroupInfo)
        {
            return new ShipSlotGroupInfo
            {
                m_itemType = (StoreItemType)proGroupInfo.ItemType,
                m_configId = proGroupInfo.ConfigId,
                m_itemIsBind = proGroupInfo.ItemIsBind,
                m_storeIndex = proGroupInfo.ItemIndex,
                m_itemIsFreezing = proGroupInfo.ItemIsFreezing
            };
        }

        /// <summary>
        /// Accepts a null ammo. Null produces ConfigId 0, Count 0 and ItemType StoreItemType_Max,
        /// while highSlotIndex is passed through in every case, so each high slot still yields an
        /// entry.
        /// </summary>
        public static ProShipSlotAmmoInfo Convert2ProShipSlotAmmoInfo(AmmoInfo ammo, int highSlotIndex)
        {
            return new ProShipSlotAmmoInfo
            {
                ConfigId = ((ammo != null) ? ammo.m_ammoConfigId : 0),
                ItemType = (int)((ammo != null) ? ammo.m_ammoType : StoreItemType.StoreItemType_Max),
                Count = ((ammo != null) ? ammo.m_ammoCount : 0),
                HighSlotIndex = highSlotIndex
            };
        }

        /// <summary>
        /// CostInfo is read through properties (CostType, P1 to P3) rather than m_ fields. The
        /// three parameters are copied unchanged.
        /// </summary>
        public static ProCostInfo Convert2ProCostInfo(CostInfo info)
        {
            return new ProCostInfo
            {
                Type = (int)info.CostType,
                P1 = info.P1,
                P2 = info.P2,
                P3 = info.P3
            };
        }

        /// <summary>
        /// The int Type is cast back to CostType unchecked. P1 to P3 are copied as they are.
        /// </summary>
        public static CostInfo Convert2CostInfo(ProCostInfo proInfo)
        {
            return new CostInfo
            {
                CostType = (CostType)proInfo.Type,
                P1 = proInfo.P1,
                P2 = proInfo.P2,
                P3 = proInfo.P3
            };
        }

        /// <summary>
        /// Times go out as Ticks, and each cost is converted by Convert2ProCostInfo. m_costList is
        /// iterated without a null check, so it must be non-null.
        /// </summary>
        public static ProTechUpgradeInfo Convert2ProTechUpgradeInfo(TechUpgradeInfo info)
        {
            ProTechUpgradeInfo proTechUpgradeInfo = new ProTechUpgradeInfo
            {
                Id = info.m_id,
                Level = info.m_level,
                StartTime = info.m_startTime.Ticks,
                EndTime = info.m_endTime.Ticks,
                OriginalEndTime = info.m_originalEndTime.Ticks,
                WorkingCaptain = info.m_workingCaptain
            };
            foreach (CostInfo proInfo in info.m_costList)
            {
                proTechUpgradeInfo.CostList.Add(Convert2ProCostInfo(proInfo));
            }
            return proTechUpgradeInfo;
        }

        /// <summary>
        /// Always assigns a new m_costList before filling it, so the result never has a null cost
        /// list, even when CostList is empty. This satisfies the non-null requirement of
        /// Convert2ProTechUpgradeInfo.
        /// </summary>
        public static TechUpgradeInfo Convert2TechUpgradeInfo(ProTechUpgradeInfo proInfo)
        {
            TechUpgradeInfo techUpgradeInfo = new TechUpgradeInfo
            {
                m_id = proInfo.Id,
                m_level = proInfo.Level,
                m_startTime = new DateTime(proInfo.StartTime),
                m_endTime = new DateTime(proInfo.EndTime),
                m_originalEndTime = new DateTime(proInfo.OriginalEndTime),
                m_workingCaptain = proInfo.WorkingCaptain,
                m_costList = new List<CostInfo>()
            };
            foreach (ProCostInfo proInfo2 in proInfo.CostList)
            {
                techUpgradeInfo.m_costList.Add(Convert2CostInfo(proInfo2));
            }
            return techUpgradeInfo;
        }

        /// <summary>
        /// m_count is sent as CurrencyNum and m_type as an int CurrencyType, alongside the change
        /// value.
        /// </summary>
        public static ProCurrencyUpdateInfo Convert2ProCurrencyUpdateInfo(CurrencyUpdateInfo info)
        {
            return new ProCurrencyUpdateInfo
            {
                CurrencyType = (int)info.m_type,
                CurrencyNum = info.m_count,
                ChangeValue = info.m_changeValue
            };
        }

        /// <summary>
        /// Extension form of the inverse. The int CurrencyType is cast to CurrencyType with no
        /// range check.
        /// </summary>
        public static CurrencyUpdateInfo Convert2CurrencyUpdateInfo(this ProCurrencyUpdateInfo proInfo)
        {
            return new CurrencyUpdateInfo
            {
                m_type = (CurrencyType)proInfo.CurrencyType,
                m_count = proInfo.CurrencyNum,
                m_changeValue = proInfo.ChangeValue
            };
        }
    }
}
