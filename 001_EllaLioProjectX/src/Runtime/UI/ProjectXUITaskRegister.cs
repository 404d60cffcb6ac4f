/*
 * Registers the program's UI tasks with the UIManager singleton whenever a ProjectXUITaskRegister
 * is constructed. The constructor passes each task's name, its type as a TypeDNName string and a
 * group number from 1 to 6 to RegisterUITaskWithGroup. It then names seven pairs of groups with
 * SetUITaskGroupConflict and calls InitUITaskTag last. InitUITaskTag attaches the three string
 * constants as tags to task names registered earlier in the same constructor, and some tasks get
 * two tags. Every call goes to UIManager.Instance, so the object keeps nothing; its effect comes
 * from being constructed.
 */
using System.Runtime.CompilerServices;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// The class has no instance fields, so an instance carries no state after its constructor
	/// returns. Constructing it a second time makes the whole set of registration, conflict and tag
	/// calls again with the same arguments, because nothing here checks whether they were already
	/// made.
	/// </summary>
	public class ProjectXUITaskRegister
	{
		/// <summary>
		/// InitUITaskTag gives this tag to 13 task names: SpaceStationUITask, SpaceStationBGTask
		/// and eleven tasks that also carry SolarSystemUIBaseTag. As a public const, its text is
		/// compiled into any assembly that reads it, so changing the value needs those assemblies
		/// rebuilt before they see the new text. The value is the key passed to RegisterUITaskTag,
		/// so editing it changes the key under which all 13 tasks are tagged.
		/// </summary>
		public const string SpaceStationBaseTag = "SpaceStationBaseUITaskTag";

		/// <summary>
		/// InitUITaskTag gives this tag to 15 task names. Eleven of them also carry
		/// SpaceStationBaseTag. The four that carry this tag alone are SolarSystemUITask,
		/// SolarSystemNoticeAndNPCChatUITask, MenuPanelUITask and ItemObtainEffectUITask. The same
		/// rule about const values being compiled into callers applies here.
		/// </summary>
		public const string SolarSystemUIBaseTag = "SolarSystemUIBaseUITaskTag";

		/// <summary>
		/// InitUITaskTag gives this tag to two tasks, TeamInviteConfirmWindowUITask in group 6 and
		/// MsgBoxUITask in group 3. The tag therefore cuts across group numbers and conflict pairs,
		/// and neither of these two tasks carries one of the base tags.
		/// </summary>
		public const string ModalUITaskTag = "ModalUITaskTag";

		/// <summary>
		/// The constructor works in three steps: registrations, then group conflicts, then tags.
		/// The order is such that every group number in a SetUITaskGroupConflict call is one that
		/// RegisterUITaskWithGroup has already been given. Every name passed to RegisterUITaskTag
		/// is also one already registered. A new task must be added to the registration list before
		/// its name can sensibly be tagged or grouped.
		/// </summary>
		public ProjectXUITaskRegister()
		{
			// Each registration passes the task name, a TypeDNName and a group number, and the
			// last argument is null on every line. The TypeDNName string is the assembly name,
			// then '@', then the full type name. In every line here the type's simple name equals
			// the registered task name, for example "LoginBGTask" maps to
			// EllaLio.ProjectX.Runtime.UI.LoginBGTask. Renaming a class or moving its namespace
			// without editing this string breaks the match, because the type is given only as text
			// and the compiler cannot check it. The group numbers used in this file are 1 to 6.
			// Group 1 holds only the two login tasks, LoginBGTask and LoginUITask.
			UIManager.Instance.RegisterUITaskWithGroup("LoginBGTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.LoginBGTask"), 1, null);
			// Group 1 appears in conflict pairs with groups 4, 5 and 6 below. A task added to
			// group 1 therefore joins those three pairs along with the two login tasks.
			UIManager.Instance.RegisterUITaskWithGroup("LoginUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.LoginUITask"), 1, null);
			// Only CharacterUITask and ResetCharacterInfoUITask are in group 2. Its conflict pairs
			// below, (2,4), (2,5) and (2,6), match group 1's pairs, so the character tasks and the
			// login tasks are paired against the same groups. No call pairs group 1 with group 2,
			// and neither group is paired with group 3.
			UIManager.Instance.RegisterUITaskWithGroup("CharacterUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterUITask"), 2, null);
			UIManager.Instance.RegisterUITaskWithGroup("ResetCharacterInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ResetCharacterInfoUITask"), 2, null);
			// Group 6 appears in conflict pairs only with groups 1 and 2. No call pairs it with 3,
			// 4 or 5. For example, SceneAnimationMaskUITask is covered by the calls naming (1,6)
			// and (2,6), but by no call involving the group 5 space station tasks.
			UIManager.Instance.RegisterUITaskWithGroup("SceneAnimationMaskUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SceneAnimationMaskUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CGPlayerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CGPlayerUITask"), 6, null);
			// Group 3 is named in no SetUITaskGroupConflict call, so no conflict pair covers a
			// group 3 task. CGPlayerUITask on the line above is in group 6 and is covered by (1,6)
			// and (2,6). CutScenePlayerUITask and ChapterBeginUITask here are covered by none, so
			// choosing 3 rather than 6 decides whether a task is paired against the login and
			// character groups.
			UIManager.Instance.RegisterUITaskWithGroup("CutScenePlayerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CutScenePlayerUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("ChapterBeginUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChapterBeginUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterSimpleInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterSimpleInfoUITask"), 6, null);
			// SpaceStationBGTask and SpaceStationUITask are in group 5. They are also the only
			// group 5 tasks that InitUITaskTag gives SpaceStationBaseTag. Group 5 is paired with
			// groups 4, 1 and 2, so these two tasks are in the same pair as the group 4 solar
			// system tasks through SetUITaskGroupConflict(5u, 4u).
			UIManager.Instance.RegisterUITaskWithGroup("SpaceStationBGTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationBGTask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("SpaceStationUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationUITask"), 5, null);
			// Group 4 holds 13 tasks. They are the two solar system tasks here,
			// SceneLeaveNotfiyUITask, SpaceInDoorRoomUITask, MenuPanelUITask,
			// DropBoxItemStoreUITask, ItemDetailInfoInSpaceUITask, SpaceShipItemStoreUITask,
			// RebirthUITask, SceneScreenEffectUITask, the two target detail tasks and
			// WormholeTeleportConfirmInfoUITask. Group 4 is the only group besides 1 and 2 that is
			// paired with group 5. SolarSystemNoticeAndNPCChatUITask and SolarSystemUITask also
			// carry SolarSystemUIBaseTag.
			UIManager.Instance.RegisterUITaskWithGroup("SolarSystemNoticeAndNPCChatUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemNoticeAndNPCChatUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("SolarSystemUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemUITask"), 4, null);
			// SolarSystemTeleportUITask is in group 3, while the solar system tasks around it are
			// in group 4. It is therefore outside the (5,4), (1,4) and (2,4) pairs that cover
			// SolarSystemUITask.
			UIManager.Instance.RegisterUITaskWithGroup("SolarSystemTeleportUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemTeleportUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("SceneLeaveNotfiyUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SceneLeaveNotfiyUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("SpaceInDoorRoomUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceInDoorRoomUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("FullScreenEffectUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FullScreenEffectUITask"), 6, null);
			// ItemObtainEffectUITask is the only group 6 task that InitUITaskTag gives a base tag,
			// namely SolarSystemUIBaseTag. FullScreenEffectUITask, in the same group, gets no tag.
			UIManager.Instance.RegisterUITaskWithGroup("ItemObtainEffectUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemObtainEffectUITask"), 6, null);
			// MenuPanelUITask is in group 4 and carries SolarSystemUIBaseTag.
			// MenuPanelInSpaceStationUITask, registered further down, is in group 5. Because (5,4)
			// is a conflict pair, the two menu tasks fall on opposite sides of that pair.
			UIManager.Instance.RegisterUITaskWithGroup("MenuPanelUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MenuPanelUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("DropBoxItemStoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DropBoxItemStoreUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("TipWindowUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TipWindowUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("MsgBoxUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MsgBoxUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("OverflowTextTipUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.OverflowTextTipUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("ItemConsumptionMsgBoxUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemConsumptionMsgBoxUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("TopLayerMsgBoxUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TopLayerMsgBoxUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("MsgBoxForEnterStationUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MsgBoxForEnterStationUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("ReloginUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ReloginUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("MotherShipUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MotherShipUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ItemStoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemStoreUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ItemDetailInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemDetailInfoUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ItemSimpleInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoUITask"), 6, null);
			// ItemDetailInfoInSpaceUITask is in group 4, while ItemDetailInfoUITask two lines up
			// is in group 5. The call SetUITaskGroupConflict(5u, 4u) names exactly this pair of
			// groups.
			UIManager.Instance.RegisterUITaskWithGroup("ItemDetailInfoInSpaceUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemDetailInfoInSpaceUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("MenuPanelInSpaceStationUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MenuPanelInSpaceStationUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("DelegateMissionFleetDetailUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DelegateMissionFleetDetailUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CommonItemUseUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonItemUseUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DelegateQuestSimpleInfoListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DelegateQuestSimpleInfoListUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GetOrUnLoadItemWindowUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GetOrUnLoadItemWindowUITask"), 5, null);
			// GMPanelUITask is in group 3, so like the message boxes it falls under no conflict
			// pair.
			UIManager.Instance.RegisterUITaskWithGroup("GMPanelUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GMPanelUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("DevelopmentManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentManagerUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("DevelopmentSelectionUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentSelectionUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("DevelopmentTransformationUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentTransformationUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("DevelopmentBgUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentBgUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ProduceUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ProduceThreeDBGUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceThreeDBGUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ProduceItemStoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceItemStoreUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ProduceCancelUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceCancelUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ActivityInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ActivityInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("StoryUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StoryUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("BranchStoryUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BranchStoryUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipCrewListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipCrewListUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipCrewDetailInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipCrewDetailInfoUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipHangarUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipHangarUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipHangarBGUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipHangarBGUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipHangarAssignUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipHangarAssignUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("WeaponEquipSetUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WeaponEquipSetUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipHangarItemStoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipHangarItemStoreUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipHangarStrikeUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipHangarStrikeUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipCustomTemplateUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipCustomTemplateUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("NewShipGetUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NewShipGetUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("PurchaseOrderUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.PurchaseOrderUITask"), 6, null);
			// SpaceShipItemStoreUITask is in group 4, unlike ItemStoreUITask and
			// ShipHangarItemStoreUITask, which are in group 5.
			UIManager.Instance.RegisterUITaskWithGroup("SpaceShipItemStoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceShipItemStoreUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainManagerUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainListUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainShipManageUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainShipManageUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainShipUnlockAndRepairUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainShipUnlockAndRepairUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainLevelUpReportUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainLevelUpReportUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainTrainingUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainTrainingUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainRetireUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainRetireUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CaptainRetireReportUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainRetireReportUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("NewCaptainGetUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NewCaptainGetUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipOverviewUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipOverviewUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipAssemblyOverviewUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipAssemblyOverviewUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipWeaponEquipAssemblyUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipWeaponEquipAssemblyUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("SailReportUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SailReportUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TechUpgradeManageUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeManageUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("TechUpgradeInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeInfoUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("TechUpgradeChooseCaptainUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeChooseCaptainUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("TechUpgradeSpeedUpUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeSpeedUpUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("TechUpgradeCancelUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeCancelUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("TechUpgradeSpeedUpWithRealMoneyUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeSpeedUpWithRealMoneyUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CrackManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CrackManagerUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CrackBGTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CrackBGTask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("StarMapManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapManagerUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("StarMapForGalaxyUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForGalaxyUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("StarMapForStarfieldUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("StarMapForSolarSystemUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForSolarSystemUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("StarMapForGuildUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForGuildUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildBuildingDeployUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildBuildingDeployUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildBuildingUpgradeUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildBuildingUpgradeUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildBuildingRecycleUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildBuildingRecycleUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildSovereignBattleStartUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildSovereignBattleStartUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("SignalStrikeUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SignalStrikeUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("BaseRedeployUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BaseRedeployUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("BaseRedeployCompleteWatchUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BaseRedeployCompleteWatchUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("WormholeGradeHintBoxUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WormholeGradeHintBoxUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("PlayerIDUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.PlayerIDUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterClearPropertyPointsUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterClearPropertyPointsUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterPropertyAddUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterPropertyAddUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterSkillUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterSkillUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterSkillDetailInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterSkillDetailInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterChipSetUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterChipSetUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterKillRecordUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterKillRecordUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterKillRecordDetailInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterKillRecordDetailInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DrivingLiscenseCheckUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingLiscenseCheckUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CharacterChipSwitchOrUnlockSchemeConfirmUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterChipSwitchOrUnlockSchemeConfirmUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DrivingLicenseInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingLicenseInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DrivingUpgradeCanNotLearnUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingUpgradeCanNotLearnUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DrivingUpgradeCanUpgradeUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingUpgradeCanUpgradeUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DrivingUpgradeLvFullUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingUpgradeLvFullUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DrivingUpgradeStopUpgradeUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingUpgradeStopUpgradeUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DrivingUpgradeUpgradingUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingUpgradeUpgradingUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("BGWatchingUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BGWatchingUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("TipWindowExUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TipWindowExUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("QuestBackgroundUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestBackgroundUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("SystemAnnouncementUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SystemAnnouncementUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("MailUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MailUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TeamMainUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamMainUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TeamCreatingUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamCreatingUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TeamLeaveWindowUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamLeaveWindowUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TeamInviteWindowUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamInviteWindowUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TeamInviteConfirmWindowUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamInviteConfirmWindowUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("ShipStrikeUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipStrikeUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("ActionPlanManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ActionPlanManagerUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("QuestAcceptDialogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestAcceptDialogUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("QuestListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestListUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("QuestCommitItemDialogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestCommitItemDialogUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("QuestTalkDialogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestTalkDialogUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("MsgBoxForShipNotMeetTheRequirementsEnterStationUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MsgBoxForShipNotMeetTheRequirementsEnterStationUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("PuzzleGameBGUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.PuzzleGameBGUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("PuzzleGameUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.PuzzleGameUITask"), 6, null);
			// UserGuideUITask is in group 3 and gets both base tags. RepeatableUserGuideUITask and
			// CustomUserGuideUITask on the next lines are in group 6 and get no tag.
			UIManager.Instance.RegisterUITaskWithGroup("UserGuideUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.UserGuideUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("RepeatableUserGuideUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RepeatableUserGuideUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CustomUserGuideUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CustomUserGuideUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("OpeningUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.OpeningUITask"), 6, null);
			// ScreenFadeInOutUITask is in group 3 but gets no tag, so group 3 membership alone
			// does not imply a base tag.
			UIManager.Instance.RegisterUITaskWithGroup("ScreenFadeInOutUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ScreenFadeInOutUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("SpaceStationUserGuideEndUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationUserGuideEndUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("NpcTalkerDialogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcTalkerDialogUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("NpcListDialogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcListDialogUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("SimpleNpcDialogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SimpleNpcDialogUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("NpcShopMainUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcShopMainUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("NpcShopBuyOrSellWndUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcShopBuyOrSellWndUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("RankingListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RankingListUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("AuctionStoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AuctionStoreUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("AuctionUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AuctionUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("CreateOrSearchGuildUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CreateOrSearchGuildUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildLogoEditorUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildLogoEditorUITask"), 6, null);
			// ChatUITask is in group 6, while ChatBGUITask on the next line is in group 3 and gets
			// both base tags. The chat window and its background task are therefore on different
			// sides of the (1,6) and (2,6) pairs.
			UIManager.Instance.RegisterUITaskWithGroup("ChatUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("ChatBGUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatBGUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("ChatLinkSendUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatLinkSendUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("ChatLocationInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatLocationInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("InvasionNotificationUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.InvasionNotificationUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("RebirthUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RebirthUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("SceneScreenEffectUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SceneScreenEffectUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("SolarSytemTargetBuffDetailInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSytemTargetBuffDetailInfoUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("SolarSystemTargetPvpFlagDetailInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemTargetPvpFlagDetailInfoUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("CommonWeaponEquipSimpleInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonWeaponEquipSimpleInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CommanderLevelUpTipsUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommanderLevelUpTipsUITask"), 6, null);
			// GameFunctionLockAndUnlockUITask is in group 3 and gets both base tags.
			UIManager.Instance.RegisterUITaskWithGroup("GameFunctionLockAndUnlockUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GameFunctionLockAndUnlockUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("WormholeTeleportConfirmInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WormholeTeleportConfirmInfoUITask"), 4, null);
			UIManager.Instance.RegisterUITaskWithGroup("ReturnToMotherShipUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ReturnToMotherShipUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("VirtualBuffDetailUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.VirtualBuffDetailUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildInfoEditorTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildInfoEditorTask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildManagerUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildMemberUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildMemberListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberListUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildMemberStaffingLogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberStaffingLogUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildMemberApplyForListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberApplyForListUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildMemberJobCtrlUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberJobCtrlUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildFleetManagementUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFleetManagementUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildWarUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildWarUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildBenefitsUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildBenefitsUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildFleetDetailsUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFleetDetailsUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildMessageBoardUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMessageBoardUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("CommonDiplomacySetWndUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonDiplomacySetWndUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildActionUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildActionUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildCompensationUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildCompensationUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildCompensationDetailUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildCompensationDetailUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildPurchaseUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildPurchaseUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildMomentsUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMomentsUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildFlagShipHangarUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildFlagShipHangarBGUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarBGUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildFlagShipOptLogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("AllianceCreateUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllianceCreateUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("AllianceInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllianceInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("AllianceMemberUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllianceMemberUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("AllianceManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllianceManagerUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("AllianceBattleUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllianceBattleUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("DiplomacyManagementUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DiplomacyManagementUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuidMiningAndWarBoxUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuidMiningAndWarBoxUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildProduceUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildProduceUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildProduceSpeedUpUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildProduceSpeedUpUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildLostReportUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildLostReportUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildStoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildStoreUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildWalletLogUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildWalletLogUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("WarReportManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarReportManagerUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("WarOverviewUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarOverviewUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("WarPersonalKillRankingListUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarPersonalKillRankingListUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("WarShipLossUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarShipLossUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("WarGuildKillLostUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarGuildKillLostUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("LossWarningWindowUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.LossWarningWindowUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("UserSettingUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.UserSettingUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("LogOutBoxUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.LogOutBoxUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("CrimePromptUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CrimePromptUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("BlackMarketManagerUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketManagerUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("BlackMarketResourceShopUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketResourceShopUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("BlackMarketIrShopUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketIrShopUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("WeelyGiftPackageUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WeelyGiftPackageUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("DailyGiftPackageUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DailyGiftPackageUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("MonthCardUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MonthCardUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("MonthCardSubscriptionTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MonthCardSubscriptionTask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("SpecialGiftPackageUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpecialGiftPackageUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("SpecialGiftPackageRecommendUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpecialGiftPackageRecommendUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("RechargeItemShopUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RechargeItemShopUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("RechargeOrderRewardViewUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RechargeOrderRewardViewUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TradeEntryPanelUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TradeEntryPanelUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("TradeUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TradeUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildTradePortInfoUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildTradePortInfoUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("GuildTradeOrderEditUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildTradeOrderEditUITask"), 6, null);
			// SolarSystemTransferUITask is in group 3 and gets both base tags.
			UIManager.Instance.RegisterUITaskWithGroup("SolarSystemTransferUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemTransferUITask"), 3, null);
			UIManager.Instance.RegisterUITaskWithGroup("FactionCreditUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("FactionCreditDetailUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditDetailUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("FactionCreditTraceDataUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditTraceDataUITask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("BattlePassEntranceTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassEntranceTask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("BattlePassMainTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassMainTask"), 6, null);
			UIManager.Instance.RegisterUITaskWithGroup("BattlePassPurchaseTask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassPurchaseTask"), 6, null);
			// AppScoreUITask is in group 5, and DoShareUITask on the next line is in group 6.
			UIManager.Instance.RegisterUITaskWithGroup("AppScoreUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AppScoreUITask"), 5, null);
			UIManager.Instance.RegisterUITaskWithGroup("DoShareUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DoShareUITask"), 6, null);
			// ScreenRecorderUITask is the last registration, in group 3. It gets both base tags at
			// the end of InitUITaskTag.
			UIManager.Instance.RegisterUITaskWithGroup("ScreenRecorderUITask", new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ScreenRecorderUITask"), 3, null);
			// Seven conflict pairs follow. The u suffix makes each literal a uint carrying the
			// same group numbers used above. Group 3 is in no pair. Group 4 is paired with 5, 1
			// and 2. Group 5 is paired with 4, 1 and 2. Group 6 is paired only with 1 and 2. For
			// example, LoginUITask (1) and SolarSystemUITask (4) fall under (1,4), whereas
			// LoginUITask and MsgBoxUITask (3) fall under no pair. This pair has the larger number
			// first, unlike the others.
			UIManager.Instance.SetUITaskGroupConflict(5u, 4u);
			// Groups 1 and 2 each get the same three partners, 4, 5 and 6. Adding a new group
			// number to the registrations means deciding here which of these pairs it should join,
			// since no pair is derived automatically.
			UIManager.Instance.SetUITaskGroupConflict(1u, 4u);
			UIManager.Instance.SetUITaskGroupConflict(1u, 5u);
			UIManager.Instance.SetUITaskGroupConflict(1u, 6u);
			UIManager.Instance.SetUITaskGroupConflict(2u, 4u);
			UIManager.Instance.SetUITaskGroupConflict(2u, 5u);
			UIManager.Instance.SetUITaskGroupConflict(2u, 6u);
			// InitUITaskTag runs after every registration and conflict call, so each name it tags
			// has already been passed to RegisterUITaskWithGroup in this constructor.
			InitUITaskTag();
		}

		/// <summary>
		/// The method is protected and not virtual, so a derived class can call it but not replace
		/// it for the constructor's call. Each line passes a task name and a tag as plain strings,
		/// so a misspelt name compiles and reaches UIManager unchanged.
		/// </summary>
		protected void InitUITaskTag()
		{
			UIManager.Instance.RegisterUITaskTag("SpaceStationUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("SpaceStationBGTask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("TipWindowUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("TipWindowExUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("ChatBGUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("GameFunctionLockAndUnlockUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("BGWatchingUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("SystemAnnouncementUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("QuestBackgroundUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("UserGuideUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("ReloginUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("SolarSystemTransferUITask", SpaceStationBaseTag);
			UIManager.Instance.RegisterUITaskTag("SolarSystemUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("SolarSystemNoticeAndNPCChatUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("BGWatchingUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("ChatBGUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("SystemAnnouncementUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("GameFunctionLockAndUnlockUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("QuestBackgroundUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("MenuPanelUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("ItemObtainEffectUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("UserGuideUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("TipWindowUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("TipWindowExUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("ReloginUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("SolarSystemTransferUITask", SolarSystemUIBaseTag);
			// ScreenRecorderUITask is tagged after both blocks: first with SolarSystemUIBaseTag,
			// then on the next line with SpaceStationBaseTag. It ends with the same pair of tags
			// as the other ten shared tasks.
			UIManager.Instance.RegisterUITaskTag("ScreenRecorderUITask", SolarSystemUIBaseTag);
			UIManager.Instance.RegisterUITaskTag("ScreenRecorderUITask", SpaceStationBaseTag);
			// The last two calls give ModalUITaskTag to TeamInviteConfirmWindowUITask and
			// MsgBoxUITask. Neither of them appears in the base-tag blocks above.
			UIManager.Instance.RegisterUITaskTag("TeamInviteConfirmWindowUITask", ModalUITaskTag);
			UIManager.Instance.RegisterUITaskTag("MsgBoxUITask", ModalUITaskTag);
		}
	}
}
