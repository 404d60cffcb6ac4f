/*
 * Gathers what game logic needs about one player into a single context. It joins a data-container
 * provider and a logic-block provider with shared services: server time, random numbers, string
 * tables, instance id allocation, a buff factory, GDB helpers, random scene locations, the
 * activity list and simple player info. Logic blocks reach one another and the player's stored
 * data through this context instead of holding direct references.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// ILBPlayerContext adds no state of its own beyond these two providers. It only declares the
    /// shared services below, so implementing it means implementing all three interfaces.
    /// </summary>
    public interface ILBPlayerContext : ILBPlayerContextDCProvider, ILBPlayerContextLBProvider
    {
        /// <summary>
        /// ILBSpaceContext also offers GetCurrServerTime as a DateTime, so player-side and
        /// space-side code read server time the same way.
        /// </summary>
        DateTime GetCurrServerTime();
        Random GetRandom();

        /// <summary>
        /// There are two lookups by key, one in the default string table and one in the GDB string
        /// table, for the two string sources.
        /// </summary>
        string GetStringInDefaultStringTable(string key);
        string GetStringInGDBStringTable(string key);

        /// <summary>
        /// This returns the allocator delegate itself rather than an id. Callers invoke it each
        /// time they need a new ulong instance id.
        /// </summary>
        Func<ulong> GetInstanceIdAllocator();

        ILBBuffFactory GetBufFactory();

        GDBHelper GetGDBHelper();
        /// <summary>
        /// The caller supplies the solar system info, config loader, location type, near-celestial
        /// type and Random. The random source is therefore chosen at the call site, for example the
        /// one from GetRandom.
        /// </summary>
        Vector3D GetRamdomLocationForDynamicScene(GDBSolarSystemInfo solarSystemInfo, IConfigDataLoader configDataLoader, DynamicSceneLocationType locationType, System.Random rand, DynamicSceneNearCelestialType nearCelestialType);

        Vector3D GetRandomStandaloneLocation();

        List<ActivityInfo> GetActivityList();

        PlayerSimpleInfo GetPlayerSimpleInfo();
    }

    /// <summary>
    /// Each member returns a data-container interface for one area of character state. The list
    /// does not match ILBPlayerContextLBProvider one to one: GetSystemPushDC has no logic-block
    /// getter there, and GetLBTeam has no container getter here.
    /// </summary>
    public interface ILBPlayerContextDCProvider
    {
        ICharacterDataContainer GetCharacterDC();
        ICharacterPropertiesDataContainer GetCharacterPropertiesDC();
        ICharacterSkillDataContainer GetCharacterSkillDC();
        ICharacterChipDataContainer GetCharacterChipDC();
        ICharacterFactionDataContainer GetCharacterFactionDC();
        ICharacterPVPContainer GetCharacterPVPDC();
        IMotherShipBasicDataContainer GetMotherShipBasicDC();
        ITechDataContainer GetTechDC();
        IProduceDataContainer GetProduceDC();
        IShipCustomTemplateDataContainer GetShipCustomTemplateDC();
        IDrivingLicenseDataContainer GetDrivingLicenseDC();
        IHiredCaptainManagementDataContainer GetHiredCaptainManagementDC();
        IShipHangarListDataContainer GetShipHangarListDC();
        IItemStoreDataContainer GetItemStoreDC();
        IMailDataContainer GetMailDC();
        IFleetListDataContainer GetFleetListDC();
        ISignalDataContainer GetSignalDC();
        ISpaceSignalDataContainer GetSpaceSignalDC();
        IDelegateMissionListDataContainer GetDelegateMissionDC();
        IQuestDataContainer GetQuestDC();
        IUserGuideDataContainer GetUserGuideDC();
        INpcShopDataContainer GetNpcShopDC();
        IKillRecordDataContainer GetKillRecordDC();
        ICrackDataContainer GetCrackDC();
        IActivityDataContainer GetActivityDC();
        IFunctionOpenStateDataContainer GetFunctionOpenStateDC();
        IDevelopmentDataContainer GetDevelopmentDC();
        IAuctionDataContainer GetAuctionDC();
        /// <summary>
        /// This returns IGuildDataContainerForPlayerCtx, a guild container type specific to the
        /// player context.
        /// </summary>
        IGuildDataContainerForPlayerCtx GetPlayerGuildDC();
        IDiplomacyDataContainer GetPlayerDiplomacyDC();
        IChatDataContainer GetChatDC();
        IInvadeRescueDataContainer GetInvadeRescueDC();
        IStarMapGuildOccupyDataContainer GetStartMapGuildOccupyDC();
        ISystemPushDataContainer GetSystemPushDC();
        IRechargeOrderDataContainer GetRechargeOrderDC();
        IRechargeGiftPackageDataContainer GetRechargeGiftPackageDC();
        IRechargeMonthlyCardDataContainer GetRechargeMonthlyCardDC();
        IRechargeItemDataContainer GetRechargeItemDC();
        IBattlePassDataContainer GetBattlePassDC();
        IShipSalvageDataContainer GetShipSalvageDC();
        ICustomizedParameterDataContainer GetCustomizedParameterDC();
    }

    /// <summary>
    /// Each member returns the logic block for one area of player features. Several areas appear in
    /// both providers, such as GetQuestDC and GetLBQuest, and names differ in places, such as
    /// GetShipHangarListDC and GetLBShipHangars.
    /// </summary>
    public interface ILBPlayerContextLBProvider
    {
        LogicBlockCharacterBase GetLBCharacter();
        LogicBlockCharacterBasicPropertiesBase GetLBCharacterBasicProperties();
        LogicBlockCharacterSkillBase GetLBCharacterSkill();
        LogicBlockCharacterChipBase GetLBCharacterChip();
        LogicBlockCharacterFactionBase GetLBCharacterFaction();
        LogicBlockCharacterPVPBase GetLBCharacterPVP();
        LogicBlockStationContextBase GetLBStationContext();
        LogicBlockMotherShipBase GetLBMotherShipBasic();
        LogicBlockTechBase GetLBTech();
        LogicBlockProduceBase GetLBProduce();
        LogicBlockShipCustomTemplateBase GetLBShipCustomTemplate();
        LogicBlockDrivingLicenseBase GetLBDrivingLicense();
        LogicBlockHiredCaptainManagementBase GetLBHiredCaptainManagement();
        LogicBlockShipHangarsBase GetLBShipHangars();
        LogicBlockItemStoreBase GetLBItemStore();
        /// <summary>
        /// Unlike the other getters in this interface, GetLBFleet returns a type without the Base
        /// suffix, LogicBlockFleetList.
        /// </summary>
        LogicBlockFleetList GetLBFleet();
        LogicBlockSignalBase GetLBSignal();
        LogicBlockSpaceSignalBase GetLBSpaceSignal();
        LogicBlockDelegateMissionBase GetLBDelegateMission();
        LogicBlockQuestBase GetLBQuest();
        LogicBlockFactionCreditQuestBase GetLBFactionCreditQuest();
        LogicBlockCelestialScanBase GetLBCelestialScan();
        LogicBlockSolarSystemInfoBase GetLBSolarSystemInfoBase();
        LogicBlockMailBase GetLBMail();
        LogicBlockTeamBase GetLBTeam();
        LogicBlockNpcShopBase GetLBNpcShop();
        LogicBlockChatBase GetLBChat();
        /// <summary>
        /// This is the player-level kill record. ILBInSpaceShip has its own GetLBKillRecord, which
        /// returns the ship component LogicBlockShipCompKillRecordBase.
        /// </summary>
        LogicBlockKillRecordBase GetLBKillRecord();
        LogicBlockCrackBase GetLBCrack();
        LogicBlockActivityBase GetLBActivity();
        LogicBlockFunctionOpenStateBase GetLBFunctionOpenState();
        LogicBlockDevelopmentBase GetLBDevelopment();
        LogicBlockNavigationBase GetLBNavigation();
        LogicBlockUserGuideBase GetLBUserGuide();
        LogicBlockPVPInvadeRescueBase GetLBPVPInvadeRescue();
        LogicBlockAuctionBase GetLBAuction();
        LogicBlockGuildBase GetLBGuild();
        LogicBlockDiplomacyBase GetLBDiplomacy();
        LogicBlockBlackMarketBase GetLBBlackMarket();
        LogicBlockTradeBase GetLBTrade();
        LogicBlockBranchStoryBase GetLBBranchStory();
        LogicBlockShipSalvageBase GetLBShipSalvage();
        LogicBlockRechargeOrderBase GetLBRechargeOrder();
        LogicBlockRechargeGiftPackageBase GetLBRechargeGiftPackage();
        LogicBlockRechargeMonthlyCardBase GetLBRechargeMonthlyCard();
        LogicBlockRechargeItemBase GetLBRechargeItem();
        LogicBlockBattlePassBase GetLBBattlePass();
        LogicBlockCustomizedParameterBase GetLBCustomizedParameter();
    }
}
