/*
 * Turns a ship's captain into a source of properties for a properties calculator. There are three
 * concrete kinds: a hired NPC captain, a default NPC captain and a player captain. The shared base
 * holds basic property values and one driving licence id/level pair. It answers only additive
 * lookups for four base character properties, in group 0 with mask 1, and never reports min, max
 * or multiplier contributions. The hired captain resolves its name when it is built, and its
 * static helpers turn an NPC captain record into an NPC ship instance carrying in-space buffs from
 * the captain's feats. The player captain keeps player PVP, faction credit, activity and currency
 * data supplied by its creator and returns them as given.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBInSpaceShipCaptainBase : ILBInSpaceShipCaptain
    {
        /// <summary>
        /// May be null when the parameterless constructor is used, in which case every additive
        /// property lookup reports false with a result of 0.
        /// </summary>
        protected BasicPropertiesInfo m_basicPropertiesInfo;
        protected int m_drivingLicenseId;
        protected int m_drivingLicenseLevel;

        /// <summary>
        /// Leaves the licence id at 0, so GetDrivingLicenseLevelById returns null for every id.
        /// </summary>
        public LBInSpaceShipCaptainBase()
        {
        }

        public LBInSpaceShipCaptainBase(BasicPropertiesInfo basicPropertiesInfo, int drivingLicenseId, int drivingLicenseLevel)
        {
            m_basicPropertiesInfo = basicPropertiesInfo;
            m_drivingLicenseId = drivingLicenseId;
            m_drivingLicenseLevel = drivingLicenseLevel;
        }

        /// <summary>
        /// Returns a level only for the single licence this captain holds. For example, with stored
        /// id 5 and level 3, a query for 5 gives 3 and a query for 7 gives null. Id 0 is treated as
        /// "no licence" and returns null before the comparison, even when the stored id is also 0.
        /// </summary>
        public int? GetDrivingLicenseLevelById(int drivingLicenseId)
        {
            if (drivingLicenseId == 0)
            {
                return null;
            }

            if (drivingLicenseId == m_drivingLicenseId)
            {
                return m_drivingLicenseLevel;
            }

            return null;
        }

        public int GetDrivingLicenseId()
        {
            return m_drivingLicenseId;
        }

        /// <summary>
        /// Group 0 is the only group, matching bit 0 of the mask returned by
        /// GetPropertiesGroupMask.
        /// </summary>
        public bool HasPropertiesGroup(int cacheGroup)
        {
            return cacheGroup == 0;
        }

        /// <summary>
        /// These four ids are exactly the ones the switch in GetPropertiesByIdAdd fills in. The two
        /// lists must be changed together.
        /// </summary>
        public bool HasProperty(int propertiesId)
        {
            if (propertiesId == ((int)PropertiesId.PropertiesId_CharactorAttack_Base) ||
                propertiesId == ((int)PropertiesId.PropertiesId_CharactorDefence_Base) ||
                propertiesId == ((int)PropertiesId.PropertiesId_CharactorElectron_Base) ||
                propertiesId == ((int)PropertiesId.PropertiesId_CharactorDrive_Base))
            {
                return true;
            }

            return false;
        }

        public uint GetPropertiesGroupMask()
        {
            return 1u;
        }

        /// <summary>
        /// Reads one of the four basic values and ignores ctx. The return value means "contributes
        /// a nonzero amount". For example, a basic attack of 12.5 gives result 12.5 and true. A
        /// listed property whose value is 0 gives false, exactly like an unknown id.
        /// </summary>
        public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            if (m_basicPropertiesInfo == null)
            {
                return false;
            }

            switch (propertiesId)
            {
                case ((int)PropertiesId.PropertiesId_CharactorAttack_Base):
                    result = m_basicPropertiesInfo.m_propertyBasicAttack;
                    break;
                case ((int)PropertiesId.PropertiesId_CharactorDefence_Base):
                    result = m_basicPropertiesInfo.m_propertyBasicDefence;
                    break;
                case ((int)PropertiesId.PropertiesId_CharactorElectron_Base):
                    result = m_basicPropertiesInfo.m_propertyBasicElectron;
                    break;
                case ((int)PropertiesId.PropertiesId_CharactorDrive_Base):
                    result = m_basicPropertiesInfo.m_propertyBasicDrive;
                    break;
                default:
                    break;
            }

            return result != 0;
        }

        /// <summary>
        /// The captain adds no min, max or multiplier terms. Each of these four lookups reports
        /// false with a result of 0.
        /// </summary>
        public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            return false;
        }

        /// <summary>
        /// Actions passed in are not stored, so this object never raises group-dirty notifications.
        /// </summary>
        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        /// <summary>
        /// Identity members that each captain kind answers for itself; the property logic above is
        /// shared.
        /// </summary>
        public abstract bool IsPlayerCaptain();
        public abstract bool IsHiredCaptain();
        public abstract string GetPlayerGameUserId();
        public abstract ulong GetHiredCaptainInstanceId();
        public abstract string GetCaptainName();
        public abstract int GetCaptainFirstNameId();
        public abstract int GetCaptainLastNameId();
    }

    [Serializable]
    public class LBInSpaceShipHiredCaptain : LBInSpaceShipCaptainBase
    {
        private string m_playerGameUserId;
        private string m_playerName;
        /// <summary>
        /// Dereferenced in the constructor, so it must not be null when that constructor runs. The
        /// getters below still fall back to 0 when it is null.
        /// </summary>
        private NpcCaptainInfo m_hiredCaptainInfo;
        private string m_captainName;

        /// <summary>
        /// guildId is accepted here but not stored by this class.
        /// </summary>
        public LBInSpaceShipHiredCaptain(BasicPropertiesInfo basicPropertiesInfo, int drivingLicenseId, int drivingLicenseLevel, string playerGameUserId, string playerName, NpcCaptainInfo hiredCaptainInfo, uint guildId = 0)
            : base(basicPropertiesInfo, drivingLicenseId, drivingLicenseLevel)
        {
            m_playerGameUserId = playerGameUserId;
            m_playerName = playerName;
            m_hiredCaptainInfo = hiredCaptainInfo;
            // The display name is resolved once, from the first-name id, last-name id and grand
            // faction. Later changes to the captain info do not update m_captainName.
            m_captainName = LBStaticHiredCaptain.GetCaptainNameByNameId(m_hiredCaptainInfo.m_staticInfo.m_firstNameId, m_hiredCaptainInfo.m_staticInfo.m_lastNameId, m_hiredCaptainInfo.m_staticInfo.m_grandFaction);
        }

        /// <summary>
        /// Derives the basic properties, licence id and licence level from the captain info through
        /// LBStaticHiredCaptain, then forwards the owner's identity to the constructor.
        /// </summary>
        public static LBInSpaceShipHiredCaptain CreateLBInSpaceShipHiredCaptain(NpcCaptainInfo captainInfo, string ownerPlayerGameUserId, string ownerPlayerName, uint ownerPlayerGuildId)
        {
            var basicPropertiesInfo = LBStaticHiredCaptain.CalcCaptainBasicProperties(captainInfo);
            var drivingLicenseId = LBStaticHiredCaptain.GetCaptainDrivingLicenseId(captainInfo);
            var drivingLicenseLevel = LBStaticHiredCaptain.GetCaptainDrivingLicenseLevel(captainInfo);
            return new LBInSpaceShipHiredCaptain(basicPropertiesInfo, drivingLicenseId, drivingLicenseLevel, ownerPlayerGameUserId, ownerPlayerName, captainInfo, ownerPlayerGuildId);
        }

        /// <summary>
        /// Finds the captain's current ship config, maps it to an NPC monster config id and creates
        /// a ship instance from that id. It then appends the given store items, then the captain's
        /// feat buffs, then the caller's extra static buffs, so feat buffs come before caller buffs
        /// in m_staticBufList. If either lookup fails it logs an error and returns null.
        /// </summary>
        public static SolarSystemNpcShipInstanceInfo CreateNpcSpaceShipInstanceInfoByNpcCaptainInfo(
            NpcCaptainInfo captainInfo,
            List<int> captainStaticBufList = null,
            List<ShipStoreItemInfo> initShipStoreItemList = null)
        {
            var shipId = captainInfo.m_dynamicInfo.m_currShipId;
            var configDataNpcCaptainShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(shipId);
            // A missing captain-ship config ends the build here, before any NPC ship is created.
            if (configDataNpcCaptainShipInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "ServerSpaceScene::CreateNpcSpaceShipInstanceInfoByNpcCaptainInfo CaptainShipId={0} error.", shipId);
                return null;
            }

            var npcShipId = configDataNpcCaptainShipInfo.NpcMonsterConfId;
            var spaceShipInstanceInfo = NpcShipDataContainerBase.CreateNpcSpaceShipInstanceInfoByNpcShipId(npcShipId, 0, true, null);
            if (spaceShipInstanceInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "ServerSpaceScene::CreateNpcSpaceShipInstanceInfoByNpcCaptainInfo npcShipId={0} error.", npcShipId);
                return null;
            }

            if (initShipStoreItemList != null)
            {
                // Store items are appended to whatever list the created instance already holds.
                spaceShipInstanceInfo.m_shipStoreItemList.AddRange(initShipStoreItemList);
            }

            CollectCaptainFeatsInSpaceBufList(captainInfo, spaceShipInstanceInfo.m_staticBufList);

            if( captainStaticBufList != null)
            {
                spaceShipInstanceInfo.m_staticBufList.AddRange(captainStaticBufList);
            }

            return spaceShipInstanceInfo;
        }

        /// <summary>
        /// Gathers buff ids from the captain's initial feats first, then from its addition feats. A
        /// feat is skipped if its config is missing or its type is Ship or BuffForPlayer. Otherwise
        /// its passive-skill buff id is added only when that buff config is marked InSpaceBuf.
        /// Duplicate ids are not filtered. When bufList is null, the ids go into a new local list
        /// that the caller never receives.
        /// </summary>
        public static void CollectCaptainFeatsInSpaceBufList(NpcCaptainInfo captainInfo, List<int> bufList)
        {
            if (bufList == null)
            {
                bufList = new List<int>();
            }

            foreach (var info in captainInfo.GetInitFeats())
            {
                var data = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(info.ID);
                if (data == null)
                {
                    continue;
                }
                if (data.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                {
                    continue;
                }
                if (data.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_BuffForPlayer) 
                {
                    continue; 
                }
                // The feat's level is passed along with its config when the feat is wrapped to
                // resolve its passive-skill buff config.
                var feats = new LBNpcCaptainFeats(data, info.Level);
                var bufConfig = feats.GetPassiveSkillBufConfigInfo();
                if (bufConfig != null && bufConfig.InSpaceBuf)
                {
                    bufList.Add(bufConfig.ID);
                }
            }

            // Same filtering as the initial-feat loop. The ids are appended after those from the
            // initial feats.
            foreach (var info in captainInfo.GetAdditionFeats())
            {
                var data = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(info.ID);
                if (data == null)
                {
                    continue;
                }
                if (data.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                {
                    continue;
                }
                if (data.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_BuffForPlayer)
                {
                    continue;
                }
                var feats = new LBNpcCaptainFeats(data, info.Level);
                var bufConfig = feats.GetPassiveSkillBufConfigInfo();
                if (bufConfig != null && bufConfig.InSpaceBuf)
                {
                    bufList.Add(bufConfig.ID);
                }
            }
        }

        public override bool IsPlayerCaptain()
        {
            return false;
        }

        public override bool IsHiredCaptain()
        {
            return true;
        }

        public override string GetPlayerGameUserId()
        {
            return m_playerGameUserId;
        }

        public override ulong GetHiredCaptainInstanceId()
        {
            // Returns 0 when there is no captain info, which matches the value the non-hired
            // captain kinds return.
            return m_hiredCaptainInfo != null ? m_hiredCaptainInfo.m_staticInfo.m_instanceId : 0ul;
        }

        public override string GetCaptainName()
        {
            return m_captainName;
        }

        public override int GetCaptainFirstNameId()
        {
            return m_hiredCaptainInfo != null ? m_hiredCaptainInfo.m_staticInfo.m_firstNameId : 0;
        }

        public override int GetCaptainLastNameId()
        {
            return m_hiredCaptainInfo != null ? m_hiredCaptainInfo.m_staticInfo.m_lastNameId : 0;
        }

        public NpcCaptainInfo GetNpcCaptainInfo()
        {
            return m_hiredCaptainInfo;
        }

        public string GetOwnerPlayerName()
        {
            return this.m_playerName;
        }

    }

    /// <summary>
    /// Captain with no identity: every identity member returns an empty string or 0, and only the
    /// base property data and licence are meaningful.
    /// </summary>
    [Serializable]
    public class LBInSpaceShipNpcCaptainDefault : LBInSpaceShipCaptainBase
    {
        public LBInSpaceShipNpcCaptainDefault()
            : base()
        {
        }

        public LBInSpaceShipNpcCaptainDefault(BasicPropertiesInfo basicPropertiesInfo, int drivingLicenseId, int drivingLicenseLevel)
            : base(basicPropertiesInfo, drivingLicenseId, drivingLicenseLevel)
        {
        }

        public override bool IsPlayerCaptain()
        {
            return false;
        }

        public override bool IsHiredCaptain()
        {
            return false;
        }

        public override string GetPlayerGameUserId()
        {
            return string.Empty;
        }

        public override ulong GetHiredCaptainInstanceId()
        {
            return 0ul;
        }

        public override string GetCaptainName()
        {
            return string.Empty;
        }

        public override int GetCaptainFirstNameId()
        {
            return 0;
        }

        public override int GetCaptainLastNameId()
        {
            return 0;
        }
    }
    [Serializable]
    public class LBInSpaceShipPlayerCaptain : LBInSpaceShipCaptainBase, ILBInSpacePlayerShipCaptain
    {
        /// <summary>
        /// May be null. Then GetPlayerGameUserId and GetCaptainName return null, unlike the default
        /// captain, which returns string.Empty.
        /// </summary>
        private IPlayerInfoProvider m_playerInfoProvider;
        private PlayerPVPInfo m_playerPVPInfo;
        private Dictionary<int, float> m_playerFactionCreditMap;
        private int m_playerActivityPoint;
        private Dictionary<ActivityType, int> m_playerActivityCompleteInfo;
        private int m_wormholeGateSolarSystemId;
        private Dictionary<CurrencyType, ulong> m_playerCurrencyInfo;

        /// <summary>
        /// The dictionaries and PVP info are kept as references. The getters below hand out the
        /// same instances, so changes made through either side are visible to both.
        /// </summary>
        public LBInSpaceShipPlayerCaptain(BasicPropertiesInfo basicPropertiesInfo, int drivingLicenseId, int drivingLicenseLevel, IPlayerInfoProvider playerInfoProvider, PlayerPVPInfo playerPVPInfo, Dictionary<int, float> playerFactionCreditMap, int wormholeGateSolarSystemId,
            int playerActivityPoint, Dictionary<ActivityType, int> playerActivityCompleteInfo, Dictionary<CurrencyType, ulong> playerCurrencyInfo)
            : base(basicPropertiesInfo, drivingLicenseId, drivingLicenseLevel)
        {
            m_playerInfoProvider = playerInfoProvider;
            m_playerPVPInfo = playerPVPInfo;
            m_playerFactionCreditMap = playerFactionCreditMap;
            m_wormholeGateSolarSystemId = wormholeGateSolarSystemId;
            m_playerActivityPoint = playerActivityPoint;
            m_playerActivityCompleteInfo = playerActivityCompleteInfo;
            m_playerCurrencyInfo = playerCurrencyInfo;
        }

        public override bool IsPlayerCaptain()
        {
            return true;
        }

        public override bool IsHiredCaptain()
        {
            return false;
        }

        public override string GetPlayerGameUserId()
        {
            return m_playerInfoProvider?.GetPlayerGameUserId();
        }

        public override ulong GetHiredCaptainInstanceId()
        {
            return 0ul;
        }

        public override string GetCaptainName()
        {
            return this.m_playerInfoProvider?.GetPlayerName();
        }

        /// <summary>
        /// Player captains have no name ids; their name comes from the player info provider
        /// instead.
        /// </summary>
        public override int GetCaptainFirstNameId()
        {
            return 0;
        }
        public override int GetCaptainLastNameId()
        {
            return 0;
        }

        /// <summary>
        /// These getters return the values passed to the constructor without copying or checking
        /// them, so any of them may be null if null was supplied.
        /// </summary>
        public PlayerPVPInfo GetPlayerPVPInfo()
        {
            return m_playerPVPInfo;
        }

        public Dictionary<int, float> GetPlayerFactionCreditMap()
        {
            return m_playerFactionCreditMap;
        }

        public int GetWormholeGateSolarSystemId()
        {
            return m_wormholeGateSolarSystemId;
        }
        public int GetPlayerActivityPoint()
        {
            return m_playerActivityPoint;
        }

        public Dictionary<ActivityType, int> GetPlayerActivityCompleteInfo()
        {
            return m_playerActivityCompleteInfo;
        }

        public Dictionary<CurrencyType, ulong> GetPlayerCurrencyInfo()
        {
            return m_playerCurrencyInfo;
        }
    }
}
