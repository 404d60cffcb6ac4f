/*
 * Defines the asset locations that the game's code looks up, as compile-time string constants.
 * Nearly all values are built by appending a folder or file part to the root RuntimeAssetsPath.
 * Folder constants end with a slash so that a file name can be added straight on. Single-asset
 * constants give a full file path, which for images is often followed by "@" and a name. Every
 * member is const, so the class has no state, no setup and no required call order. Many constants
 * hold identical text but are declared separately, so editing one leaves its twins unchanged.
 */
namespace EllaLio.ProjectX.Common

{
    /// <summary>
    /// Being static with only const members, the class has no instances and nothing to initialise;
    /// callers read values by class name. C# copies a const value into every place that uses it. An
    /// assembly that reads a constant therefore keeps the old string after this file changes, until
    /// that assembly is rebuilt.
    /// </summary>
    public static class ResourcePathCommonDefine
    {
        /// <summary>
        /// Root that every path below is appended to, except the few written without it. It must
        /// keep its trailing slash, because the parts appended to it start with a folder name and
        /// add no separator. For example, this root plus "UI/UIImages/Item/" gives
        /// "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/". Changing this root moves every
        /// derived constant at once.
        /// </summary>
        public const string RuntimeAssetsPath = "Assets/GameProject/RuntimeAssets/";


        /// <summary>
        /// A folder, not a file, with a trailing slash so a file name can be appended directly.
        /// ShipIconResPath below holds the same folder text, and the two must be edited separately.
        /// </summary>
        public const string ItemIconResPath = RuntimeAssetsPath + "UI/UIImages/Item/";

        /// <summary>
        /// The same folder as ShipCrewIconResPath. A caller using either constant resolves into one
        /// directory.
        /// </summary>
        public const string CharacterIconResPath = RuntimeAssetsPath + "UI/UIImages/Character/";
        public const string ShipIconResPath = RuntimeAssetsPath + "UI/UIImages/Item/";
        public const string ShipLargeIconResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/";
        public const string ShipCrewIconResPath = RuntimeAssetsPath + "UI/UIImages/Character/";
        /// <summary>
        /// These art folders sit directly under the root, outside the UI tree that most other
        /// constants use.
        /// </summary>
        public const string ShipArtResPath = RuntimeAssetsPath + "Ships/";
        public const string ShipPartsArtResPath = RuntimeAssetsPath + "ShipParts/Weapons/";

        /// <summary>
        /// Ship-type icon folder under "UI/InSpaceImages/", a branch that no other constant here
        /// uses.
        /// </summary>
        public const string ShipTypeIconResPath = RuntimeAssetsPath + "UI/InSpaceImages/";

        /// <summary>
        /// Not built from RuntimeAssetsPath, so moving the runtime root does not move this folder.
        /// </summary>
        public const string SceneEditorAssetsResPath = "Assets/ArtAssets/SceneEditorAssets/";
        /// <summary>
        /// Resolves to exactly RuntimeAssetsPath. Anything appended to it lands straight under the
        /// runtime root.
        /// </summary>
        public const string SceneSimpleResPath = RuntimeAssetsPath;
        /// <summary>
        /// Cutscene folder. The cutscene prefab paths further down spell out "CutScenes_ABS/" again
        /// instead of using this constant, so renaming the folder here does not change them.
        /// </summary>
        public const string SceneAnimationResPath = RuntimeAssetsPath + "CutScenes_ABS/";

        /// <summary>
        /// Holds the same text as CaptainFeatIconResPath, so both kinds of icon are looked up in
        /// one folder.
        /// </summary>
        public const string PassiveSkillResPath = RuntimeAssetsPath + "UI/UIImages/PassiveSkill/";

        /// <summary>
        /// A prefab template folder rather than an image folder; it still ends with a slash for
        /// appending a name.
        /// </summary>
        public const string SkillTreeResPath = RuntimeAssetsPath + "UI/Prefabs/Commander_ABS/CharacterSkillTreeTemplate/";


        public const string CaptainFeatIconResPath = RuntimeAssetsPath + "UI/UIImages/PassiveSkill/";

    
        /// <summary>
        /// Effects folder directly under the root, next to the Ships and ShipParts folders.
        /// </summary>
        public const string ShipEffectResPath = RuntimeAssetsPath + "FX/";

        /// <summary>
        /// These three folders split "UI/FunUIImages/" by area. Later single-icon constants add a
        /// "Group02_ABS/" subfolder below the Battle and Common folders.
        /// </summary>
        public const string BattleResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/";
        public const string TechIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Tech/";
        /// <summary>
        /// Same text as VirtualBuffIconResPath, so editing one does not retarget the other.
        /// </summary>
        public const string CommonIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/";

        public const string ActivityImageResPath = RuntimeAssetsPath + "UI/FunUIImages/ActivityImage/";

        /// <summary>
        /// "UI/" under the root. Other UI constants write "UI/" out again rather than building on
        /// this value.
        /// </summary>
        public const string UIRootResPath = RuntimeAssetsPath + "UI/";
        /// <summary>
        /// A prefab folder under "UI/Prefabs/Other_ABS/", the same parent used by
        /// UserGuideCustomLayerResPath.
        /// </summary>
        public const string SceneScreenEffectPath = RuntimeAssetsPath + "UI/Prefabs/Other_ABS/SceneScreenEffect/";

        public const string CommanderIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Commander/";
        
        /// <summary>
        /// Folder under "UI/UIImages/", the image tree that is separate from "UI/FunUIImages/".
        /// </summary>
        public const string LiscenceNodeIconResPath = RuntimeAssetsPath + "UI/UIImages/License/";

        public const string VirtualBuffIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/";

        public const string PlayerRegionIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Guild/";

        /// <summary>
        /// Guild icon folder under "ArmyGroup/Group_ABS/". The GuildBuildingType_ icons further
        /// down point into this same folder with full file names.
        /// </summary>
        public const string GuildIconEditorResPath = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/";

        public const string UserGuideCustomLayerResPath = RuntimeAssetsPath + "UI/Prefabs/Other_ABS/UserGuideCustomLayer/";

        /// <summary>
        /// Another "UI/FunUIImages/" subfolder with a trailing slash, ready for a file name to be
        /// appended.
        /// </summary>
        public const string FactionCreditLittleNpcResPath = RuntimeAssetsPath + "UI/FunUIImages/FactionCredit/";

        //市场图标路径
        public const string BlackMarketResPath = RuntimeAssetsPath + "UI/FunUIImages/BlackMarket/";
        /// <summary>
        /// Sibling of BlackMarketResPath above, in the same "UI/FunUIImages/" parent.
        /// </summary>
        public const string BattlePassIconResPath = RuntimeAssetsPath + "UI/FunUIImages/BattlePass/";
        //建筑物HUD
        public const string BuildingHudResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_FF.png@Icon_UI_Battle_Ship_FF";


        //战舰HUD
        public const string ShipHudResPath_FF = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_FF.png@Icon_UI_Battle_Ship_FF";
        /// <summary>
        /// The ShipHud set holds full image paths, not folders: each is a .png path plus "@" and a
        /// name that repeats the file's base name. BuildingHudResPath above holds the same text as
        /// the FF entry of this set.
        /// </summary>
        public const string ShipHudResPath_DD = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_DD.png@Icon_UI_Battle_Ship_DD";
        public const string ShipHudResPath_CA = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_CA.png@Icon_UI_Battle_Ship_CA";
        public const string ShipHudResPath_BC = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_BC.png@Icon_UI_Battle_Ship_BC";
        public const string ShipHudResPath_BB = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_BB.png@Icon_UI_Battle_Ship_BB";
        public const string ShipHudResPath_IN = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_IN.png@Icon_UI_Battle_Ship_IN";
        public const string ShipHudResPath_DN = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_DN.png@Icon_UI_Battle_Ship_DN";

        
        //NpcHUD Flag
        public const string NpcHudResPath_FF = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_FF.png@Icon_UI_Battle_NpcShip_FF";
        /// <summary>
        /// Parallel to the ShipHud set: the same folder and the same seven suffixes, but with
        /// "NpcShip" in the file names. Each entry points at a different file from its ShipHud
        /// counterpart.
        /// </summary>
        public const string NpcHudResPath_DD = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_DD.png@Icon_UI_Battle_NpcShip_DD";
        public const string NpcHudResPath_CA = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_CA.png@Icon_UI_Battle_NpcShip_CA";
        public const string NpcHudResPath_BC = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_BC.png@Icon_UI_Battle_NpcShip_BC";
        public const string NpcHudResPath_BB = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_BB.png@Icon_UI_Battle_NpcShip_BB";
        public const string NpcHudResPath_IN = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_IN.png@Icon_UI_Battle_NpcShip_IN";
        public const string NpcHudResPath_DN = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_DN.png@Icon_UI_Battle_NpcShip_DN";


        /// <summary>
        /// SpaceStationResPath, PlanetLikeBuildingResPath and StarGateResPath all resolve to the
        /// same "Scenes/" folder. Only PlanetResPath below goes one level deeper, into
        /// "Scenes/Planet/".
        /// </summary>
        public const string SpaceStationResPath = RuntimeAssetsPath + "Scenes/";
        public const string PlanetLikeBuildingResPath = RuntimeAssetsPath + "Scenes/";
        /// <summary>
        /// Audio lives under "Audio/AudioSource_ABS/"; NPCChatAudioResPath further down uses the
        /// same parent with "Voice/" in place of "BGM/".
        /// </summary>
        public const string BGMResPath = RuntimeAssetsPath + "Audio/AudioSource_ABS/BGM/";

        public const string StarGateResPath = RuntimeAssetsPath + "Scenes/";

        public const string PlanetResPath = RuntimeAssetsPath + "Scenes/Planet/";




        /// <summary>
        /// Single-icon paths in the Battle "Group02_ABS" folder. PlanetLikeBuildingIconResPath
        /// below holds the same text as PlanetIconResPath.
        /// </summary>
        public const string StatrGateIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Gate.png@Icon_UI_Battle_Gate";
        public const string SpaceStateionIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Station.png@Icon_UI_Battle_Station";
        public const string PlanetIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Planet.png@Icon_UI_Battle_Planet";
        /// <summary>
        /// 工业建筑物类icon
        /// </summary>
        public const string PlanetLikeBuildingIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Planet.png@Icon_UI_Battle_Planet";
        /// <summary>
        /// SceneIconResPath below has identical text, so both show the same Star image.
        /// </summary>
        public const string StarIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Star.png@Icon_UI_Battle_Star";


        public const string SceneIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Star.png@Icon_UI_Battle_Star";


        //公会建筑物图标
        public const string GuildBuildingIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Scanner/Group01_ABS/Icon_UI_StarMap_GuildBuilding.png@Icon_UI_StarMap_GuildBuilding";

        //军演设备图标
        public const string DeclaringfacilityIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Scanner/Group01_ABS/Icon_UI_StarMap_Declaringfacility.png@Icon_UI_StarMap_Declaringfacility";

        //护盾稳定器图标
        public const string ShieldStabiliserIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Scanner/Group01_ABS/Icon_UI_StarMap_ShieldStabiliser.png@Icon_UI_StarMap_ShieldStabiliser";


        /// <summary>
        /// Battle icons use the same file names as the ShipHud set but sit in
        /// "FunUIImages/Battle/Group02_ABS/", so they are separate files.
        /// BattleIndustryShipIconResPath holds the same text as BattleBattleShipIconResPath.
        /// </summary>
        public const string BattleFrigateIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Ship_FF.png@Icon_UI_Battle_Ship_FF";
        public const string BattleDestroyerIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Ship_DD.png@Icon_UI_Battle_Ship_DD";
        public const string BattleCruiserIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Ship_CA.png@Icon_UI_Battle_Ship_CA";
        public const string BattleBattleCruiserIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Ship_BC.png@Icon_UI_Battle_Ship_BC";
        public const string BattleBattleShipIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Ship_BB.png@Icon_UI_Battle_Ship_BB";
        public const string BattleIndustryShipIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Ship_BB.png@Icon_UI_Battle_Ship_BB";
        public const string BattleFlagShipIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_Ship_DN.png@Icon_UI_Battle_Ship_DN";

        /// <summary>
        /// BuildingNpcIconResPath below holds the same DropBox path, so both resolve to one image.
        /// </summary>
        public const string DropBoxIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_DropBox.png@Icon_UI_Battle_DropBox";

        public const string BuildingNpcIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Icon_UI_Battle_DropBox.png@Icon_UI_Battle_DropBox";


        /// <summary>
        /// A bare suffix with no folder, slash or extension; nothing in this class joins it to a
        /// path.
        /// </summary>
        public const string CharIconPostFix = "CharIcon";
        //Npc语音路径
        public const string NPCChatAudioResPath = RuntimeAssetsPath + "Audio/AudioSource_ABS/Voice/";
        /// <summary>
        /// Not built from the root and carrying neither an extension nor "@", so its form differs
        /// from the full icon paths around it.
        /// </summary>
        public const string DefaultNpcBodyResPath = "Group01_ABS/Icon_UnknownCharacter";

        /// <summary>
        /// These icons share the "Common/Group02_ABS" folder. The file names behind NEFIconPath
        /// through ECDIconPath differ from the constant names: RSIconPath uses RIconImage,
        /// USGIconPath uses TIconImage, and ECDIconPath uses UIconImage.
        /// </summary>
        public const string WeaponControlIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/WeaponControlIconImage.png@WeaponControlIconImage";
        public const string ElectronicControlIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/ElectronicIconImage.png@ElectronicIconImage";
        public const string DrivingControlIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/DrivingIconImage.png@DrivingIconImage";
        public const string DefenseControlIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/DefenseIconImage.png@DefenseIconImage";
        public const string NEFIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/NEFIconImage.png@NEFIconImage";
        public const string RSIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/RIconImage.png@RIconImage";
        public const string OEIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/OEIconImage.png@OEIconImage";
        public const string USGIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/TIconImage.png@TIconImage";
        public const string ECDIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/UIconImage.png@UIconImage";



        /// <summary>
        /// Four icons in the "UIImages/ItemStore/Group01_ABS" folder, each with the file base name
        /// repeated after "@".
        /// </summary>
        public const string EngineerIconPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/EngineerIconImage.png@EngineerIconImage";
        public const string ExplorerIconPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/ExplorerIconImage.png@ExplorerIconImage";
        public const string ScientistIconPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/ScientistIconImage.png@ScientistIconImage";
        public const string SoldierIconPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/SoldierIconImage.png@SoldierIconImage";


        /// <summary>
        /// TRShipBGImageResPath and NoneShipBGImageResPath hold the same text as
        /// OEShipBGImageResPath, so those three show one image.
        /// </summary>
        public const string NEFShipBGImageResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageN.png@ShipBGImageN";
        public const string OEShipBGImageResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO";
        public const string USDShipBGImageResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageU.png@ShipBGImageU";
        public const string RRShipBGImageResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageR.png@ShipBGImageR";
        public const string TRShipBGImageResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO";
        public const string TTShipBGImageResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageT.png@ShipBGImageT";
        public const string NoneShipBGImageResPath = RuntimeAssetsPath + "UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO";


        
        /// <summary>
        /// The bare "UI/FunUIImages/" folder. Anything appended must include its own subfolder.
        /// </summary>
        public const string QuestIconResPath = RuntimeAssetsPath + "UI/FunUIImages/";

    
        /// <summary>
        /// Scanner folder. The guild building, declaring facility and shield stabiliser icons above
        /// point to files inside it.
        /// </summary>
        public const string SignalIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Scanner/";

        /// <summary>
        /// The Lock constants here hold the same text as the matching Add constants, so the Middle
        /// and Low lock images show the Add images. LowSlotGroupsAddImage is a separate file from
        /// LowSlotGroupAddImage.
        /// </summary>
        public const string ShipHangerHighSlotGroupAddImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/HighSlotGroupAddImage.png@HighSlotGroupAddImage";
        public const string ShipHangerMiddleSlotGroupAddImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage";
        public const string ShipHangerMiddleSlotGroupLockImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage";

        public const string ShipHangerLowSlotGroupAddImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage";
        public const string ShipHangerLowSlotGroupLockImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage";
        public const string ShipHangerLowSlotGroupsAddImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupsAddImage.png@LowSlotGroupsAddImage";
        public const string ShipHangerAmmoAddImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/AmmoAddImage.png@AmmoAddImage";

        //飞船用数据
        public const string ShipHangarT1BigImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/T1BigImage.png@T1BigImage";
        /// <summary>
        /// Three big images in the Hangar folder, differing only in the T1, T2 or T3 in the file
        /// name and the name after "@".
        /// </summary>
        public const string ShipHangarT2BigImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/T2BigImage.png@T2BigImage";
        public const string ShipHangarT3BigImage = RuntimeAssetsPath + "UI/FunUIImages/Hangar/Group01_ABS/T3BigImage.png@T3BigImage";

        /// <summary>
        /// T4 and T5 reuse the file T3.png but carry their own names after "@", so the file part
        /// and the name part are set independently.
        /// </summary>
        public const string ItemInfoRankTypeIconResPath_T1 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T1.png@T1";
        public const string ItemInfoRankTypeIconResPath_T2 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T2.png@T2";
        public const string ItemInfoRankTypeIconResPath_T3 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T3.png@T3";
        public const string ItemInfoRankTypeIconResPath_T4 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T3.png@T4";
        public const string ItemInfoRankTypeIconResPath_T5 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T3.png@T5";

        /// <summary>
        /// Five entries whose file and "@" name both follow the pattern R1 to R5.
        /// </summary>
        public const string ItemInfoSubRanktypeIconResPath_S1 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R1.png@R1";
        public const string ItemInfoSubRanktypeIconResPath_S2 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R2.png@R2";
        public const string ItemInfoSubRanktypeIconResPath_S3 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R3.png@R3";
        public const string ItemInfoSubRanktypeIconResPath_S4 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R4.png@R4";
        public const string ItemInfoSubRanktypeIconResPath_S5 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R5.png@R5";



        /// <summary>
        /// Slot-type images for high, middle and low slots, stored in the ItemStore group folder.
        /// </summary>
        public const string StoreItemHighSlotTypeIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/HighSlotImage.png@HighSlotImage";
        public const string StoreItemMiddleSlotTypeIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/MiddleSlotImage.png@MiddleSlotImage";
        public const string StoreItemLowSlotTypeIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/LowSlotImage.png@LowSlotImage";

        /// <summary>
        /// Same pattern as the ItemInfoRankType set but using the T1Image to T3Image files. T4 and
        /// T5 again take T3Image.png with their own "@" names.
        /// </summary>
        public const string ItemRankTypeIconResPath_T1 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T1Image.png@T1Image";
        public const string ItemRankTypeIconResPath_T2 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T2Image.png@T2Image";
        public const string ItemRankTypeIconResPath_T3 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T3Image.png@T3Image";
        public const string ItemRankTypeIconResPath_T4 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T3Image.png@T4Image";
        public const string ItemRankTypeIconResPath_T5 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/T3Image.png@T5Image";

        /// <summary>
        /// Counterparts of the ItemInfoSubRanktype set, using the R1Image to R5Image files instead
        /// of R1 to R5.
        /// </summary>
        public const string ItemSubRanktypeIconResPath_S1 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R1Image.png@R1Image";
        public const string ItemSubRanktypeIconResPath_S2 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R2Image.png@R2Image";
        public const string ItemSubRanktypeIconResPath_S3 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R3Image.png@R3Image";
        public const string ItemSubRanktypeIconResPath_S4 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R4Image.png@R4Image";
        public const string ItemSubRanktypeIconResPath_S5 = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/R5Image.png@R5Image";

        /// <summary>
        /// Four size letters, each naming its own file and an "@" name that match.
        /// </summary>
        public const string ItemSizeTypeResPath_S = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/S.png@S";
        public const string ItemSizeTypeResPath_M = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/M.png@M";
        public const string ItemSizeTypeResPath_L = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/L.png@L";
        public const string ItemSizeTypeResPath_N = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/N.png@N";

        /// <summary>
        /// The third copy of the ship-type icons, in the Common folder. Unlike the Battle set, the
        /// IN entry here points to its own _IN file.
        /// </summary>
        public const string CommonFrigateIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_FF.png@Icon_UI_Battle_Ship_FF";
        public const string CommonDestroyerIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_DD.png@Icon_UI_Battle_Ship_DD";
        public const string CommonCruiserIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_CA.png@Icon_UI_Battle_Ship_CA";
        public const string CommonBattleCruiserIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_BC.png@Icon_UI_Battle_Ship_BC";
        public const string CommonBattleShipIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_BB.png@Icon_UI_Battle_Ship_BB";
        public const string CommonIndustryShipIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_IN.png@Icon_UI_Battle_Ship_IN";
        public const string CommonFlagShipIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_DN.png@Icon_UI_Battle_Ship_DN";

        /// <summary>
        /// An error image in the Common group folder, separate from every other icon here.
        /// </summary>
        public const string CommonDefaultIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error";


        /// <summary>
        /// A full prefab path with no "@" part, placed in a Buildings subfolder of the "Scenes/"
        /// tree.
        /// </summary>
        public const string ClientSpaceDropBoxArtResPath = RuntimeAssetsPath + "Scenes/Buildings/LootContainer_001_ABS/LootContainer_001_Pfb.prefab";
        /// <summary>
        /// Flag versions of the NEF, RS, OE, USG and ECD icons. Each file adds "Flag" to the
        /// matching icon name above, and they share the same folder.
        /// </summary>
        public const string DrivingNEFIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/FlagNEFIconImage.png@FlagNEFIconImage";
        public const string DrivingRSIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/FlagRIconImage.png@FlagRIconImage";
        public const string DrivingOEIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/FlagOEIconImage.png@FlagOEIconImage";
        public const string DrivingUSGIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/FlagTIconImage.png@FlagTIconImage";
        public const string DrivingECDIconPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/FlagUIconImage.png@FlagUIconImage";

        /// <summary>
        /// Four flag icons in the Battle group folder. The file names after "Tips_" do not match
        /// the words in the constant names.
        /// </summary>
        public const string SolarSystemPVPFlagCrimeResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Tips_criminal_icon.png@Tips_criminal_icon";
        public const string SolarSystemPVPFlagCrimeHunterResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Tips_samaritan_icon.png@Tips_samaritan_icon";
        public const string SolarSystemPVPFlagInPVP = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Tips_pvp_icon.png@Tips_pvp_icon";
        public const string SolarSystemPVPFlagSuspect = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Tips_suspect_icon.png@Tips_suspect_icon";

        /// <summary>
        /// A bare file name with a .usm extension and no folder, so it is not placed under
        /// RuntimeAssetsPath.
        /// </summary>
        public const string PreludeCGAssetPath = "camera_All_720P.usm";

        /// <summary>
        /// Each cutscene path is joined from four literal parts into root + "CutScenes_ABS/Other/"
        /// + file. The suffixes N, R, O and U pick matching prefab files in each group.
        /// </summary>
        public const string EnterFirstSpaceStationCutSceneAssetPathN = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_N_Spacestation_002.prefab";
        public const string EnterFirstSpaceStationCutSceneAssetPathR = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_R_Spacestation_002.prefab";
        public const string EnterFirstSpaceStationCutSceneAssetPathO = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_O_Spacestation_002.prefab";
        public const string EnterFirstSpaceStationCutSceneAssetPathU = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_U_Spacestation_002.prefab";

        /// <summary>
        /// The same four suffixes as above, but pointing at the Stargate_001 prefabs.
        /// </summary>
        public const string MeetFirstSpaceGateCutSceneAssetPathN = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_N_Stargate_001.prefab";
        public const string MeetFirstSpaceGateCutSceneAssetPathR = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_R_Stargate_001.prefab";
        public const string MeetFirstSpaceGateCutSceneAssetPathO = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_O_Stargate_001.prefab";
        public const string MeetFirstSpaceGateCutSceneAssetPathU = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_U_Stargate_001.prefab";

        /// <summary>
        /// The second station set uses the Spacestation_001 prefabs, while the first set uses _002.
        /// </summary>
        public const string EnterSecondSpaceStationCutSceneAssetPathN = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_N_Spacestation_001.prefab";
        public const string EnterSecondSpaceStationCutSceneAssetPathR = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_R_Spacestation_001.prefab";
        public const string EnterSecondSpaceStationCutSceneAssetPathO = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_O_Spacestation_001.prefab";
        public const string EnterSecondSpaceStationCutSceneAssetPathU = RuntimeAssetsPath + "CutScenes_ABS/" + "Other/" + "Cutscene_U_Spacestation_001.prefab";

        // 虚拟buff

        public const string DailyExtraRewardQuestVirtualBufIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_DailyExtraRewardQuest.png@Icon_VirtualBuff_DailyExtraRewardQuest";
        /// <summary>
        /// Virtual buff icons in the Common group folder. PoolCount has a separate _Red file next
        /// to its normal one.
        /// </summary>
        public const string PlayerSovereigntyVirtualBufIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PlayerSovereignty.png@Icon_VirtualBuff_PlayerSovereignty";
        public const string SpecialQuestVirtualBufIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_SpecialQuest.png@Icon_VirtualBuff_SpecialQuest";
        public const string PoolCountVirtualBufIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PoolCount.png@Icon_VirtualBuff_PoolCount";
        public const string PoolCountVirtualBufRedIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PoolCount_Red.png@Icon_VirtualBuff_PoolCount_Red";

        //战术装备在太空中的图标
        public const string TacticalEquipInSpaceIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/";


        //工会职位图标
        public const string GuildJobLeaderIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Leader.png@Icon_UI_Leader";
        /// <summary>
        /// Guild job icons in the ItemStore group folder; each file and "@" name is written out in
        /// full.
        /// </summary>
        public const string GuildJobDiplomatIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_DiplomatOfficer.png@Icon_UI_DiplomatOfficer";
        public const string GuildJobFleetIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_FleetOfficer.png@Icon_UI_FleetOfficer";
        public const string GuildJobHrOfficerIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_HROfficer.png@Icon_UI_HROfficer";
        public const string GuildJobManagerIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Manager.png@Icon_UI_Manager";
        public const string GuildJobSupportIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_SupportOfficer.png@Icon_UI_SupportOfficer";
        public const string GuildJobFlagShipDriverIconResPath = RuntimeAssetsPath + "UI/UIImages/ItemStore/Group01_ABS/Icon_UI_FlagShipDriver.png@Icon_UI_FlagShipDriver";

        //公会贡献度图标
        public const string GuildContributionRank1Path = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Army_Icon_Contribution_1.png@Army_Icon_Contribution_1";
        /// <summary>
        /// Three rank icons, where only the trailing 1, 2 or 3 changes in both the file and the
        /// name.
        /// </summary>
        public const string GuildContributionRank2Path = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Army_Icon_Contribution_2.png@Army_Icon_Contribution_2";
        public const string GuildContributionRank3Path = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Army_Icon_Contribution_3.png@Army_Icon_Contribution_3";


        //公会建筑类型语言表建筑路径
        public const string GuildBuildingType_None = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/BuildingShieldDestabiliser.png@BuildingShieldDestabiliser"; //护盾干扰器图标与其共用一个图片
        /// <summary>
        /// Full icon paths into the same "ArmyGroup/Group_ABS/" folder that GuildIconEditorResPath
        /// names.
        /// </summary>
        public const string GuildBuildingType_GuildHQ = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/GuildHQ.png@GuildHQ";
        public const string GuildBuildingType_GuildMiningStation = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/GuildMiningStation.png@GuildMiningStation";
        public const string GuildBuildingType_GuildFactroy = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/GuildFactroy.png@GuildFactroy";
        public const string GuildBuildingType_GuildSentry = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/GuildSentry.png@GuildSentry";
        public const string GuildBuildingType_BuildingShieldDestabiliser = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/BuildingShieldDestabiliser.png@BuildingShieldDestabiliser";
        public const string GuildBuildingType_ControllShieldStabiliser = RuntimeAssetsPath + "UI/FunUIImages/ArmyGroup/Group_ABS/ControllShieldStabiliser.png@ControllShieldStabiliser";

        /// <summary>
        /// Currency icons for the Common folder. Matching Battle versions exist further down.
        /// </summary>
        public const string CommonBindMoneyIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/BindMoney.png@BindMoney";
        public const string CommonRealMoneyIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/RealMoney.png@RealMoney";
        public const string CommonTradeMoneyIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/TradeMoney.png@TradeMoney";

        /// <summary>
        /// The Common credit icon uses honor01.png, while the Battle credit icon further down uses
        /// CreditCurrency_One.png.
        /// </summary>
        public const string CommonCreditIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
        public const string CommonPanGalaIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/trade.png@trade";
        public const string CommonGuildGalaIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Bonus.png@Bonus";

        /// <summary>
        /// Guild resource icons in the Common group folder, each pointing at its own file.
        /// </summary>
        public const string GuildTradeMoneyIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Army_TradeMoney.png@Army_TradeMoney";
        public const string GuildTacticalPointIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Policy.png@Policy";
        public const string GuildInfomationPointIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Info.png@Info";

        /// <summary>
        /// A single icon in the Common group folder, separate from the honor01 file used for
        /// credit.
        /// </summary>
        public const string SolarSystemFlourishIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Honor.png@Honor";

        /// <summary>
        /// Sits in the Common group folder next to the currency icons above.
        /// </summary>
        public const string FactionCreditRpImage = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/RpIconImage.png@RpIconImage";

        // exp
        public const string CommonExpIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/ExpIconImage.png@ExpIconImage";

        //空战普通货币图片
        public const string BattleBindMoneyIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/BindMoney.png@BindMoney";
        /// <summary>
        /// Battle counterparts of the Common currency icons, with the same file names but in the
        /// Battle folder.
        /// </summary>
        public const string BattleRealMoneyIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/RealMoney.png@RealMoney";
        public const string BattleTradeMoneyIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/TradeMoney.png@TradeMoney";
        public const string BattleCreditIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
        public const string BattlePanGalaIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/trade.png@trade";
        public const string BattleGuildGalaIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/Bonus.png@Bonus";

        // exp
        public const string BattleExpIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Battle/Group02_ABS/ExpIconImage.png@ExpIconImage";



        //buff对应的图片路径
        public const string BuffIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Money4IconImage.png@Money4IconImage";

        //Npc对话按键选项
        public const string NpcDialogOptionNextDialogIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next";
        /// <summary>
        /// Several dialog options reuse one file: NextPage and SetGuildBaseSolarSystem use the Next
        /// image, and the shop, auction, black market and trade shops all use OpenShop.
        /// </summary>
        public const string NpcDialogOptionCloseIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Refuse.png@Icon_UI_Dialogue_Refuse";
        public const string NpcDialogOptionConfirmIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Confirm.png@Icon_UI_Dialogue_Confirm";
        public const string NpcDialogOptionQuestInProgressIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionInProgress.png@Icon_UI_Dialogue_MissionInProgress";
        public const string NpcDialogOptionQuestUnAcceptedIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionUnaccepted.png@Icon_UI_Dialogue_MissionUnaccepted";
        public const string NpcDialogOptionOpenShopIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";
        public const string NpcDialogOptionNextPageIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next";
        public const string NpcDialogOptionOpenAuctionIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";

        public const string NpcDialogOptionSetGuildBaseSolarSystemIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next";
        public const string NpcDialogOptionOpenBlackMarketIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";

        public const string NpcDialogOptionOpenTradeLegalNpcShopIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";
        public const string NpcDialogOptionOpenTradeIllegalNpcShopIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";

        /// <summary>
        /// Uses the same MissionUnaccepted image as the QuestUnAccepted option above.
        /// </summary>
        public const string NpcDialogOptionFactionCreditQuestToAcceptIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionUnaccepted.png@Icon_UI_Dialogue_MissionUnaccepted";

        //任务类型图标
        public const string QuestTypeStoryIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/StroyQuestIconImage.png@StroyQuestIconImage";
        /// <summary>
        /// Story and BranchStory share one file, and Activity and ScienceExplore share another.
        /// Faction reuses NEFIconImage, the same image as NEFIconPath.
        /// </summary>
        public const string QuestTypeFreeSignalIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/FreeQuestIconImage.png@FreeQuestIconImage";
        public const string QuestTypeFactionIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/NEFIconImage.png@NEFIconImage";
        public const string QuestTypeActivityIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/ActiveQuestIconImage.png@ActiveQuestIconImage";
        public const string QuestTypeScienceExploreIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/ActiveQuestIconImage.png@ActiveQuestIconImage";
        public const string QuestTypeBranchStoryIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/StroyQuestIconImage.png@StroyQuestIconImage";


        /// <summary>
        /// Both guild store types resolve to the same brain.png entry.
        /// </summary>
        public const string GuildStoreTypeBuildingIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/brain.png@brain";
        public const string GuildStoreTypeShipFlagIconResPath = RuntimeAssetsPath + "UI/FunUIImages/Common/Group02_ABS/brain.png@brain";




        /// <summary>
        /// Material assets (.mat) with no "@" part. The Navigation point material and both
        /// colour-block materials below reuse StarfieldPointMat.mat.
        /// </summary>
        public const string StarMapForStarfieldLineMaterial = RuntimeAssetsPath + "UI/Material_ABS/StarfieldLineMat.mat";
        public const string StarMapForStarfieldPointMaterial = RuntimeAssetsPath + "UI/Material_ABS/StarfieldPointMat.mat";

        /// <summary>
        /// Only the line material has a separate navigation file. The point material keeps the
        /// plain StarfieldPointMat.mat.
        /// </summary>
        public const string StarMapForStarfieldLineMaterial_Navigation = RuntimeAssetsPath + "UI/Material_ABS/StarfieldNavigationLineMat.mat";
        public const string StarMapForStarfieldPointMaterial_Navigation = RuntimeAssetsPath + "UI/Material_ABS/StarfieldPointMat.mat";

        /// <summary>
        /// Solar-system line material, distinct from the starfield line materials above.
        /// </summary>
        public const string StarMapForSolarSystemLineMaterial = RuntimeAssetsPath + "UI/Material_ABS/SolarSystemLineMat.mat";

        //星系图：星区高亮有色块部分的材质shader使用：
        public const string StarMapStarfieldColorBlockMaterial = RuntimeAssetsPath + "UI/Material_ABS/StarfieldPointMat.mat";
        //星系图：星区高亮有色块边框的材质shader使用：
        public const string StarMapStarfieldColorBlockBorderLineMaterial = RuntimeAssetsPath + "UI/Material_ABS/StarfieldPointMat.mat";

       



        //CG资源路径
        public const string OpenningCGResPath = "OpenningCG.mp4";
        /// <summary>
        /// Like the opening video, a bare .mp4 file name that is not built from RuntimeAssetsPath.
        /// </summary>
        public const string EndCGResPath = "EndCG.mp4";


        /// <summary>
        /// A prefab in "UI/3DUISource_ABS/", given as a full file path.
        /// </summary>
        public const string TacticalViewNumberAsset = RuntimeAssetsPath + "UI/3DUISource_ABS/TacticalView_MarkNumber_Pfb.prefab";


        /// <summary>
        /// Not a path: a plain name string with no folder or extension, kept in this class with the
        /// asset constants.
        /// </summary>
        public const string EnginLoopSoundParameter = "Speed_GenShip1";
    }
}
