// Stand-in for the game server: the settings area's requests (the GM panel's commands, the gift
// CD key: valid only as AccountStore holds it, the user info page) and the
// system announcements pushed to a player who enters the world.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class ClientSession
    {
        // The client's ConfigDataSystemMessage rows of the server-pushed announcements (type
        // ServerPush: the text comes with the notice).
        public static readonly int[] AnnouncementMessageIds = { 37001, 37002 };
        public static readonly string[] Announcements =
        {
            "Welcome, commander: the stand-in server is open.",
            "Maintenance notice: the server restarts with no warning; your progress lasts for its run.",
        };

        /// <summary>
        /// The settings area's messages; false for any other.
        /// </summary>
        private bool HandleSettings(ReceivedPackage package)
        {
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_ExchangeGiftCDKeyReq:
                    var giftKey = (ExchangeGiftCDKeyReq)package.Msg;
                    var exchanged = new ExchangeGiftCDKeyAck { Result = m_store.ExchangeGiftCDKey(giftKey.GiftCDkey) };
                    m_log(string.Format("{0}: ExchangeGiftCDKeyReq \"{1}\" -> {2}", m_name, giftKey.GiftCDkey, exchanged.Result));
                    Send(exchanged);
                    return true;
                case LibClientProtoProvider.MsgId_PlayerUserInfoOpenReq:
                    // The user info web page opens for a player the server knows.
                    var userInfo = new PlayerUserInfoOpenAck { Result = m_store.GetCharacter(m_account) != null ? 0 : ErrorCode.ErrCodeCharacterObserverDestGameUserIdError };
                    m_log(string.Format("{0}: PlayerUserInfoOpenReq -> {1}", m_name, userInfo.Result));
                    Send(userInfo);
                    return true;
                case LibClientProtoProvider.MsgId_GMClientProtocolReq:
                    OnGMClientProtocolReq((GMClientProtocolReq)package.Msg);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A GM command as the panel sends it: the name, then key/value pairs. GMDISCONNECT drops
        /// this connection after the ack (the client then logs in again by its session);
        /// GMADDITEM gives an item of the item, weapon, equipment, ammo, crack box, ship or feats book tables (or a chip) to the
        /// item store and GMADDCURRENCY adds to a currency (the station's money source); GMADDEXP
        /// gives experience (the character's level rises with it, AccountStore.AddExp) and tells the
        /// client (PlayerExpAddNtf). GMCAPTAINSHIPLOST marks a hired captain's current ship as needing repair. GMGUILDOCCUPY gives the player's guild a solar system no guild
        /// holds (the stand-in runs no sovereignty battle, whose win would). GMADDQUEST offers a quest
        /// of the quest table that the character neither has nor has done (OfferQuest). GMGUILDADDITEM puts an item into the
        /// player's guild's store (its productions and purchase orders, which would, are not run). GMGUILDADDINFORMATIONPOINT gives the
        /// player's guild information points (its held systems' daily income, which would, is not run). Any other command, or one whose values do not name an item, a
        /// currency and a positive count, is refused with ArgumentError.
        /// </summary>
        private void OnGMClientProtocolReq(GMClientProtocolReq req)
        {
            var parts = (req.CmdParameterList ?? string.Empty).Split(new[] { ' ', ',', ':', '=' }, StringSplitOptions.RemoveEmptyEntries);
            var command = parts.Length > 0 ? parts[0].ToUpperInvariant() : string.Empty;
            var values = new Dictionary<string, long>();
            for (var i = 1; i + 1 < parts.Length; i += 2)
            {
                long value;
                if (long.TryParse(parts[i + 1], out value))
                {
                    values[parts[i].ToUpperInvariant()] = value;
                }
            }
            var ack = new GMClientProtocolAck { Result = (int)ErrorCodes.ArgumentError };
            var character = m_store.GetCharacter(m_account);
            var items = new List<ProStoreItemUpdateInfo>();
            PlayerCurrencyInfoNtf currency = null;
            uint expAdded = 0;
            long type, id, count;
            if (command == "GMDISCONNECT" && parts.Length == 1)
            {
                ack.Result = (int)ErrorCodes.OK;
            }
            else if (command == "GMADDITEM" && character != null && parts.Length == 7
                && values.TryGetValue("ITEMTYPE", out type) && values.TryGetValue("CONFIGID", out id) && values.TryGetValue("COUNT", out count)
                && (ItemIds(type).Contains(id) || type == (long)StoreItemType.StoreItemType_Chip && m_store.IsChip((int)id))
                && count > 0 && count <= int.MaxValue)
            {
                items.AddRange(character.ChangeItemCount((StoreItemType)type, (int)id, (int)count));
                ack.Result = (int)ErrorCodes.OK;
            }
            else if (command == "GMADDCURRENCY" && character != null && parts.Length == 5
                && values.TryGetValue("CURRENCYTYPE", out type) && values.TryGetValue("COUNT", out count)
                && type >= (long)CurrencyType.CurrencyType_BindMoney && type <= (long)CurrencyType.CurrencyType_RealMoney && count > 0 && count <= int.MaxValue)
            {
                var amount = character.ChangeCurrency((CurrencyType)type, count);
                currency = new PlayerCurrencyInfoNtf { UpdateInfo = new ProCurrencyUpdateInfo { ChangeValue = count, CurrencyNum = amount, CurrencyType = (int)type } };
                ack.Result = (int)ErrorCodes.OK;
            }
            else if (command == "GMCAPTAINSHIPLOST" && character != null && parts.Length == 3 && values.TryGetValue("CAPTAINID", out id)
                && character.HiredCaptains.Exists(c => c.Info.m_staticInfo.m_instanceId == (ulong)id))
            {
                // The captain's ship is lost as a lost wingman's or delegate fleet's is (the stand-in
                // fights neither): it needs repair, told at the next login (the captain's section).
                var captain = character.HiredCaptains.Find(c => c.Info.m_staticInfo.m_instanceId == (ulong)id);
                captain.Info.m_dynamicInfo.m_availableShipList.Find(s => s.m_npcCaptainShipId == captain.Info.m_dynamicInfo.m_currShipId).m_needRepair = true;
                captain.Version++;
                ack.Result = (int)ErrorCodes.OK;
            }
            else if (command == "GMADDEXP" && character != null && parts.Length == 3
                && values.TryGetValue("EXP", out count) && count > 0 && count <= int.MaxValue)
            {
                expAdded = m_store.AddExp(m_account, (uint)count);
                ack.Result = (int)ErrorCodes.OK;
            }
            else if (command == "GMGUILDADDITEM" && character != null && parts.Length == 7 && m_store.FindGuild(character.GuildId) != null
                && values.TryGetValue("ITEMTYPE", out type) && values.TryGetValue("CONFIGID", out id) && values.TryGetValue("COUNT", out count)
                && ItemIds(type).Contains(id) && count > 0 && count <= int.MaxValue)
            {
                m_store.ChangeGuildStoreItem(m_store.FindGuild(character.GuildId), (StoreItemType)type, (int)id, (int)count);
                ack.Result = (int)ErrorCodes.OK;
            }
            else if (command == "GMGUILDADDINFORMATIONPOINT" && character != null && parts.Length == 3
                && values.TryGetValue("COUNT", out count) && count > 0 && count <= int.MaxValue)
            {
                ack.Result = m_store.AddGuildInformationPoint(m_account, count);
            }
            else if (command == "GMGUILDOCCUPY" && character != null && parts.Length == 3
                && values.TryGetValue("SOLARSYSTEMID", out id) && Flight.GetSolarSystem((int)id) != null)
            {
                ack.Result = m_store.OccupySolarSystem(m_account, (int)id);
            }
            else if (command == "GMADDQUEST" && character != null && parts.Length == 3
                && values.TryGetValue("QUESTID", out id) && QuestConfigs.ContainsKey((int)id) && OfferQuest(character, QuestConfigs[(int)id]))
            {
                ack.Result = (int)ErrorCodes.OK;
            }
            m_log(string.Format("{0}: GMClientProtocolReq \"{1}\" -> {2}", m_name, req.CmdParameterList, ack.Result));
            Send(ack);
            SendItemUpdates(items);
            if (currency != null)
            {
                Send(currency);
            }
            if (expAdded > 0)
            {
                m_log(string.Format("{0}: experience +{1}, level {2}", m_name, expAdded, character.Level));
                Send(new PlayerExpAddNtf { ExpAdd = expAdded, IgnoreDailyExpLimit = true });
            }
            if (command == "GMDISCONNECT" && ack.Result == (int)ErrorCodes.OK)
            {
                m_connection.Disconnect();
            }
        }

        private readonly Dictionary<long, HashSet<long>> m_itemIds = new Dictionary<long, HashSet<long>>();

        // The ids GMADDITEM gives of an item type: the rows of its table (items, weapons,
        // equipment, ammo, blueprints, crack boxes, ships, feats books); none for another type.
        private HashSet<long> ItemIds(long type)
        {
            HashSet<long> ids;
            if (!m_itemIds.TryGetValue(type, out ids))
            {
                var root = m_settings.FindDataRoot();
                switch ((StoreItemType)type)
                {
                    case StoreItemType.StoreItemType_Normal:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataNormalItemInfo>(root, "ConfigDataNormalItemInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    case StoreItemType.StoreItemType_Weapon:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataWeaponInfo>(root, "ConfigDataWeaponInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    case StoreItemType.StoreItemType_Equip:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataShipEquipInfo>(root, "ConfigDataShipEquipInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    case StoreItemType.StoreItemType_NormalAmmo:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataAmmoInfo>(root, "ConfigDataAmmoInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    case StoreItemType.StoreItemType_ProduceBlueprint:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataProduceBlueprintInfo>(root, "ConfigDataProduceBlueprintInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    case StoreItemType.StoreItemType_CrackBox:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataCrackBoxInfo>(root, "ConfigDataCrackBoxInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    case StoreItemType.StoreItemType_Ship:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataSpaceShipInfo>(root, "ConfigDataSpaceShipInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    case StoreItemType.StoreItemType_FeatsBook:
                        ids = new HashSet<long>(ConfigDataFiles.ReadRows<ConfigDataNpcCaptainFeatsBookInfo>(root, "ConfigDataNpcCaptainFeatsBookInfo.asset", m_log).Select(r => (long)r.ID));
                        break;
                    default:
                        ids = new HashSet<long>();
                        break;
                }
                m_itemIds[type] = ids;
            }
            return ids;
        }

        // The announcements go out this long after a world enter, once the client's screens that
        // show them are up.
        public static readonly TimeSpan AnnouncementDelay = TimeSpan.FromSeconds(5);

        private DateTime? m_announcementsDue;

        /// <summary>
        /// The server's announcements, one notice each (the station screen's announcement bar
        /// shows them in turn), when they are due; the same texts are in the login announcement
        /// of the HTTP side.
        /// </summary>
        private void SendDueAnnouncements(DateTime now)
        {
            if (IsClosed || m_announcementsDue == null || now < m_announcementsDue.Value)
            {
                return;
            }
            m_announcementsDue = null;
            m_log(string.Format("{0}: SystemAnnouncementNtf {1}", m_name, string.Join(", ", AnnouncementMessageIds)));
            for (var i = 0; i < AnnouncementMessageIds.Length; i++)
            {
                Send(new SystemAnnouncementNtf { Id = AnnouncementMessageIds[i], Content = Announcements[i] });
            }
        }
    }
}
