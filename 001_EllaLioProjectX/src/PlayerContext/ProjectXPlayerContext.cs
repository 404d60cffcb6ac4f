/*
 * Builds the client-side player state: the constructor gives the data-section, data-container and
 * logic-block fields fresh default instances, and InitDataSections later reassigns many of the
 * section fields with results from InitSingleDataSection and InitDataSectionList. Single sections
 * are requested by their type's simple name, while list sections are requested by type alone. The
 * constructor must run before InitDataSections, because that method writes into members of the
 * guild container the constructor allocates. Before any section is requested, InitDataSections may
 * call ClearDataSectionsCache, depending on a login-settings flag and a stored PlayerPrefs marker.
 * Sections it never touches keep their constructor defaults.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.Utils;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider,
        ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider,
        ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        public bool InitDataSections()
        {
            // Writes a marker to the Unity console so the start of section setup shows up in the
            // log.
            Debug.Log("InitDataSections");
            // The flag is set before any section is requested, so it stays true even if a later
            // call throws partway through the method.
            m_isDataSectionInited = true;

            // Either condition triggers the clear: a changed login user setting, or a stored
            // "DataSectionDirty" value of exactly 1. A missing key counts as not dirty, and a
            // stored 0 or 2 does not trigger it. The key is only read here and is not reset.
            if (GameManager.Instance.IsLoginUserSettingChanged ||
                (PlayerPrefs.HasKey("DataSectionDirty") &&
                 PlayerPrefs.GetInt("DataSectionDirty") == 1))
            {
                // This runs before every InitSingleDataSection and InitDataSectionList call below,
                // so the clear always comes before the sections are requested.
                ClearDataSectionsCache();
            }

            // Each single section is keyed by typeof(T).Name, which is the class name without its
            // namespace, so this key is "DataSectionPlayerLevelMisc". Renaming a section class
            // therefore changes its key.
            m_dsPlayerLevelMisc = InitSingleDataSection<DataSectionPlayerLevelMisc>(typeof(DataSectionPlayerLevelMisc).Name);
            m_dsPlayerSpaceBasic = InitSingleDataSection<DataSectionPlayerSpaceBasic>(typeof(DataSectionPlayerSpaceBasic).Name);
            m_dsMotherShipBasic = InitSingleDataSection<DataSectionMotherShipBasic>(typeof(DataSectionMotherShipBasic).Name);
            m_dsQuest = InitSingleDataSection<DataSectionQuestInfo>(typeof(DataSectionQuestInfo).Name);
            m_dsSignal = InitSingleDataSection<DataSectionSignalListInfo>(typeof(DataSectionSignalListInfo).Name);
            m_dsPlayerPropertiesBasic = InitSingleDataSection<DataSectionPlayerPropertiesBasic>(typeof(DataSectionPlayerPropertiesBasic).Name);
            m_dsPlayerSkill = InitSingleDataSection<DataSectionPlayerSkill>(typeof(DataSectionPlayerSkill).Name);
            m_dsPlayerChip = InitSingleDataSection<DataSectionPlayerChip>(typeof(DataSectionPlayerChip).Name);
            m_dsUserGuideStepInfo = InitSingleDataSection<DataSectionUserGuideStepInfo>(typeof(DataSectionUserGuideStepInfo).Name);
            m_dsActivity = InitSingleDataSection<DataSectionActivityInfo>(typeof(DataSectionActivityInfo).Name);
            m_dsCrack = InitSingleDataSection<DataSectionCrackInfo>(typeof(DataSectionCrackInfo).Name);
            m_dsDelegateMission = InitSingleDataSection<DataSectionDelegateMissionInfo>(typeof(DataSectionDelegateMissionInfo).Name);
            m_dsDrivingLicense = InitSingleDataSection<DataSectionDrivingLicense>(typeof(DataSectionDrivingLicense).Name);
            m_dsFaction = InitSingleDataSection<DataSectionFactionInfo>(typeof(DataSectionFactionInfo).Name);
            m_dsFunctionOpenState = InitSingleDataSection<DataSectionFunctionOpenState>(typeof(DataSectionFunctionOpenState).Name);
            m_dsNpcShop = InitSingleDataSection<DataSectionNpcShopInfo>(typeof(DataSectionNpcShopInfo).Name);
            m_dsProduce = InitSingleDataSection<DataSectionProduceInfo>(typeof(DataSectionProduceInfo).Name);
            m_dsShipCustomTemplate = InitSingleDataSection<DataSectionShipCustomTemplateInfo>(typeof(DataSectionShipCustomTemplateInfo).Name);
            m_dsTech = InitSingleDataSection<DataSectionTechInfo>(typeof(DataSectionTechInfo).Name);

            // The guild sections are stored as members of m_dsGuild rather than in fields of their
            // own. The constructor's GuildDataContainer must already exist here, or this
            // assignment throws a NullReferenceException.
            m_dsGuild.DSBasicInfo = InitSingleDataSection<GuildBasicInfoDataSection>(typeof(GuildBasicInfoDataSection).Name);
            m_dsGuild.DSMemberListInfo = InitSingleDataSection<GuildMemberListInfoDataSection>(typeof(GuildMemberListInfoDataSection).Name);
            m_dsGuild.DSDiplomacyInfo = InitSingleDataSection<GuildDiplomacyInfoDataSection>(typeof(GuildDiplomacyInfoDataSection).Name);
            m_dsGuild.DSGuildCurrencyInfo = InitSingleDataSection<GuildCurrencyInfoDataSection>(typeof(GuildCurrencyInfoDataSection).Name);
            // The requested type here is a container type, GuildSolarSystemInfoListDataContainer,
            // and its key is that type's simple name, following the same rule as the sections
            // above.
            m_dsGuild.DSGuildSolarSystemInfo =
                InitSingleDataSection<GuildSolarSystemInfoListDataContainer>(typeof(GuildSolarSystemInfoListDataContainer).Name);
            m_dsGuild.DSGuildPurchaseInfo =
                InitSingleDataSection<GuildPurchaseInfoDataSection>(typeof(GuildPurchaseInfoDataSection).Name);
            m_dsGuild.DSGuildMiningDataSection =
                InitSingleDataSection<GuildMiningDataSection>(typeof(GuildMiningDataSection).Name);

            m_dsGuild.DSGuildMomentsDataSecrion =
                InitSingleDataSection<GuildMomentsDataSection>(typeof(GuildMomentsDataSection).Name);

            m_dsGuild.DSGuildFlagShipOptLogDataSection =
                InitSingleDataSection<GuildFlagShipOptLogDataSection>(typeof(GuildFlagShipOptLogDataSection).Name);

            // The player's own guild section and the star-map occupation section are separate
            // fields, not members of m_dsGuild.
            m_dsPlayerGuildDS = InitSingleDataSection<PlayerGuildDataSection>(typeof(PlayerGuildDataSection).Name);
            m_dsStarMapGuildOccupy = InitSingleDataSection<StarMapGuildOccupyDataSection>(typeof(StarMapGuildOccupyDataSection).Name);

            m_dsFleetList = InitSingleDataSection<DataSectionFleetListInfo>(typeof(DataSectionFleetListInfo).Name);
            m_dsPVP = InitSingleDataSection<DataSectionPVPInfo>(typeof(DataSectionPVPInfo).Name);
            m_dsDiplomacy = InitSingleDataSection<DataSectionDiplomacyInfo>(typeof(DataSectionDiplomacyInfo).Name);
            m_dsChat = InitSingleDataSection<DataSectionChatInfo>(typeof(DataSectionChatInfo).Name);
            m_dsInvadeRescue = InitSingleDataSection<DataSectionInvadeRescue>(typeof(DataSectionInvadeRescue).Name);
            m_dsItemStoreRecommendMarkInfo =
                InitSingleDataSection<DataSectionItemStoreRecommendMarkInfo>(typeof(DataSectionItemStoreRecommendMarkInfo)
                    .Name);

            // List sections pass no name. Their results replace the empty lists created in the
            // constructor, so any entries added to the old lists are no longer referenced through
            // these fields.
            m_dsShipHangarInfoList = InitDataSectionList<DataSectionShipHangarInfo>();
            m_dsItemStoreInfoList = InitDataSectionList<DataSectionItemStoreInfo>();
            m_dsKillRecordInfoList = InitDataSectionList<DataSectionKillRecordInfo>();
            m_dsHiredCaptainInfoList = InitDataSectionList<DataSectionHiredCaptainInfo>();
            m_dsMailInfoList = InitDataSectionList<DataSectionMailInfo>();

            // This assignment goes two levels deep, through DSStore and
            // DSGuildCompensationListInfo. Both must already be objects inside the
            // GuildDataContainer, otherwise it throws a NullReferenceException.
            m_dsGuild.DSStore.m_dsItemStoreInfoList = InitDataSectionList<GuildStoreItemListInfoDataSection>();
            m_dsGuild.DSGuildCompensationListInfo.m_compensationDataSecionList =
                InitDataSectionList<GuildCompensationDataSection>();

            m_dsBattlePass = InitSingleDataSection<DataSectionBattlePass>(typeof(DataSectionBattlePass).Name);

            // This is the only call that passes a second argument, -2. Every other section call
            // here omits it.
            m_dsClientCustomData = InitSingleDataSection<DataSectionClientCustomData>(typeof(DataSectionClientCustomData).Name, -2);

            // True is the only value returned. A failure inside any of the calls above reaches the
            // caller as an exception, not as false.
            return true;
        }

        /// <summary>
        /// Gives the fields their starting instances so that later code, including
        /// InitDataSections, finds objects rather than null. Sections that InitDataSections
        /// requests are replaced later. The auction, recharge, ship salvage, space signal, system
        /// push, item freezing time and customized parameter sections keep these instances.
        /// </summary>
        public ProjectXPlayerContext()
        {
            // The deadline is fixed when the object is built. For example, a Timer.m_currTime of t
            // gives t plus 30 seconds, and it does not move if construction happens long before
            // InitDataSections runs.
            m_dataSectionTickFlushOutTime = Timer.m_currTime.AddSeconds(30);

            // The activity section created here is replaced by InitDataSections. m_activityList is
            // a separate list that InitDataSections does not touch.
            m_dsActivity = new DataSectionActivityInfo();
            m_activityList = new List<ActivityInfo>();
            m_dsAuction = new DataSectionAuction();
            m_dsBattlePass = new DataSectionBattlePass();
            m_dsChat = new DataSectionChatInfo();
            m_dsClientCustomData = new DataSectionClientCustomData();
            m_dsCrack = new DataSectionCrackInfo();
            m_dsCustomizedParameter = new DataSectionCustomizedParameter();
            m_dsDelegateMission = new DataSectionDelegateMissionInfo();
            m_lbDevelopment = new LogicBlockDevelopmentClient();
            m_dsDiplomacy = new DataSectionDiplomacyInfo();
            m_dsDrivingLicense = new DataSectionDrivingLicense();
            m_dsFaction = new DataSectionFactionInfo();
            m_dsFleetList = new DataSectionFleetListInfo();
            m_lbFleet = new LogicBlockFleetList();
            m_dsFunctionOpenState = new DataSectionFunctionOpenState();
            m_lbFunctionOpenState = new LogicBlockFunctionOpenStateClient();
            // This guild item store list is a separate field from
            // m_dsGuild.DSStore.m_dsItemStoreInfoList. InitDataSections assigns only the latter.
            m_dsGuildItemStoreInfoList = new List<GuildStoreItemListInfo>();
            // InitDataSections writes straight into this container's members without creating it,
            // so removing this line breaks every guild section assignment there.
            m_dsGuild = new GuildDataContainer();
            m_dsPlayerGuildDS = new PlayerGuildDataSection();
            m_dsHiredCaptainInfoList = new List<DataSectionHiredCaptainInfo>();
            m_dcHiredCaptainManagement = new HiredCaptainManagementDataContainerDefault();
            m_dsInvadeRescue = new DataSectionInvadeRescue();
            m_dsItemStoreInfoList = new List<DataSectionItemStoreInfo>();
            m_dsItemFreezingTime = new DataSectionItemFreezingTime();
            m_dcItemStore = new ItemStoreDataContainerDefault();
            m_lbItemStore = new LogicBlockItemStoreClient();
            m_dsItemStoreRecommendMarkInfo = new DataSectionItemStoreRecommendMarkInfo();
            m_dsKillRecordInfoList = new List<DataSectionKillRecordInfo>();
            m_dcKillRecord = new KillRecordDataContainerDefault();
            m_dsMailInfoList = new List<DataSectionMailInfo>();
            // Starts empty, with mail entries keyed by an int index and stored as StoredMailInfo
            // values.
            m_mapPlayerIndexMailInfo = new Dictionary<int, StoredMailInfo>();
            m_dcMail = new MailDataContainerDefault();
            m_dsMotherShipBasic = new DataSectionMotherShipBasic();
            m_dsNpcShop = new DataSectionNpcShopInfo();
            m_dsPlayerLevelMisc = new DataSectionPlayerLevelMisc();
            m_dsPlayerSpaceBasic = new DataSectionPlayerSpaceBasic();
            m_dcCharacter = new CharacterDataContainerDefault();
            m_lbCharacter = new LogicBlockCharacterClient();
            m_dsPlayerChip = new DataSectionPlayerChip();
            m_dsPlayerPropertiesBasic = new DataSectionPlayerPropertiesBasic();
            m_dsPlayerSkill = new DataSectionPlayerSkill();
            m_dsProduce = new DataSectionProduceInfo();
            m_dsPVP = new DataSectionPVPInfo();
            m_dsQuest = new DataSectionQuestInfo();
            m_dsRechargeOrder = new DataSectionRechargeOrder();
            m_dsRechargeGiftPackage = new DataSectionRechargeGiftPackage();
            m_dsRechargeMonthlyCard = new DataSectionRechargeMonthlyCard();
            m_dsRechargeItem = new DataSectionRechargeItem();
            m_dsShipCustomTemplate = new DataSectionShipCustomTemplateInfo();
            m_dsShipHangarInfoList = new List<DataSectionShipHangarInfo>();
            m_dsShipSalvage = new DataSectionShipSalvage();
            m_dsSignal = new DataSectionSignalListInfo();
            m_lbSignal = new LogicBlockSignalClient();
            m_dsSpaceSignal = new DataSectionSpaceSignalInfo();
            m_dsStarMapGuildOccupy = new StarMapGuildOccupyDataSection();
            m_dcStarMapGuildOccupy = new StarMapGuildOccupyDataContainer();
            m_dsSystemPush = new DataSectionSystemPush();
            m_dsTech = new DataSectionTechInfo();
            m_dsUserGuideStepInfo = new DataSectionUserGuideStepInfo();
            m_lbUserGuide = new LogicBlockUserGuideClient();
            m_lbActivity = new LogicBlockActivityClient();
            m_lbAuction = new LogicBlockAuctionClient();

            // DateTime.MinValue is the earliest representable value, so both creation times
            // compare as earlier than any real time until they are assigned.
            m_createTime = DateTime.MinValue;
            m_createTimeUtc = DateTime.MinValue;
            m_lbBattlePass = new LogicBlockBattlePassClient();
            m_lbBlackMarket = new LogicBlockBlackMarketBase();
            m_lbCelestialScan = new LogicBlockCelestialScanBase();
            m_lbChatClient = new LogicBlockChatClient();
            m_lbChip = new LogicBlockCharacterChipClient();
            m_lbCustomData = new LogicBlockClientCustomData();
            m_lbRedPoint = new LogicBlockRedPointClient();
            m_lbCrack = new LogicBlockCrackClient();
            m_lbCustomizedParameter = new LogicBlockCustomizedParameterClient();
            m_lbDelegateMission = new LogicBlockDelegateMissionClient();
            m_lbPVPInvadeRescue = new LogicBlockPVPInvadeRescueBase();
            m_lbDiplomacy = new LogicBlockDiplomacyClient();
            m_lbDrivingLicense = new LogicBlockDrivingLicenseClient();
            m_lbFaction = new LogicBlockCharacterFactionClient();
            m_lbFactionCreditQuest = new LogicBlockFactionCreditQuestClient();
            m_lbGuild = new LogicBlockGuildClient();
            // This cooldown starts at DateTime.MaxValue, later than any current time, while the
            // neighbouring guild request times start at DateTime.MinValue, earlier than any
            // current time. As a result, the two kinds of timestamp begin on opposite sides of
            // now.
            m_guildItemStoreInfoReqCoolDownTime = DateTime.MaxValue;
            m_guildBattleSimpleReportReqCDTime = DateTime.MinValue;
            m_guildCurrencyInfoReqCdTime = DateTime.MinValue;
            // Holds one request time per ulong key and starts empty, so no key has a recorded time
            // yet.
            m_guildBattleReportReqCDTimeDict = new Dictionary<ulong, DateTime>();
            m_lbHiredCaptainManagement = new LogicBlockHiredCaptainManagementClient();
            m_lbKillRecord = new LogicBlockKillRecordClient();
            // The type is written as System.Random because both System and UnityEngine are
            // imported, and each declares a Random type. The unqualified name would be ambiguous.
            m_random = new System.Random();
            m_lbMail = new LogicBlockMailClient();
            m_lbMotherShip = new LogicBlockMotherShipClient();
            m_lbNavigation = new LogicBlockNavigationClient();
            m_lbNpcShop = new LogicBlockNpcShopClient();
            m_lbPlayersInfoCache = new LogicBlockPlayerInfoCacheClient();
            m_lbProduce = new LogicBlockProduceClient();
            m_lbBasicProperties = new LogicBlockCharacterBasicPropertiesBase();
            // Starts as an empty list of ClientPlayerShipInfo; InitDataSections never assigns it.
            m_shipList = new List<ClientPlayerShipInfo>();
            m_lbPVP = new LogicBlockCharacterPVPBase();
            m_lbQuest = new LogicBlockQuestClient();
            m_lbSpaceScene = new LogicBlockSpaceSceneClient();
            m_lbBranchStory = new LogicBlockBranchStoryClient();
            m_lbRankingListClient = new LogicBlockRankingListClient();
            m_lbRechargeGiftPackage = new LogicBlockRechargeGiftPackageClient();
            m_lbRechargeItem = new LogicBlockRechargeItemClient();
            m_lbRechargeMonthlyCard = new LogicBlockRechargeMonthlyCardClient();
            m_lbRechargeOrder = new LogicBlockRechargeOrderClient();
            m_lbSailReport = new LogicBlockSailReportClient();
            m_lbSolarSystemInfoClient = new LogicBlockSolarSystemInfoClient();
            m_lbSdkInterface = new LogicBlockClientSdkInterface();
            m_lbShipCustomTemplate = new LogicBlockShipCustomTemplateClient();
            m_dcShipHanars = new ShipHangarListDataContainerDefault();
            m_lbShipHanars = new LogicBlockShipHangarsClient();
            m_lbShipSalavge = new LogicBlockShipSalvageClient();
            m_lbSkill = new LogicBlockCharacterSkillClient();
            m_lbWormhole = new LogicBlockCompWormholeClient();
            m_lbInfect = new LogicBlockCompInfectClient();
            m_lbPoolInfo = new LogicBlockSolarSystemPoolCountInfoClient();
            m_lbStarMapInfo = new LogicBlockStarMapInfoClient();
            m_lbStarMapGuildOccupy = new LogicBlockStarMapGuildOccupyClient();
            // Like the creation times, this starts at DateTime.MinValue, which is earlier than any
            // current time.
            m_solarSystemNextOperationTime = DateTime.MinValue;
            m_lbSpaceSignal = new LogicBlockSpaceSignalClient();
            m_lbStationContext = new LogicBlockStationContextClient();
            m_lbTeam = new LogicBlockTeamClient();
            m_lbTech = new LogicBlockTechClient();
            m_lbTrade = new LogicBlockTradeClient();
            m_lbUserSetting = new LogicBlockUserSettingClient();

            // Called last, after every field above has been assigned.
            InitCommonLog();
        }
    }
}
