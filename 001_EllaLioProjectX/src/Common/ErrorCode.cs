/*
 * Defines the program's result codes as integer constants on one static class that has no state
 * and no methods, grouped by feature with #region blocks. ErrCodeOk and OK are 0, and so is
 * ErrCodeNpcInteractionSuccessfulEnd; every other code here is negative. Values run from -9 down
 * to -3304, apart from ErrCodeUnknow, which is int.MinValue, and each feature takes its own band
 * within that span. Callers compare a returned int against these names. Because the members are
 * const, C# copies each value into the calling assembly at compile time, so a changed number only
 * takes effect in code rebuilt against this class.
 */
namespace EllaLio.ProjectX.Common
{
    // ReSharper disable once InconsistentNaming
    public static class ErrorCode
    {
        /// <summary>
        ///     默认错误码
        /// </summary>
        public const int ErrCodeOk = 0;
        /// <summary>
        /// OK is set from ErrCodeOk, not from a literal, so the two names cannot drift apart: if
        /// ErrCodeOk were given another number, OK would follow it on the next build. Either name
        /// compares equal to a plain 0.
        /// </summary>
        public const int OK = ErrCodeOk;

        /// <summary>
        ///     包含未定义的所有错误
        ///     则灭环的消息体仍有错误
        /// </summary>
        public const int ErrCodeUnknow = int.MinValue;

        /// <summary>
        /// ErrCodeUnknow, just above, holds int.MinValue, -2147483648. That is the one int whose
        /// negation does not fit: unary minus returns it unchanged in an unchecked context and
        /// throws OverflowException in a checked one, and Math.Abs throws as well. Code that flips
        /// the sign of a code to show or index it must handle this value first.
        /// FreezingItemTimeOutError, at -9, is the failure code closest to zero and, unlike most
        /// names here, lacks the ErrCode prefix.
        /// </summary>
        public const int FreezingItemTimeOutError = -9;

        #region 跳转错误 - 空间本地化

        /// <summary>
        /// The teleport band holds five codes: -20, -21, -23, -24 and -25. A range test from -20 to
        /// -25 therefore also admits -22, a value that no constant in this class takes.
        /// </summary>
        public const int ErrCodeSpaceTeleportFailReaonFullLoad = -20;

        public const int ErrCodeSpaceTeleportFailReaonCenterServerAllocateFail = -21;

        /// <summary>
        /// The two spaceship-count codes, -23 and -24, sit inside the teleport band. A caller that
        /// wants only teleport failures cannot use the band's range and must compare the names one
        /// by one.
        /// </summary>
        public const int ErrCodeWillKickForTooManySpaceship = -23;

        public const int ErrCodeKickedForTooManySpaceship = -24;

        /// <summary>
        /// -25 is the lowest value in the teleport band. The next code below it, ErrCodeCDError at
        /// -90, stands outside any #region.
        /// </summary>
        public const int ErrCodeSpaceTeleportFailReasonShipDead = -25;

        #endregion

        /// <summary>
        /// -90 is a single general code with no region. Several features keep their own codes with
        /// CD in the name, such as ErrCodeTeamInviteSendCDError at -1257 and
        /// ErrCodeChatCDIsNotReadyError at -1401, so a caller looking for this kind of failure
        /// across features must test each of them.
        /// </summary>
        public const int ErrCodeCDError = -90;

        #region 存储相关的错误码

        /// <summary>
        ///     物品居住地Index错误
        /// </summary>
        public const int ErrCodeStoreItemIndexWrong = -101;

        /// <summary>
        ///     仓库空间不足
        /// </summary>
        public const int ErrCodeStoreNotEnoughSpace = -102;

        /// <summary>
        ///     存储物品数量不足错误
        /// </summary>
        public const int ErrCodeStoreItemNotEnoughNum = -103;

        /// <summary>
        ///     测试认为出错，物品堆放上限大于本身持有数量
        /// </summary>
        public const int ErrCodeStoreItemNumNotValid = -104;

        /// <summary>
        ///     物品的要求状态不对
        /// </summary>
        public const int ErrCodeStoreItemStateWrong = -105;

        /// <summary>
        ///     物品属性错误
        /// </summary>
        public const int ErrCodeStoreItemItemConfigWrong = -106;

        /// <summary>
        ///     在地图服务器检查物品的时候没有找到物品
        /// </summary>
        public const int ErrCodeStoreItemFindInMSStoreItemFailed = -107;

        /// <summary>
        ///     没有可以操作的物品
        /// </summary>
        public const int ErrCodeStoreItemNotSelectItem = -108;

        /// <summary>
        /// 物品是任务物品，不能移除
        /// </summary>
        public const int ErrCodeStoreItemQuestItemCannotRemove = -109;

        /// <summary>
        /// 物品是任务物品，不能出售
        /// </summary>
        public const int ErrCodeStoreItemQuestItemCannotSale = -110;

        /// <summary>
        ///     船舶存储 私有和联邦 空间不足
        /// </summary>
        public const int ErrCodeShipStoreNotEnoughSpace = -111;

        /// <summary>
        /// 使用道具类型错误
        /// </summary>
        public const int ErrCodeStoreItemUseErrorItemType = -112;

        /// <summary>
        /// 使用道具掉落包错误
        /// </summary>
        public const int ErrCodeStoreItemUseErrorDropId = -113;

        /// <summary>
        /// 使用道具仓库空间不足
        /// </summary>
        public const int ErrCodeStoreItemUseNotEnoughSpace = -114;

        /// <summary>
        /// The storage band runs without gaps from -101 to -119, nineteen codes in all. A test of
        /// code &lt;= -101 &amp;&amp; code &gt;= -119 selects exactly this region.
        /// </summary>
        public const int ErrCodeStoreItemSellPriceZeroCannotSale = -115;

        /// <summary>
        /// The three explore-ticket codes are consecutive, -116 to -118. A range of that width
        /// catches all three and leaves out -115 and -119.
        /// </summary>
        public const int ErrCodeStoreItemExploreTicketInfoNotFound = -116;

        public const int ErrCodeStoreItemExploreTicketInfoNoSolarSystemFound = -117;

        public const int ErrCodeStoreItemExploreTicketInfoUseOneEachTime = -118;

        /// <summary>
        /// -119 closes the storage band. No constant in this class takes a value from -120 through
        /// -149, so the character-creation codes begin at -150.
        /// </summary>
        public const int ErrCodeStoreItemHiredCaptainAddInfoNotFound = -119;

        #endregion

        #region 创建角色Error

        /// <summary>
        ///     无效的主角名称
        /// </summary>
        public const int ErrCodePlayerNameInvalid = -150;

        /// <summary>
        ///     主角名称太长
        /// </summary>
        public const int ErrCodePlayerNameTooLong = -151;

        /// <summary>
        ///     主角名称重复
        /// </summary>
        public const int ErrCodePlayerNameExisted = -152;

        /// <summary>
        ///     新的名称和旧的名字一样
        /// </summary>
        public const int ErrCodeNewPlayerNameSameWithOld = -153;

        /// <summary>
        ///     在测试模式下初始化数据库
        /// </summary>
        public const int ErrCodeInitDBInTestMode = -154;

        /// <summary>
        /// The character-creation band runs from -150 to -157 without gaps. It also holds
        /// ErrCodeInitDBInTestMode at -154 and ErrCodeUpdatePlayerInfoError at -157, so a range
        /// test over the band admits codes whose names are not about creating a character.
        /// </summary>
        public const int ErrCodeCreateCharGrandFactionConfigError = -155;

        public const int ErrCodeCreateCharInitPlayerError = -156;

        public const int ErrCodeUpdatePlayerInfoError = -157;

        #endregion

        #region 角色基础属性Error

        /// <summary>
        ///     总共增加的属性超过了可用的自由属性
        /// </summary>
        public const int ErrCodePlayerBasicPropertyAddOverFreePoint = -160;

        /// <summary>
        /// Basic-property codes fill -160 to -163, and the skill codes carry straight on at -164,
        /// with no gap between the two regions. A range test for this region must therefore use
        /// exactly -160 to -163, not a round span such as -160 to -169.
        /// </summary>
        public const int ErrCodePlayerBasicPropertyIdError = -161;

        /// <summary>
        ///     错误的属性增加请求
        /// </summary>
        public const int ErrCodePlayerBasicPropertyAddInputError = -162;

        /// <summary>
        ///     清空属性时物品不足
        /// </summary>
        public const int ErrCodePlayerBasicPropertyClearItemError = -163;

        #endregion

        #region 角色技能Error

        /// <summary>
        /// Skill learning takes -164 through -170 in one stretch, and the forget code closes the
        /// region at -171. More skill codes appear outside this region at -178, -179, -194 and
        /// -196.
        /// </summary>
        public const int ErrCodePlayerSkillLearnSkillHasLearnedError = -164;

        public const int ErrCodePlayerSkillLearnSkillIdError = -165;

        public const int ErrCodePlayerSkillLearnLevelError = -166;

        public const int ErrCodePlayerSkillLearnPlayerLevelError = -167;

        public const int ErrCodePlayerSkillLearnFreePointError = -168;

        public const int ErrCodePlayerSkillLearnDependSkillListError = -169;

        public const int ErrCodePlayerSkillLearnDependPropertiesBasicError = -170;

        public const int ErrCodePlayerSkillForgetSkillIdError = -171;

        #endregion

        #region Player芯片相关的错误

        /// <summary>
        /// The chip region covers -172 to -176. Two more chip codes sit elsewhere:
        /// ErrCodePlayerChipSetNotInMotherShip at -180 and ErrCodePlayerChipUnlockTradeMoneyError
        /// at -198. Collecting codes by region therefore does not give every chip code.
        /// </summary>
        public const int ErrCodePlayerChipSetSlotIndexError = -172;

        public const int ErrCodePlayerChipSetStoreItemIndexError = -173;

        public const int ErrCodePlayerChipSetStoreItemError = -174;

        public const int ErrCodePlayerChipSetSlotDependError = -175;

        public const int ErrCodePlayerChipSetChipDependLevelError = -176;

        #endregion

        /// <summary>
        ///     当前状态不能修改人物能力点相关信息
        /// </summary>
        public const int ErrCodePlayerBasicPropertyChangedNotValidInSpace = -177;

        /// <summary>
        /// The codes from -177, just above, through -180 sit between regions, and each belongs by
        /// name to a different area: basic properties at -177, skill learning at -178, skill
        /// forgetting at -179 and chips at -180. They are placed by number, not by feature, which
        /// is why one feature's codes can appear in more than one place.
        /// </summary>
        public const int ErrCodePlayerSkillLearnNotValidInSpace = -178;

        public const int ErrCodePlayerSkillForgetNotValidInSpace = -179;
        public const int ErrCodePlayerChipSetNotInMotherShip = -180;

        #region 驾照相关的错误

        /// <summary>
        /// The driving-licence region spans -181 to -199 but also holds other areas: skill learning
        /// at -194 and -196, chip unlocking at -198 and basic-property clearing at -199. No
        /// constant here has the value -197, so a range test from -181 to -199 admits one value
        /// that has no name.
        /// </summary>
        public const int ErrCodePlayerDrivingLicenseUpgradeBindMoneyNotEnough = -181;
        public const int ErrCodePlayerDrivingLicenseUpgradeRealMoneyNotEnough = -182;
        /// <summary>
        /// The speed-up and cancel codes, -183 to -186, use the DrivingLicenseUpgrade prefix
        /// without Player, while -181, -182 and -191 include it. A search on one prefix therefore
        /// finds only part of the upgrade codes.
        /// </summary>
        public const int ErrCodeDrivingLicenseUpgradeSpeedUpSkillIdError = -183;
        public const int ErrCodeDrivingLicenseUpgradeSpeedUpItemError = -184;
        public const int ErrCodeDrivingLicenseUpgradeSpeedRealMoneyNotEnough = -185;
        public const int ErrCodeDrivingLicenseUpgradeCancelSkillIdError = -186;
        /// <summary>
        /// The reward codes run from -187 to -190. -189 reports a lack of store space, and -190 is
        /// the separate code for hangar slots, so a reward that needs both kinds of space can fail
        /// with either one.
        /// </summary>
        public const int ErrCodeDrivingLicenseGetRewardIdError = -187;
        public const int ErrCodeDrivingLicenseGetRewardHaveGetError = -188;
        public const int ErrCodeDrivingLicenseGetRewardHaveNoStoreSpaceError = -189;

        /// <summary>
        /// 接取驾照奖励时没有飞船仓库槽位
        /// </summary>
        public const int ErrCodeDrivingLicenseGetRewardHaveNoHangarSlotError = -190;

        /// <summary>
        /// 已经在升级中，不能执行需要互斥的驾照操作
        /// </summary>
        public const int ErrCodePlayerDrivingLicenseUpgradeIsRunning = -191;

        /// <summary>
        /// The assessment-start codes are -192, -193 and -195. They are split by -194, a
        /// skill-learning code, so no single contiguous range catches them.
        /// </summary>
        public const int ErrCodePlayerDrivingLicenseAssessmentStartLevelError = -192;

        public const int ErrCodePlayerDrivingLicenseAssessmentStartPlayerLevelNotEnoughError = -193;

        public const int ErrCodePlayerSkillLearnBindMoneyCostNotEnoughError = -194;

        public const int ErrCodePlayerDrivingLicenseAssessmentStartInWormHoleError = -195;

        public const int ErrCodePlayerSkillLearnDependTechListError = -196;

        public const int ErrCodePlayerChipUnlockTradeMoneyError = -198;

        public const int ErrCodePlayerBasicPropertyClearLevelError = -199;

        #endregion

        #region hangar error

        /// <summary>
        ///     槽位的索引错误
        /// </summary>
        public const int ErrCodeHangarIndexWrong = -201;

        /// <summary>
        ///     舰船的状态错误
        /// </summary>
        public const int ErrCodeHangarShipStateErr = -202;

        /// <summary>
        /// Hangar codes fill -201 to -215 without gaps, fifteen in all. No constant in this class
        /// takes a value from -216 to -399, so the next band, for static weapons, starts at -400.
        /// </summary>
        public const int ErrCodeHangarSlotNotEmpty = -203;

        /// <summary>
        /// The two slot-state codes are opposites: -203 names a slot that is not empty and -204 a
        /// slot that is empty. Which one applies depends on whether the operation needed an empty
        /// slot or a filled one, so the same slot can yield either code. -206, below, covers having
        /// too few slots at all.
        /// </summary>
        public const int ErrCodeHangarSlotEmpty = -204;

        public const int ErrCodeHangarItemTypeWrong = -205;
        public const int ErrCodeHangarNotEnoughSlot = -206;

        public const int ErrCodeHangarShipInsIdWrong = -207;
        /// <summary>
        /// A name check can report three separate failures: -208 for length, -209 for validity, and
        /// -212, further down, for an empty name.
        /// </summary>
        public const int ErrCodeHangarShipNameTooLong = -208;
        public const int ErrCodeHangarShipNameInvalid = -209;

        public const int ErrCodeHangarShipCantExecuteOperateWhenNotStayWithMS = -210;

        public const int ErrCodeHangarShipPackLastShipError = -211;

        public const int ErrCodeHangarShipNameIsEmtpy = -212;

        public const int ErrCodeHangarFleetNameInvalid = -213;

        /// <summary>
        /// The two salvage codes close the hangar band at -214 and -215. One covers the ship's
        /// destroy state and the other the cost, so a caller can tell a refusal on state from a
        /// refusal on payment.
        /// </summary>
        public const int ErrCodeHangarShipSalvageDestroyStateError = -214;

        public const int ErrCodeHangarShipSalvageCostError = -215;

        #endregion

        #region 船舷潜行静态炮 相关的错误

        /// <summary>
        /// Static-weapon codes run from -400 to -423 with no gaps, twenty-four in all. Slot and
        /// item checks come first, then ammo, group and resource checks, roughly in that order of
        /// value.
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipSlotNotAvailable = -400;

        public const int ErrCodeShipStaticWeaponEquipItemTypeWrong = -401;

        public const int ErrCodeShipStaticWeaponEquipNotEnoughSlot = -402;

        public const int ErrCodeShipStaticWeaponEquipSlotTypeWrong = -403;

        /// <summary>
        /// ErrCodeShipStaticWeaponEquipDifferentItem at -404 and
        /// ErrCodeShipStaticWeaponEquipSetSameItem2SlotGroup at -421 name opposite conditions,
        /// items that differ and items that match. They are seventeen values apart.
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipDifferentItem = -404;

        /// <summary>
        ///     装备的装备物品数量不足
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipNotEnoughItem = -405;

        /// <summary>
        /// Ammo codes run from -406 to -411 in one stretch, so a range test over those six values
        /// catches the ammo checks here. It does not catch -420, the auto-reload ammo code further
        /// down.
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipAmmoNotClear = -406;

        /// <summary>
        ///     装备的子弹数量不足
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipAmmoNotEnough = -407;

        public const int ErrCodeShipStaticWeaponEquipAmmoTypeWrong = -408;

        /// <summary>
        ///     装备不支持指定的类型的子弹
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipAmmoNotSupport = -409;

        public const int ErrCodeShipStaticWeaponEquipAmmoDifferentType = -410;

        public const int ErrCodeShipStaticWeaponEquipAmmoNotEnoughClip = -411;

        /// <summary>
        /// -412 and -413 both report a limit being reached. The summary on -413 ties that limit to
        /// the ship, while -412 carries only CountLimited in its name, so a caller must check both
        /// to cover every fitting limit.
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipEquipCountLimited = -412;

        /// <summary>
        ///     装备过程中发现超过了舰船可以装备的数量
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipEquipShipLimited = -413;

        /// <summary>
        /// -414 is the static-weapon parameter code. Its in-space counterpart,
        /// ErrCodeShipInSpaceWeaponEquipParamNotValid, is -702. That is a gap of 288, which does
        /// not match the gaps between the other paired codes, so neither set can be derived from
        /// the other by a fixed offset.
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipParamNotValid = -414;

        /// <summary>
        ///     装备过程中发现魔蝎可使用的槽位组不存在
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipGroupEmpty = -415;

        public const int ErrCodeShipStaticWeaponEquipNotFoundItemFromItemStore = -416;

        /// <summary>
        /// The group resource checks sit together: -417 for a full group, -418 for CPU and -419 for
        /// power. Each failed resource has its own code, so a caller can name the one that ran
        /// short.
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipGroupFullCount = -417;

        public const int ErrCodeShipStaticWeaponEquipGroupNotEnoughCPU = -418;

        public const int ErrCodeShipStaticWeaponEquipGroupNotEnoughPower = -419;

        /// <summary>
        /// 自动子弹填充时出现错误的物品数据，找不到物品或者数量为零
        /// </summary>
        public const int ErrCodeAutoReloadAmmoNotValidData = -420;

        /// <summary>
        ///     在一个槽位组用了相同的物品
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipSetSameItem2SlotGroup = -421;

        /// <summary>
        /// -422 and -423 close the static-weapon band at -423. No constant here takes a value from
        /// -424 to -500, so the fleet codes start at -501.
        /// </summary>
        public const int ErrCodeShipStaticWeaponEquipSetTechDependError = -422;

        public const int ErrCodeShipStaticWeaponEquipSlotNotAllowToSet = -423;

        #endregion

        #region 舰队的错误码

        /// <summary>
        /// Fleet codes fill -501 to -505. Only -501 concerns creating a fleet; the rest, -502 to
        /// -505, deal with an existing fleet's index, ship list and count.
        /// </summary>
        public const int ErrCodeFleetCreateNameExistWrong = -501;

        /// <summary>
        ///     修改的舰队的时候舰队的索引错误
        /// </summary>
        public const int ErrCodeFleetFleetIndexError = -502;

        /// <summary>
        ///     修改的舰队的舰船实例列表中有错误的实例ID
        /// </summary>
        public const int ErrCodeFleetModifyShipInstanceIdError = -503;

        /// <summary>
        ///     修改的舰队的舰船实例列表中太长了
        /// </summary>
        public const int ErrCodeFleetModifyShipListTooLarge = -504;

        /// <summary>
        /// 玩家的舰队数量大于最大数量
        /// </summary>
        public const int ErrCodeFleetCountTooLarge = -505;

        #endregion

        #region 目标选择的错误

        /// <summary>
        /// Target-selection codes take -601 to -606, and more target codes continue inside the next
        /// region at -614, -615, -617, -618, -622, -623, -625 and -627. The #region split is
        /// therefore not a reliable way to collect every target failure.
        /// </summary>
        public const int ErrCodeTargetNotInView = -601;

        public const int ErrCodeTargetNotFound = -602;

        public const int ErrCodeTargetAlreadyLocked = -603;

        public const int ErrCodeTargetIsWaitingForRemove = -604;

        /// <summary>
        /// -606 reports a target that is not an enemy. Its opposite, ErrCodeTargetIsEnemy, is -614
        /// in the next region, and -617 covers a target that is not a friend, so the three relation
        /// codes are spread over two regions.
        /// </summary>
        public const int ErrCodeTargetIsDead = -605;

        public const int ErrCodeTargetIsNotEnemy = -606;

        #endregion

        #region 装备操作 武器装备相关的

        /// <summary>
        /// Weapon and equipment codes run from -607 to -627 with no gaps, twenty-one in all,
        /// carrying straight on from -606. Together with the super-weapon codes, the values from
        /// -601 to -630 form one unbroken stretch.
        /// </summary>
        public const int ErrCodeWeaponEquipLaunchNotEnoughEnergy = -607;

        public const int ErrCodeWeaponEquipLaunchTargetIsOutOfFireRange = -608;

        public const int ErrCodeEquipCanOnlyUseToSelf = -609;

        /// <summary>
        /// -610, -611 and -612 each block a launch for a different reason: group CD, reloading and
        /// lack of ammo. A caller can therefore tell from the value alone which of the three
        /// stopped the launch.
        /// </summary>
        public const int ErrCodeWeaponEquipLaunchOnGroupCD = -610;

        /// <summary>
        ///     有部分武器在装弹过程中
        /// </summary>
        public const int ErrCodeWeaponLaunchOnReloadAmmo = -611;

        public const int ErrCodeWeaponLaunchNotEnoughAmmo = -612;

        public const int ErrCodeWeaponEquipLaunchProcessIsNotClear = -613;

        public const int ErrCodeTargetIsEnemy = -614;

        public const int ErrCodeTargetStateFreeze = -615;

        /// <summary>
        /// PVP checks are spread through this region at -616, -619, -620, -621 and -626. A caller
        /// that wants every PVP refusal must list these names; a range test will not do.
        /// </summary>
        public const int ErrCodePVPInvalidScene = -616;

        public const int ErrCodeTargetIsNotFriend = -617;

        public const int ErrCodeTargetIsNotAttackable = -618;

        public const int ErrCodePVPInvalidInSecuritySystem = -619;

        public const int ErrCodePVPInvalidSelfLevel = -620;

        public const int ErrCodePVPInvalidTargetLevel = -621;

        public const int ErrCodeTargetStateInvisible = -622;

        /// <summary>
        /// -623 concerns the target being in a jump and -624 the player's own ship, so the same
        /// jumping state gives a different code depending on which side is in it.
        /// </summary>
        public const int ErrCodeTargetInJumping = -623;

        public const int ErrCodeWeaponEquipLaunchSelfShipIsInJumping = -624;

        public const int ErrCodeTargetNotFoundInRange = -625;

        public const int ErrCodePVPInvalidProtectBuf = -626;

        public const int ErrCodeTargetShieldRepairerDisableBuf = -627;

        #endregion

        #region 赶超核弹操作 相关的错误

        /// <summary>
        /// The super-weapon region is three codes, -628 to -630, following straight on from -627.
        /// It includes -629, whose name, AnyWeaponEquipDisable, is not specific to super weapons.
        /// ErrCodeShipHasNoSuperWeapon sits elsewhere, at -733.
        /// </summary>
        public const int ErrCodeSuperWeaponEquipIsWorking = -628;

        public const int ErrCodeAnyWeaponEquipDisable = -629;

        public const int ErrCodeSuperWeaponEquipLaunchNotEnoughEnergy = -630;

        #endregion

        #region 舰船空间物品仓库 客户端发送的协议中的参数不对

        /// <summary>
        ///     推出武器操作时中有部分武器的弹药不能放到仓库中，舰船的物品仓库空间不足了
        /// </summary>
        public const int ErrCodeNotEnoughShipItemStoreSizeForUnloadAmmo = -701;

        /// <summary>
        /// In-space codes run from -701 to -739 without gaps, thirty-nine in all. -701, which
        /// carries its own summary, opens the band.
        /// </summary>
        public const int ErrCodeShipInSpaceWeaponEquipParamNotValid = -702;

        public const int ErrCodeShipInSpaceWeaponEquipSlotTypeWrong = -703;

        public const int ErrCodeShipInSpaceWeaponEquipGroupEmpty = -704;

        /// <summary>
        /// Some in-space codes share names with static-weapon codes, but the gaps between the pairs
        /// vary. -705 and -706 pair with -410 and -411, a gap of 295, while -703 pairs with -403, a
        /// gap of 300, and -704 pairs with -415, a gap of 289. No arithmetic turns one code into
        /// its counterpart.
        /// </summary>
        public const int ErrCodeShipInSpaceWeaponEquipAmmoDifferentType = -705;

        public const int ErrCodeShipInSpaceWeaponEquipAmmoNotEnoughClip = -706;

        public const int ErrCodeShipInSpaceWeaponEquipGroupHasNoAmmo = -707;

        public const int ErrCodeShipInSpaceWeaponEquipNotExistReloadTargetAmmo = -708;

        /// <summary>
        /// -709 is a single subsystem code placed among the weapon codes. Its name does not say
        /// which subsystem, so a caller that needs that detail must get it from somewhere other
        /// than the code.
        /// </summary>
        public const int ErrCodeSubSystemDisabled = -709;

        /// <summary>
        /// Blink and jump each have two movement codes: -710 and -711 in the MoveCmdCheck family,
        /// and -713 and -714 in the MoveError family. -712 covers blink equipment during a jump. A
        /// caller that matches on only one family misses the other.
        /// </summary>
        public const int ErrCodeShipMoveCmdCheckErrorInBlink = -710;
        public const int ErrCodeShipMoveCmdCheckErrorInJumping = -711;

        public const int ErrCodeShipBlinkEquipErrorInJumping = -712;

        public const int ErrCodeShipMoveErrorInBlinking = -713;
        public const int ErrCodeShipMoveErrorInJumping = -714;

        /// <summary>
        /// -715 differs from -711: its name says commands are blocked until the jump ends, while
        /// -711 reports the check failing during the jump. Both can apply to the same jumping
        /// state.
        /// </summary>
        public const int ErrCodeShipMoveCmdCheckErrorBlockCmdUntilJumpEnd = -715;

        public const int ErrCodeShipEnterStationGateErrorInPVP = -716;

        /// <summary>
        /// -717 to -719 are further move-command checks, for freeze state, for a scene that forbids
        /// jumps and for star-gate use level. Together with -710, -711 and -715 they make six
        /// MoveCmdCheck codes.
        /// </summary>
        public const int ErrCodeShipMoveCmdCheckInFreezeState = -717;

        public const int ErrCodeShipMoveCmdCheckSceneForbiddenJump = -718;

        public const int ErrCodeShipMoveCmdCheckStarGateUseLevelError = -719;

        /// <summary>
        ///     灭环：机动点火器 装备操作错误
        /// </summary>
        public const int ErrCodeWingShipEnableAlreadyEnableError = -720;

        /// <summary>
        /// Wing-ship codes run from -720, which carries the summary above, to -727. Enable and
        /// disable state take -720 to -722, OptInCDIng takes -723, and summoning takes -724 to
        /// -727.
        /// </summary>
        public const int ErrCodeWingShipEnableSceneSettingAlwaysDisable = -721;

        /// <summary>
        /// -720 and -722 are opposites, already enabled and already disabled. -721 is separate and
        /// comes from the scene setting, not from the wing ship's own state.
        /// </summary>
        public const int ErrCodeWingShipDisableAlreadyDisableError = -722;

        public const int ErrCodeWingShipOptInCDIng = -723;

        /// <summary>
        /// The four summon codes, -724 to -727, step through what a summon depends on in turn: the
        /// player being in space, having wing men, the captain, and the captain's ship type.
        /// </summary>
        public const int ErrCodeWingShipSummonPlayerNotInSpace = -724;
        public const int ErrCodeWingShipSummonHasNoWingMan = -725;
        public const int ErrCodeWingShipSummonCaptainError = -726;
        public const int ErrCodeWingShipSummonCaptainShipTypeError = -727;

        /// <summary>
        /// Invisibility has three codes, -728 to -730, for jumping, blinking and already being
        /// invisible. They sit after the wing-ship codes rather than beside the blink and jump
        /// codes at -710 to -714.
        /// </summary>
        public const int ErrCodeShipInvisibleEquipErrorInJumping = -728;

        public const int ErrCodeShipInvisibleEquipErrorInBlinking = -729;

        public const int ErrCodeShipInvisibleEquipErrorInvisible = -730;

        /// <summary>
        /// Freeze state has three separate codes in this class: -615 for a frozen target, -717 for
        /// a move command and -731 for a fight operation. The code returned therefore names what
        /// was attempted, not only that something is frozen.
        /// </summary>
        public const int ErrCodeShipFightOptCheckInFreezeState = -731;

        /// <summary>
        /// -732, for selling, and -733, for a ship with no super weapon, sit in the in-space region
        /// although their names match other areas. -733 is not part of the super-weapon region at
        /// -628 to -630.
        /// </summary>
        public const int ErrCodeSellObjReachesMaxValue = -732;

        public const int ErrCodeShipHasNoSuperWeapon = -733;

        /// <summary>
        /// -734 names a disturbed jump and -735 a move refused in hold-move state. Both are move
        /// failures outside the MoveCmdCheck and MoveError families above.
        /// </summary>
        public const int ErrCodeJumpingDisturbed = -734;
        public const int ErrCodeShipMoveErrorInHoldMoveState = -735;

        /// <summary>
        /// -736 and -737 are the disabled-move and disabled-jump pair. They are distinct from -718,
        /// which covers a scene that forbids jumping.
        /// </summary>
        public const int ErrCodeShipMoveDisabled = -736;

        public const int ErrCodeShipJumpDisabled = -737;

        /// <summary>
        /// -738 and -739 close the in-space band. Both refuse an action while a flag ship is being
        /// driven: -738 for entering a station and -739 for using a star gate.
        /// </summary>
        public const int ErrCodeShipMoveToEnterStationErrorDriveFlagShip = -738;
        public const int ErrCodeShipMoveToUseStarGateErrorDrivingFlagShip = -739;
        #endregion

        #region 星域服务器访问的错误码

        /// <summary>
        /// -800 is the only code in its region, and the signal codes begin at -801. A range test
        /// for signal failures that starts at -800 would therefore also take in this star-field
        /// server code.
        /// </summary>
        public const int ErrCodeStarFieldServerError = -800;

        #endregion

        #region 可探查的空间信号

        /// <summary>
        /// Signal codes span -801 to -847 with breaks: no constant here takes -808 to -812, -814,
        /// -820, -830 or -843. The region mixes scanning, departure for PVP signals, departure for
        /// invade rescue, and general space-signal codes.
        /// </summary>
        public const int ErrCodeSignalScanParamInValid = -801;

        /// <summary>
        /// The delegate-scan pair separates a probe failure, -802, from not being in the
        /// mother-ship station, -803. The manual scan has only the probe code, -804.
        /// </summary>
        public const int ErrCodeDelegateSignalScanProbeError = -802;
        public const int ErrCodeDelegateSignalScanNotInMotherShipStation = -803;

        public const int ErrCodeManualSignalScanProbeError = -804;

        public const int ErrCodeSignalScanNpcMonsterCollectionError = -805;

        public const int ErrCodeSignalScanMineralListError = -806;

        public const int ErrCodeSignalScanSignalDifficultMatchError = -807;

        /// <summary>
        /// The PVP scan codes -813, -815 and -816 name the probe, the map server and the star-field
        /// server in turn, so a caller can tell from the value which step failed.
        /// </summary>
        public const int ErrCodePVPSignalScanProbeError = -813;

        public const int ErrCodePVPSignalScanMapServerError = -815;

        public const int ErrCodePVPSignalScanStarFieldServerError = -816;

        /// <summary>
        /// 狩猎行动请求出发时，星域服务器实例链接失败
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForPVPSignalStarFieldServerError = -817;

        /// <summary>
        /// 狩猎行动请求出发时，对手关系不满足
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForPVPSignalRelationShipError = -818;

        /// <summary>
        /// -819 concerns a random quest instance id, yet it sits among the PVP-signal departure
        /// codes, between -818 and -821.
        /// </summary>
        public const int ErrCodeRandomQuestInstanceIdError = -819;

        /// <summary>
        /// Departure for a PVP signal uses -817 and -818 for the star-field server and the
        /// relationship, then -821 to -825 for ship instance id, ship state, signal state, ship
        /// type and map server.
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForPVPSignalShipInstanceIdError = -821;

        /// <summary>
        /// 狩猎行动请求出发时，对手数据状态不符合
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForPVPSignalShipStateError = -822;

        /// <summary>
        /// 狩猎行动请求出发时，信号数据状态不符合
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForPVPSignalSignalStateError = -823;

        /// <summary>
        /// -824 and -825, ship type and map server, close the PVP departure codes. The
        /// invade-rescue departure codes that follow have no map-server code.
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForPVPSignalShipTypeError = -824;

        public const int ErrCodeSpaceStationLeaveForPVPSignalMapServerError = -825;

        /// <summary>
        /// 狩猎行动请求出发时，玩家数据数据错误
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForInvadeRescueShipInstanceIdError = -826;
        /// <summary>
        /// 狩猎行动请求出发时，玩家数据状态不符合
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForInvadeRescueShipStateError = -827;
        /// <summary>
        /// 狩猎行动请求出发时，信号数据状态不符合
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForInvadeRescueSignalStateError = -828;
        /// <summary>
        /// Each invade-rescue departure code equals its PVP counterpart minus 5, following the same
        /// order. For example, ship state is -822 for PVP and -827 here, and ship type is -824 and
        /// -829. The space-signal departure codes at -839 to -842 do not follow that offset.
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForInvadeRescueShipTypeError = -829;
        /// <summary>
        /// 空间信号使用的装备异常
        /// </summary>
        public const int ErrCodeSpaceSignalEquipTypeNotValid = -831;
        /// <summary>
        /// 空间信号难度配置未找到
        /// </summary>
        public const int ErrCodeSpaceSignalDifficultyInfoConfNotFound = -832;
        /// <summary>
        /// 空间信息服务器内部未知错误
        /// </summary>
        public const int ErrCodeSpaceSignalInfoInternalUnknownError = -833;
        /// <summary>
        /// 空间信号 太阳系星址 配置冲缺失
        /// </summary>
        public const int ErrCodeSpaceSignalSolarSystemInfoNotFound = -834;
        /// <summary>
        /// 空间信号 信号池冲缺失
        /// </summary>
        public const int ErrCodeSpaceSignalPoolInfoNotFound = -835;
        /// <summary>
        /// 空间信号 信号配置缺失
        /// </summary>
        public const int ErrCodeSpaceSignalInfoConfNotFound = -836;
        /// <summary>
        /// 空间信号 信号已过期
        /// </summary>
        public const int ErrCodeSpaceSignalExpired = -837;
        /// <summary>
        /// 空间信号，信号探针数据不完整
        /// </summary>
        public const int ErrCodeSpaceSignalNotFound = -838;
        /// <summary>
        /// 空间探查，玩家数据数据错误
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForSpaceSignalShipInstanceIdError = -839;
        /// <summary>
        /// 空间探查， 玩家数据状态不符合
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForSpaceSignalShipStateError = -840;
        /// <summary>
        /// 空间探查， 玩家数据状态不符合
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForSpaceSignalShipTypeError = -841;
        /// <summary>
        /// 空间探查， 地图服务器错误！
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForSpaceSignalMapServerError = -842;
        /// <summary>
        /// 探测达到了次数上限
        /// </summary>
        public const int ErrCodeSpaceSignalCountLimitation = -844;
        /// <summary>
        /// 虫洞空间中不允许使用信号或者探索相关的道具
        /// </summary>
        public const int ErrCodeSpaceSignalEquipNotAllowedToUseInWhormhole = -845;
        /// <summary>
        /// 使用信号 影响探索的玩法 进入 失败
        ///  需要根据错误进行限制出现的界面
        /// </summary>
        public const int ErrCodeSpaceSignalEnterFailScene = -846;
        /// <summary>
        /// 使用信号 扫描结果为空且没有过期 直接返回信号, CanNotScan = 1 直接把信号当做未知信号
        /// </summary>
        public const int ErrCodeSpaceSignalScanResultIsEmptyAndNotExpired = -847;
        #endregion

        #region 委托采矿

        /// <summary>
        /// The delegate-mission band holds -900 to -911 and -913 to -915; no constant here takes
        /// -912. Starting, cancelling and balancing a mission each have their own codes within the
        /// band.
        /// </summary>
        public const int ErrCodeDelegateMissionCountLimitError = -900;

        public const int ErrCodeDelegateMissionParamInValid = -901;

        public const int ErrCodeDelegateMissionShipCountLimitError = -902;

        public const int ErrCodeDelegateMissionShipTypeLimitError = -903;

        public const int ErrCodeDelegateMissionStartSignalTypeError = -904;

        public const int ErrCodeDelegateMissionStarCaptainStateError = -905;

        public const int ErrCodeDelegateMissionStarCaptainShipError = -906;

        /// <summary>
        /// Cancelling by the player has three codes: -907 for mission state, -908 for the field
        /// server and -915 for an invading mission. The last is placed after the start and balance
        /// codes rather than beside the other two.
        /// </summary>
        public const int ErrCodeDelegateMissionCancelByPlayerMissionStateError = -907;

        public const int ErrCodeDelegateMissionCancelByPlayerFieldServerError = -908;

        /// <summary>
        /// Balancing has two codes, -909 for mission state and -910 for store space, so a caller
        /// can tell whether the mission itself or the destination store stopped it.
        /// </summary>
        public const int ErrCodeDelegateMissionBalanceMissionStateError = -909;

        public const int ErrCodeDelegateMissionBalanceStoreSpaceError = -910;

        public const int ErrCodeDelegateMissionStartSignalOutOfPeriod = -911;

        /// <summary>
        /// -913 and -914 continue the start codes after -911, skipping -912. A range test for start
        /// failures must therefore list -904 to -906, -911, -913 and -914.
        /// </summary>
        public const int ErrCodeDelegateMissionStarCompleteTimeError = -913;

        public const int ErrCodeDelegateMissionStarFieldServerError = -914;

        public const int ErrCodeDelegateMissionCancelByPlayerMissionInvadingError = -915;

        #endregion

        #region 任务接口的错误码

        /// <summary>
        /// Quest-interface codes fill -1001 to -1010 without gaps. All ten carry NpcTakler in their
        /// names, so a search must use that spelling as it stands.
        /// </summary>
        public const int ErrCodeNpcTaklerIdInValid = -1001;

        public const int ErrCodeNpcTaklerVisiableError = -1002;

        public const int ErrCodeNpcTaklerScriptTypeError = -1003;

        public const int ErrCodeNpcTaklerCurrentNpcTalkerError = -1004;

        public const int ErrCodeNpcTaklerChoiceIndexError = -1005;

        public const int ErrCodeNpcTaklerQuestCondDialogCheckError = -1006;

        public const int ErrCodeNpcTaklerQuestCommitItemCheckError = -1007;

        public const int ErrCodeNpcTaklerCurrentNPCDialogCheckError = -1008;

        public const int ErrCodeNpcTaklerCurrentNPCForQuestCompleteError = -1009;

        public const int ErrCodeNpcTaklerCurrentRoomHaveNoNpcError = -1010;

        #endregion

        #region NPC交互错误码

        /// <summary>
        /// ErrCodeNpcInteractionSuccessfulEnd is 0, the same value as ErrCodeOk and OK. A result
        /// equal to it cannot be told apart from general success by value. It is the only member of
        /// this region that is not a failure; the region's failure codes run from -1015 to -1029.
        /// </summary>
        public const int ErrCodeNpcInteractionSuccessfulEnd = 0;

        /// <summary>
        /// -1015 opens the interaction failures, and no constant here takes -1011 to -1014. The
        /// next interaction code, -1040, sits in a second region after the shop codes.
        /// </summary>
        public const int ErrCodeNpcInteractionCurrNpcLimit = -1015;

        public const int ErrCodeNpcInteractionNotInSpaceError = -1016;

        public const int ErrCodeNpcInteractionSceneStateError = -1017;

        public const int ErrCodeNpcInteractionCurrNpcScriptParamError = -1018;

        public const int ErrCodeNpcInteractionNpcObjIdInValid = -1019;

        public const int ErrCodeNpcInteractionTypeCheckError = -1020;

        /// <summary>
        /// Two flag-check codes, -1021 for being in a fight and -1029 for not owning the scene,
        /// share the FlagCheckError naming but sit eight values apart.
        /// </summary>
        public const int ErrCodeNpcInteractionFlagCheckErrorInFight = -1021;

        /// <summary>
        /// -1022 is the distance check for an interaction. The one made during a tick is -1040, in
        /// the second interaction region, so a caller can tell the two distance failures apart.
        /// </summary>
        public const int ErrCodeNpcInteractionDistanceCheckError = -1022;

        /// <summary>
        /// Energy, shield and armor shortages have one code each, -1023, -1024 and -1025, in that
        /// order.
        /// </summary>
        public const int ErrCodeNpcInteractionNotEnoughEnergy = -1023;

        public const int ErrCodeNpcInteractionNotEnoughShield = -1024;

        public const int ErrCodeNpcInteractionNotEnoughArmor = -1025;

        /// <summary>
        /// -1026 names several NPC targets and -1028 the same NPC target. -1027, between them, is a
        /// per-player interaction count.
        /// </summary>
        public const int ErrCodeNpcInteractionMultiNpcTarget = -1026;

        public const int ErrCodeNpcInteractionSinglePlayerInteractionCountNotEnough = -1027;

        public const int ErrCodeNpcInteractionSameNpcTarget = -1028;

        public const int ErrCodeNpcInteractionFlagCheckErrorNotSceneOwner = -1029;

        #endregion

        #region 商店交易错误码

        /// <summary>
        /// Shop codes fill -1030 to -1039 without gaps, ten in all. All but the last begin with
        /// NpcShopByItem; -1039 uses NpcShopBy.
        /// </summary>
        public const int ErrCodeNpcShopByItemCurrenNpcCheckError = -1030;

        public const int ErrCodeNpcShopByItemInputParamError = -1031;

        public const int ErrCodeNpcShopByItemDependFactionIdError = -1032;

        public const int ErrCodeNpcShopByItemDependFactionCreditError = -1033;

        public const int ErrCodeNpcShopByItemSellCountLimitError = -1034;

        /// <summary>
        /// Currency failures are split three ways: -1035 for the currency type, -1037 for bind
        /// money and -1038 for other currencies. Bind money also has the shared code
        /// ErrCodeUseBindMoneyNotEnoughError at -1290.
        /// </summary>
        public const int ErrCodeNpcShopByItemCurrencyTypeError = -1035;

        public const int ErrCodeNpcShopByItemStoreSpaceLimitError = -1036;

        public const int ErrCodeNpcShopByItemBindMoneyNotEnoughError = -1037;

        public const int ErrCodeNpcShopByItemCurrencyNotEnoughError = -1038;

        public const int ErrCodeNpcShopBySellCountNotEnough = -1039;

        #endregion

        #region NPC交互错误码(2)

        /// <summary>
        /// -1040 is the only member of its region and continues the interaction codes after the
        /// shop band. A test for interaction failures must add it to the -1015 to -1029 range.
        /// </summary>
        public const int ErrCodeNpcInteractionDistanceCheckInTickError = -1040;

        #endregion

        #region 黑市交易错误码

        /// <summary>
        /// Black-market codes run from -1041 to -1054 without gaps, fourteen in all. The two
        /// overflow codes, -1049 for count and -1051 for currency, are separate from the not-enough
        /// code -1048.
        /// </summary>
        public const int ErrCodeBlackMarketBuyItemInputParamError = -1041;
        public const int ErrCodeBlackMarketInteractionOutOfStationError = -1042;
        public const int ErrCodeBlackMarketNpcIDInvalid = -1043;
        public const int ErrCodeBlackMarketItemsConfigInvalid = -1044;
        public const int ErrCodeBlackMarketBuyItemCurrenNpcCheckError = -1045;
        public const int ErrCodeBlackMarketItemConfigNotFound = -1046;
        public const int ErrCodeBlackMarketBuyItemStoreSpaceLimitError = -1047;
        public const int ErrCodeBlackMarketBuyItemCurrencyNotEnoughError = -1048;
        public const int ErrCodeBlackMarketBuyItemCountOverflow = -1049;
        public const int ErrCodeBlackMarketBuyItemMineralConfigNotFound = -1050;
        public const int ErrCodeBlackMarketBuyItemCurrencyOverflow = -1051;
        public const int ErrCodeBlackMarketBuyItemCurrencyTypeInvalid = -1052;
        /// <summary>
        /// -1053, FeatureNotImp, and -1054, UnexpectedError, close the band. Unlike -1041 to -1052,
        /// they name no single field or item.
        /// </summary>
        public const int ErrCodeBlackMarketBuyItemFeatureNotImp = -1053;
        public const int ErrCodeBlackMarketBuyItemUnexpectedError = -1054;

        #endregion

        #region 贸易中心交易错误码

        /// <summary>
        /// Trade-centre codes here take -1055 to -1057. The later trade-system codes sit at -1770
        /// to -1774, and both -1057 and -1774 concern a shop's sale items, so codes about the same
        /// shop lie in both places.
        /// </summary>
        public const int ErrCodeTradeNpcIdInvalid = -1055;
        
        public const int ErrCodeTradeNpcCanNotFoundError = -1056;

        public const int ErrCodeTradeNpcShopSaleItemCountNotEnough = -1057;

        #endregion

        #region 任务流程相关的错误码

        /// <summary>
        ///     任务已经在进行中
        /// </summary>
        public const int ErrCodeQuestProcessingCheckError = -1101;

        /// <summary>
        /// 错误的任务交付条件索引
        /// </summary>
        public const int ErrCodeQuestCompleteCondIndexCheckError = -1102;

        /// <summary>
        /// Quest-flow codes start at -1101 and run without gaps to -1120, then take the three
        /// values -1130, -1140 and -1141.
        /// </summary>
        public const int ErrCodeQuestCompleteCondTypeCheckError = -1103;

        /// <summary>
        /// 任务交付的物品不足
        /// </summary>
        public const int ErrCodeQuestCommitItemError = -1104;
        /// <summary>
        /// 添加待接受的任务的时候发现任务已经完成了
        /// </summary>
        public const int ErrCodeQuestWaitForAcceptAddCompleteIdError = -1105;
        /// <summary>
        /// 添加待接受的任务的时候发现任务已经完成了
        /// </summary>
        public const int ErrCodeQuestWaitForAcceptAddRepeatingIdError = -1106;
        /// <summary>
        /// 开启任务的时候，条件不满足
        /// </summary>
        public const int ErrCodeQuestOpenEnvError = -1107;
        /// <summary>
        /// 开启任务名称不满足重复条件
        /// </summary>
        public const int ErrCodeQuestOpenEnvRepeatingError = -1108;
        /// <summary>
        /// 开启任务时没有发现任务的配置数据
        /// </summary>
        public const int ErrCodeQuestOpenEnvFindConfigDataError = -1109;
        /// <summary>
        /// 当前任务不能出发
        /// </summary>
        public const int ErrCodeQuestUnAcceptAbleError = -1110;
        /// <summary>
        /// 当前任务取消条件错误
        /// </summary>
        public const int ErrCodeQuestCancelAbleCheckError = -1111;
        /// <summary>
        /// -1112, ErrCodeQuestNotWaitForComfireCheckError, has no summary and follows the cancel
        /// check at -1111.
        /// </summary>
        public const int ErrCodeQuestNotWaitForComfireCheckError = -1112;

        /// <summary>
        /// 菲亚特的任务请求起飞时，玩家信息错误
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForQuestShipInstanceIdError = -1113;

        /// <summary>
        /// 菲亚特的任务请求起飞时，玩家状态错误
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForQuestShipStateError = -1114;
        /// <summary>
        /// The quest departure codes are -1113 to -1116 and -1120, checking ship instance id, ship
        /// state, quest id, ship type and grand faction. -1117 to -1119, between them, are
        /// acceptance checks, so the departure set is not contiguous.
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForQuestQuestIdError = -1115;

        /// <summary>
        /// 菲亚特的任务请求起飞时，玩家状态错误 - 舰船类型错误
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForQuestShipTypeLimitError = -1116;
        /// <summary>
        /// 菲亚特的任务请求起飞时，任务已经完成，不满足可接受条件
        /// </summary>
        public const int ErrCodeQuestAcceptAlreadyCompleteError = -1117;

        /// <summary>
        /// 菲亚特的任务请求起飞时，已经拥有相同id的 进行中的任务
        /// </summary>
        public const int ErrCodeQuestAcceptSameIdInProcessError = -1118;
        /// <summary>
        /// 菲亚特的任务请求起飞时，检查配置表中的 任务流程错误
        /// </summary>
        public const int ErrCodeQuestAcceptCheckSrcError = -1119;

        /// <summary>
        /// -1120 ends the contiguous run. No constant here takes -1121 to -1129 or -1131 to -1139.
        /// </summary>
        public const int ErrCodeSpaceStationLeaveForQuestShipGrandFactionLimitError = -1120;

        /// <summary>
        /// 任务配置为-请求重试时，任务并未处于失败状态
        /// </summary>
        public const int ErrCodeQuestRetryNotFail = -1130;

        /// <summary>
        /// 任务配置不可在失败时重试（在进入场景时生效）
        /// </summary>
        public const int ErrCodeQuestNotRetryableOnFail = -1140;

        /// <summary>
        /// -1141 ends the quest band and is the only currency code in it.
        /// </summary>
        public const int ErrCodeQuestPuzzleCurrencyNotEnough = -1141;

        #endregion

        #region 邮件相关的错误码

        /// <summary>
        /// Mail codes fill -1201 to -1214 without gaps, fourteen in all. They run from stored index
        /// and removal, at -1201 to -1204, through attachments to sending.
        /// </summary>
        public const int ErrCodeMailStoredIndexError = -1201;

        public const int ErrCodeMailRemoveAlreadyRemovedError = -1202;

        public const int ErrCodeMailRemoveStillHasAttachmentError = -1203;

        public const int ErrCodeMailRemoveAutoRemoveTimeError = -1204;

        /// <summary>
        /// 提取邮件时没有玩家不在空间站
        /// </summary>
        public const int ErrCodeMailGetAttachmentNotInMotherShipError = -1205;
        /// <summary>
        /// 提取邮件时没有附件
        /// </summary>
        public const int ErrCodeMailGetAttachmentHasNoAttachmentError = -1206;

        /// <summary>
        /// 发送邮件时写入数据库失败
        /// </summary>
        public const int ErrCodeMailSendDBInsertNewMailError = -1207;
        /// <summary>
        /// 发送邮件时 中心服务器请求调用失败
        /// </summary>
        public const int ErrCodeMailSendCenterServerRpcSendError = -1208;
        /// <summary>
        /// 发送邮件时 自己给自己发送邮件
        /// </summary>
        public const int ErrCodeMailWriteMailSendToSelfError = -1209;

        /// <summary>
        /// -1210 is an attachment code placed between the send codes -1209 and -1211, so the send
        /// checks do not form one contiguous range.
        /// </summary>
        public const int ErrCodeMailGetAttachmentDisplayTimeError = -1210;
        /// <summary>
        /// 邮件标题错误
        /// </summary>
        public const int ErrCodeMailSendTitleError = -1211;
        /// <summary>
        /// 邮件内容错误
        /// </summary>
        public const int ErrCodeMailSendContentError = -1212;

        /// <summary>
        /// Title and content each have two send codes: -1211 and -1212 for invalid text, -1213 and
        /// -1214 for length. A caller can therefore show which field failed and why.
        /// </summary>
        public const int ErrCodeMailSendTitleToLong = -1213;

        public const int ErrCodeMailSendContentToLong = -1214;
        #endregion

        #region Team组队相关的错误码

        /// <summary>
        /// Team codes fill -1250 to -1263 without gaps, fourteen in all. -1250 and -1255 apply the
        /// same rule to two people: the creator already has a team, or the added player already has
        /// one.
        /// </summary>
        public const int ErrCodeTeamCreateTeamAlreadyHasTeamError = -1250;

        public const int ErrCodeTeamCreateTeamInstanceIdError = -1251;

        public const int ErrCodeTeamAddMemberTeamInstanceIdError = -1252;

        public const int ErrCodeTeamAddMemberCountMaxError = -1253;

        public const int ErrCodeTeamAddMemberDestGameUserIdError = -1254;

        public const int ErrCodeTeamAddMemberDestGameUserHasTeamError = -1255;

        /// <summary>
        /// -1256 and -1258 both concern leaving a team: -1256 names no reason, while -1258 names a
        /// player who has already left.
        /// </summary>
        public const int ErrCodeTeamLeaveError = -1256;

        public const int ErrCodeTeamInviteSendCDError = -1257;

        public const int ErrCodePlayerAlreadyLeaveTeam = -1258;

        /// <summary>
        /// -1259 and -1260 split the same check by whose ship is not being driven, the player's own
        /// or the other member's.
        /// </summary>
        public const int ErrCodeTeamMemberSelfIsNotDrivingAShip = -1259;

        public const int ErrCodeTeamMemberAnotherIsNotDrivingAShip = -1260;

        public const int ErrCodeTeamAddMemberDestGameUserHasInYourTeam = -1261;

        /// <summary>
        /// Targeting oneself has its own code here, -1262, as it does for mail at -1209 and for
        /// whispers at -1405.
        /// </summary>
        public const int ErrCodeTeamSendTeamInviteToSelfError = -1262;

        public const int ErrCodeTeamAddMemberDestPlayerTeamFunctionNotOpenError = -1263;

        #endregion

        #region 观察者模式的错误码

        /// <summary>
        /// Observer codes take -1270 to -1272, and each names something about the target player:
        /// online state, game server and user id.
        /// </summary>
        public const int ErrCodeCharacterObserverDestPlayerNotOnlineError = -1270;

        public const int ErrCodeCharacterObserverDestGameServerError = -1271;

        public const int ErrCodeCharacterObserverDestGameUserIdError = -1272;

        #endregion

        #region 需要绑定金钱 才能执行的操作 统一操作

        /// <summary>
        /// -1290 is the shared code for a bind-money shortage. Several features also keep their own
        /// bind-money codes, such as -181, -194, -1037, -1514 and -1757, so handling this failure
        /// everywhere means testing more than this one value.
        /// </summary>
        public const int ErrCodeUseBindMoneyNotEnoughError = -1290;

        #endregion

        #region 船长相关的错误码

        /// <summary>
        /// Captain codes run from -1300 to -1315 and from -1320 to -1334; no constant here takes
        /// -1316 to -1319. Setting the current ship, unlocking a ship and repairing a ship each
        /// have a block named after that action.
        /// </summary>
        public const int ErrCodeNpcCaptainSetCurrShipInputError = -1300;
        public const int ErrCodeNpcCaptainSetCurrShipCaptainStateError = -1301;
        public const int ErrCodeNpcCaptainSetCurrShipAlreadyInShipError = -1302;
        public const int ErrCodeNpcCaptainSetCurrShipShipAvaiableError = -1303;
        public const int ErrCodeNpcCaptainSetCurrShipShipNeedRepairError = -1304;
        /// <summary>
        /// Unlock and repair share a shape: each starts with a not-with-mother-ship code, -1305 and
        /// -1311, and each ends with an item code, -1310 and -1315.
        /// </summary>
        public const int ErrCodeNpcCaptainUnlockShipNotWithMotherShipError = -1305;
        public const int ErrCodeNpcCaptainUnlockShipInputError = -1306;
        public const int ErrCodeNpcCaptainUnlockShipCaptainLevelError = -1307;
        public const int ErrCodeNpcCaptainUnlockShipAlreadyAviableError = -1308;
        public const int ErrCodeNpcCaptainUnlockShipDependShipError = -1309;
        public const int ErrCodeNpcCaptainUnlockShipNeedItemError = -1310;
        public const int ErrCodeNpcCaptainRepairShipNotWithMotherShipError = -1311;
        public const int ErrCodeNpcCaptainRepairShipInputError = -1312;
        public const int ErrCodeNpcCaptainRepairShipNotAviableError = -1313;
        public const int ErrCodeNpcCaptainRepairShipNotRepaieStateError = -1314;
        public const int ErrCodeNpcCaptainRepairShipNeedItemError = -1315;
        /// <summary>
        /// -1320 begins the second captain block, which covers adding captains, experience from
        /// items, skills, retirement and wing men.
        /// </summary>
        public const int ErrCodeNpcCaptainAddCountMaxError = -1320;
        public const int ErrCodeNpcCaptainAddCannotGetCaptainError = -1321;
        public const int ErrCodeNpcCaptainAddExpByItemItemError = -1322;
        public const int ErrCodeNpcCaptainAddExpByItemItemNotEnough = -1323;
        public const int ErrCodeNpcCaptainLearnSkillItemError = -1324;
        public const int ErrCodeNpcCaptainLearnSkillHasHigherLevel = -1325;
        public const int ErrCodeNpcCaptainLearnSkillBookConfigError = -1326;
        /// <summary>
        /// -1327 is a general captain-state code. It is separate from the state codes tied to a
        /// single action: -1301 for setting the ship and -1333 for setting a wing man.
        /// </summary>
        public const int ErrCodeNpcCaptainStateError = -1327;
        public const int ErrCodeNpcCaptainRetireItemNotEnough = -1328;
        public const int ErrCodeNpcCaptainRetireReserveFeatsIdError = -1329;
        public const int ErrCodeNpcCaptainRetireReserveFeatsStaticError = -1330;
        /// <summary>
        /// The wing-man set codes, -1331 to -1334, close the captain band. The wing-ship codes with
        /// similar names are far away, at -720 to -727.
        /// </summary>
        public const int ErrCodeNpcCaptainWingManSetIndexError = -1331;
        public const int ErrCodeNpcCaptainWingManSetCaptainInstanceIdError = -1332;
        public const int ErrCodeNpcCaptainWingManSetCaptainStateError = -1333;
        public const int ErrCodeNpcCaptainWingManSetCaptainCurrShipError = -1334;

        #endregion

        #region 传送错误码

        /// <summary>
        /// Navigation codes fill -1340 to -1367 without gaps, twenty-eight in all. They mix checks
        /// on the player, the scene, the destination and server state.
        /// </summary>
        public const int ErrCodeNavigation2PlayerNotInCurrSolarSystem = -1340;

        public const int ErrCodeNavigation2PlayerNotInSameTeam = -1341;

        public const int ErrCodeNavigationSceneShipTypeLimitError = -1342;

        public const int ErrCodeNavigationScenePlayerEnterMaxError = -1343;

        public const int ErrCodeNavigationSceneDrivingLicenseQuestError = -1344;

        public const int ErrCodeNavigation2StationPlayerAlreadyInTargetStation = -1345;

        /// <summary>
        /// -1346 carries a PVP-signal name but sits in navigation. The other PVP-related navigation
        /// codes are -1349, -1350 and -1353.
        /// </summary>
        public const int ErrCodePVPSignalInvadeManualQuestSceneNotExsit = -1346;
        /// <summary>
        /// 创建场景的请求被拒绝 - 服务器错误
        /// </summary>
        public const int ErrCodeNavigate2SceneCreateSceneError = -1347;

        /// <summary>
        /// Scene creation, the global scene and the PVP invade scene each have a Navigate2 code,
        /// -1347 to -1349, while most of the codes around them use Navigation.
        /// </summary>
        public const int ErrCodeNavigate2GlobalSceneError = -1348;

        public const int ErrCodeNavigate2PVPInvadeSceneError = -1349;

        /// <summary>
        /// -1350 to -1353 use the ShipNavigationCheck prefix, and -1367 shares it further down, so
        /// that family is not contiguous.
        /// </summary>
        public const int ErrCodeShipNavigationCheckPVPSignalError = -1350;
        public const int ErrCodeShipNavigationCheckQuestError = -1351;
        public const int ErrCodeShipNavigationCheckQuestSceneError = -1352;
        public const int ErrCodeShipNavigationCheckPVPInvadeRescuerror = -1353;
        public const int ErrCodeShipNavigationToWormholeBackPoint = -1354;
        /// <summary>
        /// -1355 and -1356 are scene-access limits, owner only and grand faction. They join -1342
        /// for ship type, -1343 for player count and -1361 for minimum level.
        /// </summary>
        public const int ErrCodeNavigationSceneOnlyOwnerEnterError = -1355;
        public const int ErrCodeNavigationSceneShipGrandFactionLimitError = -1356;
        public const int ErrCodeNavigateGuildActionSceneError = -1357;
        public const int ErrCodeNavigateStationInaccessible = -1358;

        /// <summary>
        /// 传送时目标不在一个公会中
        /// </summary>
        public const int ErrCodeNavigation2PlayerNotInSameGuild = -1359;

        /// <summary>
        /// 传送时目标不在线
        /// </summary>
        public const int ErrCodeNavigation2PlayerNotOnLine = -1360;

        public const int ErrCodeNavigationScenePlayerLevelMinError = -1361;
        /// <summary>
        /// -1362 is navigation's own jumping code, separate from -711 and -714 for ship moves. A
        /// jump in progress can surface as any of these, depending on the request.
        /// </summary>
        public const int ErrCodeNavigationInJumping = -1362;

        /// <summary>
        /// DS信息未同步完成，无法传送
        /// </summary>
        public const int ErrCodeNavigationDsUnSync = -1363;

        /// <summary>
        /// 保贼不能离开空间站，你当前的 CPU余量小于负数
        /// </summary>
        public const int ErrCodeNavigationLeaveStationCpuOverload = -1364;

        /// <summary>
        /// 保贼不能离开空间站，你当前的 动力余量小于负数
        /// </summary>
        public const int ErrCodeNavigationLeaveStationPowerOverload = -1365;
        
        /// <summary>
        /// 玩家等级未达到目的太阳系的等级限制
        /// </summary>
        public const int ErrCodeNavigationDestSolarSystemPlayerLevelLimitError = -1366;
        
        /// <summary>
        /// 由于起终点可能缺少起终点跳跃门，因此无法达成
        /// </summary>
        public const int ErrCodeShipNavigationCheckDestSolarSystemCannotAchive = -1367;

        #endregion

        #region GM相关错误码

        /// <summary>
        /// GM codes take -1380, -1381 and -1385; no constant here takes -1382 to -1384.
        /// </summary>
        public const int ErrCodeGMProtocolParameterError = -1380;
        public const int ErrCodeGMProtocolParameterExceptionError = -1381;
        public const int ErrCodeGMFunctionSetStatusLocked = -1385;

        #endregion

        #region 聊天

        /// <summary>
        /// Chat codes run from -1400 to -1407, then -1410 for a banned player; -1408 and -1409
        /// carry no constant here. Having no team is -1402 and having no guild is -1407, while the
        /// alliance case sits far off at -2622.
        /// </summary>
        public const int ErrCodeChatInStarFieldLevelNotEnoughError = -1400;

        public const int ErrCodeChatCDIsNotReadyError = -1401;

        public const int ErrCodeChatInTeamChannalHasNoTeamError = -1402;

        /// <summary>
        /// Star-field chat has three separate gates: level at -1400, holding the prop at -1403, and
        /// having enough of it at -1404.
        /// </summary>
        public const int ErrCodeChatInStarFieldHasNoPropError = -1403;

        public const int ErrCodeChatInStarFieldPropsNotEnoughError = -1404;

        public const int ErrCodeChatInWisperCantSentToSelfError = -1405;

        public const int ErrCodeChatNotWisperPlayerError = -1406;

        public const int ErrCodeChatInGuildChannalHasNoGuildError = -1407;

        /// <summary>
        /// 玩家已经被禁止聊天了
        /// </summary>
        public const int ErrCodeChatBanned = -1410;
        #endregion

        #region 科技研究

        /// <summary>
        /// Tech-research codes fill -1420 to -1432 without gaps. -1425 and -1426, for cost item and
        /// cost currency, have names without the Tech prefix.
        /// </summary>
        public const int ErrCodeTechUpgradeQueueSizeMaxError = -1420;

        public const int ErrCodeTechUpgradeUsingCaptainInstanceIdError = -1421;

        public const int ErrCodeTechUpgradeTechLevelError = -1422;

        public const int ErrCodeTechUpgradePlayerLevelError = -1423;

        public const int ErrCodeTechUpgradeDependTechListError = -1424;

        public const int ErrCodeCostItemError = -1425;

        public const int ErrCodeCostCurrencyError = -1426;

        /// <summary>
        /// Real money has two shortage codes here, -1427 for upgrading and -1430 for speeding up.
        /// The driving-licence pair follows the same split at -182 and -185.
        /// </summary>
        public const int ErrCodeTechUpgradeRealMoneyNotEnough = -1427;

        public const int ErrCodeTechUpgradeSpeedUpTechIdError = -1428;

        public const int ErrCodeTechUpgradeSpeedUpItemError = -1429;

        public const int ErrCodeTechUpgradeSpeedRealMoneyNotEnough = -1430;

        /// <summary>
        /// Cancelling has two codes, -1431 for the tech id and -1432 for a full store. Production
        /// has a matching full-store code on cancel at -1486.
        /// </summary>
        public const int ErrCodeTechUpgradeCancelTechIdError = -1431;

        public const int ErrCodeTechUpgradeCancelStoreFullError = -1432;
        #endregion

        #region 母舰

        /// <summary>
        /// Mother-ship codes fill -1450 to -1464 without gaps. -1450, -1454 and -1456 form the
        /// redeploy state set, being redeployed, already redeployed and not redeploying, so each
        /// redeploy step can report which state it met.
        /// </summary>
        public const int ErrCodeMotherShipIsRedeploying = -1450;

        public const int ErrCodeMotherShipDestSolarSystemIdError = -1451;

        public const int ErrCodeMotherShipDestStationIdError = -1452;

        public const int ErrCodeMotherShipStationOpPermissionError = -1453;

        public const int ErrCodeMotherShipIsRedeployed = -1454;

        public const int ErrCodeMotherShipHasUnreturnMission = -1455;

        public const int ErrCodeMotherShipIsNotRedeploying = -1456;

        public const int ErrCodeMotherShipItemCountNotEnough = -1457;

        public const int ErrCodeMotherShipItemConfIdError = -1458;

        public const int ErrCodeMotherShipIsIntheSameStation = -1459;

        /// <summary>
        /// -1460 to -1463 cover payment, charging time, the player's location and speed-up items.
        /// -1464 then handles deploy permission, just as -1453 handles station permission.
        /// </summary>
        public const int ErrCodeMotherShipRrealMoneyNotEnough = -1460;

        public const int ErrCodeMotherShipNotReachChargingEndTime = -1461;

        public const int ErrCodeMotherShipPlayerIsNotIntheMSstation = -1462;

        public const int ErrCodeMotherShipPlayerSpeedUpItemCountError = -1463;

        public const int ErrCodeMotherShipPlayerDeployPermissionError = -1464;
        #endregion

        #region 生产线

        /// <summary>
        /// 设置生产线时，生产线的索引或者生产线的状态错误
        /// </summary>
        public const int ErrCodeProductionLineIndexStateError = -1480;

        /// <summary>
        /// 设置生产线时，配置Id错误
        /// </summary>
        public const int ErrCodeProductionLineStartBlueprintIdError = -1481;

        /// <summary>
        /// 设置生产线时，配置数量错误
        /// </summary>
        public const int ErrCodeProductionLineStartBlueprintCountError = -1482;

        /// <summary>
        /// 设置生产线时，船长实例ID错误
        /// </summary>
        public const int ErrCodeProductionLineStartCaptainInstanceIdError = -1483;

        /// <summary>
        /// 设置生产线时，科技依赖错误
        /// </summary>
        public const int ErrCodeProductionLineStartDependTechListError = -1484;

        /// <summary>
        /// 稍后再来，生产时间超过40分钟不允许生成
        /// </summary>
        public const int ErrCodeProductionLineStartProduceTimeMaxError = -1485;

        /// <summary>
        /// Production codes fill -1480 to -1489. -1486 and -1489 both concern store space, one on
        /// cancel and one on completion, and -1487 and -1488 are the speed-up pair for items and
        /// real money.
        /// </summary>
        public const int ErrCodeProductionLineCancelStoreFullError = -1486;

        public const int ErrCodeProductionLineSpeedUpItemError = -1487;

        public const int ErrCodeProductionLineSpeedUpRealMoneyNotEnough = -1488;

        public const int ErrCodeProductionLineCompelteStoreSpaceError = -1489;
        #endregion

        #region 烤船

        /// <summary>
        /// Ship-template codes take -1500 to -1509 and -1511 to -1515; no constant here takes
        /// -1510. Predefined templates have their own refusals for add, remove and update, at
        /// -1504, -1509 and -1511.
        /// </summary>
        public const int ErrCodeShipCustomTemplateShipConfigIdError = -1500;

        public const int ErrCodeShipCustomTemplateShipWeaponSlotError = -1501;

        public const int ErrCodeShipCustomTemplateNameLenError = -1502;

        public const int ErrCodeShipCustomTemplateNameInValid = -1503;

        public const int ErrCodeShipCustomTemplateAddPreDefineTemplateError = -1504;

        public const int ErrCodeShipCustomTemplateAddMaxCountError = -1505;

        public const int ErrCodeShipCustomTemplateWeaponEquipIdError = -1506;

        public const int ErrCodeShipCustomTemplateAmmoIdError = -1507;

        public const int ErrCodeShipCustomTemplateIndexError = -1508;

        public const int ErrCodeShipCustomTemplateRemovePreDeefineTemplateError = -1509;

        public const int ErrCodeShipCustomTemplateUpdatePreDeefineTemplateError = -1511;

        /// <summary>
        /// Applying a template has four codes, -1512 to -1515, for the ship instance, sameness with
        /// the template, bind money, and items that need auction.
        /// </summary>
        public const int ErrCodeShipCustomTemplateApplyShipInstanceIdError = -1512;

        public const int ErrCodeShipCustomTemplateApplySameWithTemplateError = -1513;

        public const int ErrCodeShipCustomTemplateApplyBindMoneyError = -1514;

        public const int ErrCodeShipCustomTemplateApplyAllItemNeedAuction = -1515;
        #endregion

        #region 破译仪

        /// <summary>
        /// Crack codes fill -1530 to -1540: slot extension at -1530 to -1532, queue handling at
        /// -1533 to -1538, and reward collection at -1539 and -1540.
        /// </summary>
        public const int ErrCodeCrackSlotExtendIndexError = -1530;

        public const int ErrCodeCrackSlotExtendCurrentIndexError = -1531;

        public const int ErrCodeCrackSlotExtendRealMoneyNotEnough = -1532;

        public const int ErrCodeCrackQueueAddItemIndexError = -1533;

        public const int ErrCodeCrackQueueAddQueueFullError = -1534;

        public const int ErrCodeCrackQueueRemoveIndexError = -1535;

        public const int ErrCodeCrackQueueRemoveCrackingBoxError = -1536;

        public const int ErrCodeCrackQueueSpeedUpItemIndexError = -1537;

        public const int ErrCodeCrackQueueSpeedUpRealMoneyNotEnough = -1538;

        public const int ErrCodeCrackedBoxGetRewardHasNoCrackedBox = -1539;

        public const int ErrCodeCrackedBoxGetRewardHasNoStoreSpace = -1540;
        #endregion

        #region 日常活跃度

        /// <summary>
        /// Vitality codes take -1550 to -1554. -1553 is one of several reward store-space codes in
        /// this class, along with -189 and -1540.
        /// </summary>
        public const int ErrCodeVitalityGetRewardIndexError = -1550;

        public const int ErrCodeVitalityGetRewardIsEmpty = -1551;

        public const int ErrCodeVitalityGetRewardConfigError = -1552;

        public const int ErrCodeVitalityGetRewardHasNoStoreSpace = -1553;
        public const int ErrCodeActivityPointNotEnough = -1554;

        #endregion

        #region 活动中心
        /// <summary>
        /// Activity-centre codes follow straight on at -1555 to -1558, so the vitality and activity
        /// regions together form -1550 to -1558 without gaps.
        /// </summary>
        public const int ErrCodeActivityCompletedCountError = -1555;
        public const int ErrCodeActivityWormholeShipTypeLimitError = -1556;
        public const int ErrCodeActivityWormholeTunnelEnterErrorHasEnemy = -1557;
        public const int ErrCodeActivityWormholePlayerLevelLimitError = -1558;
        #endregion

        #region 功能入口错误码

        /// <summary>
        /// Function-entry codes switch to the ErrorCode prefix and run from -1601 to -1636 without
        /// gaps, thirty-six codes. The ErrorCode run then continues through user guide, probe,
        /// redeploy, billboard and the four codes at -1642 to -1645. A range test from -1601 to
        /// -1645 therefore also admits the two user-guide codes.
        /// </summary>
        public const int ErrorCodeTechCannotOpen = -1601;

        public const int ErrorCodeCrewManagerCannotOpen = -1602;

        public const int ErrorCodeWingShipCannotOpen = -1603;

        public const int ErrorCodeItemStoreCannotOpen = -1604;

        public const int ErrorCodeCrackCannotOpen = -1605;

        public const int ErrorCodeProduceCannotOpen = -1606;

        public const int ErrorCodeDelegateMissonCannotOpen = -1607;

        public const int ErrorCodeDelegateFightCannotOpen = -1608;

        public const int ErrorCodeQuestSignalCannotOpen = -1609;

        public const int ErrorCodeDelegateMineralCannotOpen = -1610;

        public const int ErrorCodePVESignalCannotOpen = -1611;

        public const int ErrorCodePVPSignalCannotOpen = -1612;

        public const int ErrorCodeWormHoleCannotOpen = -1613;

        public const int ErrorCodeStarMapCannotOpen = -1614;

        public const int ErrorCodeMissileCannotOpen = -1615;

        public const int ErrorCodeDriveLicenseCannotOpen = -1616;

        public const int ErrorCodeCharacterSkillCannotOpen = -1617;

        public const int ErrorCodeCharacterAddPropertyCannotOpen = -1618;

        public const int ErrorCodeTeamCannotOpen = -1619;

        public const int ErrorCodeFriendCannotOpen = -1620;

        public const int ErrorCodeChatCannotOpen = -1621;

        public const int ErrorCodeMailCannotOpen = -1622;

        public const int ErrorCodeNpcShopCannotOpen = -1623;

        /// <summary>
        /// 打开交易中心功能时 检查不满足交易的功能
        /// </summary>
        public const int ErrorCodeTradeCenterCannotOpen = -1624;

        /// <summary>
        /// 打开黑市功能时 检查不满足交易的功能
        /// </summary>
        public const int ErrorCodeBlackMarketCannotOpen = -1625;

        /// <summary>
        /// -1626, for the rank entry, is separate from -1641 for the billboard entry and from the
        /// ranking-list query codes at -1721 to -1723.
        /// </summary>
        public const int ErrorCodeRankCannotOpen = -1626;

        public const int ErrorCodeCaptainTrainCannotOpen = -1627;

        public const int ErrorCodeCaptainRetireCannotOpen = -1628;

        public const int ErrorCodeCaptainFeatsLearnCannotOpen = -1629;

        /// <summary>
        /// Ship-hangar entries have five codes, -1630 to -1633 and -1635, with -1634, the in-space
        /// equip slot entry, sitting between them.
        /// </summary>
        public const int ErrorCodeShipHangarAmmoReloadCannotOpen = -1630;

        public const int ErrorCodeShipHangarShipConfigCannotOpen = -1631;

        public const int ErrorCodeShipHangarEquipSlotCannotOpen = -1632;

        public const int ErrorCodeShipHangarPackCannotOpen = -1633;

        public const int ErrorCodeInSpaceEquipSlotCannotOpen = -1634;

        public const int ErrorCodeShipHangarCannotOpen = -1635;

        public const int ErrorCodeCaptainSetWingManCannotOpen = -1636;

        #endregion

        #region 用户引导

        /// <summary>
        /// The user-guide codes, -1637 and -1638, sit inside the ErrorCode run but check step and
        /// group ids, not whether an entry may open.
        /// </summary>
        public const int ErrorCodeUserGuideStepIdError = -1637;

        public const int ErrorCodeUserGuideGroupIdError = -1638;
        #endregion

        #region 探针部署
        /// <summary>
        /// Each of these three one-code regions holds a single entry code, -1639, -1640 and -1641,
        /// each one value below the last.
        /// </summary>
        public const int ErrorCodeStarMapQuestProbeCannotOpen = -1639;
        #endregion

        #region 母舰重部署
        public const int ErrorCodeBaseRedeployCannotOpen = -1640;
        #endregion

        #region 排行榜
        public const int ErrorCodeBillboardCannotOpen = -1641;
        #endregion

        /// <summary>
        /// 联盟总部
        /// </summary>
        public const int ErrorCodeHeadQuarterCannotOpen = -1642;

        /// <summary>
        /// 跳跃模块不能打开
        /// </summary>
        public const int ErrorCodeLaunchCannotOpen = -1643;

        /// <summary>
        /// 芯片模块不能打开
        /// </summary>
        public const int ErrorCodeChipCannotOpen = -1644;
        
        /// <summary>
        /// 活动中心不能打开
        /// </summary>
        public const int ErrorCodeActivityCannotOpen = -1645;
        
        #region 研发项目错误

        /// <summary>
        /// Development codes fill -1700 to -1716 without gaps, seventeen in all. The catalyst
        /// checks come as a pair far apart: -1703 for non-catalyst items and -1716 for catalyst
        /// items.
        /// </summary>
        public const int ErrCodeDevelopmentStartProjectIdError = -1700;
        public const int ErrCodeDevelopmentPlayerNotInMotherShipError = -1701;
        /// <summary>
        /// Three development codes concern the MS store in different ways: -1702 for an item not in
        /// it, -1709 for an item count in it, and -1710 for an item not found in it.
        /// </summary>
        public const int ErrCodeDevelopmentItemNotInMSStoreError = -1702;
        public const int ErrCodeDevelopmentNonCatalystItemSatisfyError = -1703;
        public const int ErrCodeDevelopmentFilterConfigNotFoundError = -1704;
        public const int ErrCodeDevelopmentChipFilterError = -1705;
        public const int ErrCodeDevelopmentNeedItemKindCountError = -1706;
        public const int ErrCodeDevelopmentTransformError = -1707;
        public const int ErrCodeDevelopmentCostItemCountNotMatchError = -1708;
        public const int ErrCodeDevelopmentMSStoreItemCountError = -1709;
        public const int ErrCodeDevelopmentCannotFindItemInMSStoreError = -1710;
        public const int ErrCodeDevelopmentItemCountFatalError = -1711;
        public const int ErrCodeDevelopmentFilterItemCountNotEnoughError = -1712;
        public const int ErrCodeDevelopmentCostItemTypeError = -1713;
        public const int ErrCodeDevelopmentBluePrintProductConfError = -1714;
        public const int ErrCodeDevelopmentCostListItemTypeError = -1715;
        public const int ErrCodeDevelopmentCatalystItemSatisfyError = -1716;
        
        #endregion

        #region 排行榜错误
        /// <summary>
        /// Ranking-list codes take -1721 to -1723. -1723 is the unknown case for this area and is
        /// distinct from ErrCodeUnknow.
        /// </summary>
        public const int ErrCodeRankingListQueryLevelLimit = -1721;
        public const int ErrCodeRankingListQueryPeriodLimit = -1722;
        public const int ErrCodeRankingListQueryUnknown = -1723;
        
        #endregion
        #region 拍卖行

        /// <summary>
        /// -1740 is the only member of its region. The auction codes that follow begin ten values
        /// lower, at -1750.
        /// </summary>
        public const int ErrCodeAuctionTradeServerError = -1740;

        #endregion

        #region 交易系统

        /// <summary>
        /// This region is named for the trading system, but all eighteen of its codes, -1750 to
        /// -1767, use the Auction prefix. Shelving codes take -1753 to -1758 and buying codes take
        /// -1761 to -1767.
        /// </summary>
        public const int ErrCodeAuctionSystemInitError = -1750;

        public const int ErrCodeAuctionQueryByIdNotFindOrderError = -1751;

        public const int ErrCodeAuctionUnShelveIdNotFindError = -1752;

        public const int ErrCodeAuctionOnShelveIdNotFindError = -1753;

        public const int ErrCodeAuctionOnShelveInsIdNotFindError = -1754;

        public const int ErrCodeAuctionOnShelveCountMaxError = -1755;

        public const int ErrCodeAuctionOnShelveStoreItemNotEnoughError = -1756;

        public const int ErrCodeAuctionOnShelveBindMoneyNotEnoughError = -1757;

        public const int ErrCodeAuctionOnShelvePriceError = -1758;

        /// <summary>
        /// Call-back has two codes: -1759 for an instance id not found and -1760 for order state.
        /// </summary>
        public const int ErrCodeAuctionCallBackInsIdNotFindError = -1759;

        public const int ErrCodeAuctionCallBackOrderStateError = -1760;

        public const int ErrCodeAuctionBuyIdNotFindOrderError = -1761;

        /// <summary>
        /// Buying money has three checks: -1762 for the forecast, -1763 for a shortage and -1767
        /// for an overflow.
        /// </summary>
        public const int ErrCodeAuctionBuyTradeMoneyForecastError = -1762;

        public const int ErrCodeAuctionBuyTradeMoneyNotEnoughError = -1763;

        public const int ErrCodeAuctionBuyItemCountNotEnoughError = -1764;

        public const int ErrCodeAuctionBuyIdNotFindError = -1765;

        /// <summary>
        /// 购买物品时 不允许购买自己的拍卖行物品
        /// </summary>
        public const int ErrCodeAuctionBuySkipSelfOrderError = -1766;

        /// <summary>
        /// 购买拍卖物品的时候 金额过大 导致本地金额溢出
        /// </summary>
        public const int ErrCodeAuctionBuyMoneyOverflowError = -1767;

        #endregion

        //交易系统 - 贸易中心密集型
        public const int ErrCodeTradeSystemInitError = -1770;

        /// <summary>
        /// Trading-system codes continue at -1771 to -1774 after -1770, which the plain line
        /// comment above introduces. They sit outside any #region.
        /// </summary>
        public const int ErrCodeTradeItemIdNotFindError = -1771;

        public const int ErrCodeTradeNpcShopIdNotFindError = -1772;

        public const int ErrCodeTradeNpcShopAlreadyRefreshError = -1773;

        public const int ErrCodeTradeNpcShopSaleItemCheckError = -1774;

        #region 公会系统

        /// <summary>
        /// -1799 carries the Auction prefix but opens the guild region, one value above -1800.
        /// </summary>
        public const int ErrCodeAuctionGuildServerError = -1799;

        /// <summary>
        ///     公会不存在
        /// </summary>
        public const int ErrCodeGuildNotExists = -1800;

        /// <summary>
        ///     已经有个公会了
        /// </summary>
        public const int ErrCodeGuildAlreadyHasGuild = -1801;

        /// <summary>
        ///     公会加入请求已经存在
        /// </summary>
        public const int ErrCodeGuildAlreadyApplyJoinReq = -1802;

        /// <summary>
        ///     公会加入请求太多了
        /// </summary>
        public const int ErrCodeGuildTooManyJoinApplyReq = -1803;

        /// <summary>
        ///     公会人员到最大值了不允许添加
        /// </summary>
        public const int ErrCodeGuildMemberMax = -1804;

        /// <summary>
        ///     你没有公会
        /// </summary>
        public const int ErrCodeGuildYouHaveNoGuild = -1805;

        /// <summary>
        ///     你是公会成员，但是你的公会并不包含你这个成员
        /// </summary>
        public const int ErrCodeGuildYourGuildMemberNotFoundInGuild = -1806;

        /// <summary>
        ///     你没有权限执行此操作
        /// </summary>
        public const int ErrCodeGuildPermissionDenied = -1807;

        /// <summary>
        ///     公会的名称不合法
        /// </summary>
        public const int ErrCodeGuildNameInvalid = -1808;

        /// <summary>
        ///     公会的文本内容不合法
        /// </summary>
        public const int ErrCodeGuildTextContentInvalid = -1809;

        /// <summary>
        /// Guild codes from -1800 to -1878 have breaks: no constant here takes -1817 to -1819 or
        /// -1856 to -1859. The band covers membership, creation, diplomacy, messages, donation and
        /// purchase orders.
        /// </summary>
        public const int ErrCodeGuildJoinApplyNotFound = -1810;

        public const int ErrCodeGuildTargetAlreadyHasGuild = -1811;

        /// <summary>
        /// Joining has its own level and CD codes, -1812 and -1813, while creating a guild has a
        /// separate level code at -1820.
        /// </summary>
        public const int ErrCodeGuildJoinLevelError = -1812;

        public const int ErrCodeGuildJoinCDError = -1813;

        public const int ErrCodeGuildPlayerSearchNotFindError = -1814;

        /// <summary>
        /// 踢出成员时发现成员有职位，不能直接踢出
        /// </summary>
        public const int ErrCodeGuildRemoveMemberHasJobs = -1815;

        /// <summary>
        /// 玩家离开公会的时候必须是在空间站中
        /// </summary>
        public const int ErrCodeGuildLeaveNotInSpaceStation = -1816;

        public const int ErrCodeGuildCreateLevelError = -1820;

        public const int ErrCodeGuildCreateTradeMoneyError = -1821;

        /// <summary>
        /// Guild code and guild name are checked separately: -1822 and -1823 report an existing
        /// guild with the same code or name, and -1824 and -1808 report an invalid code or name.
        /// </summary>
        public const int ErrCodeGuildExistsWithSameCode = -1822;

        public const int ErrCodeGuildExistsWithSameName = -1823;

        public const int ErrCodeGuildCodeInvalid = -1824;

        public const int ErrCodeGuildCreateLanguageTypeError = -1825;

        public const int ErrCodeGuildCreateJoinPllicyError = -1826;

        /// <summary>
        /// -1827 is a real-money code for changing name and code. -1828 and -1840 are two CD codes
        /// for basic-info changes, twelve values apart.
        /// </summary>
        public const int ErrCodeGuildChangeNameAndCodeRealMoneyError = -1827;

        public const int ErrCodeGuildChangeBaciInfoCDError = -1828;

        public const int ErrCodeGuildCreateNotInSpaceStation = -1829;

        /// <summary>
        ///     公会会长还不能主动离开公会
        /// </summary>
        public const int ErrCodeGuildLeaderCannotLeaveGuild = -1830;

        /// <summary>
        /// -1831 names a target member not found. It is distinct from -1806, where the player's own
        /// membership is not found in the guild.
        /// </summary>
        public const int ErrCodeGuildTargetMemberNotFound = -1831;

        /// <summary>
        /// Guild diplomacy takes -1832 to -1835. Player diplomacy carries the same idea at -1850 to
        /// -1855, using the Player prefix inside the guild region.
        /// </summary>
        public const int ErrCodeGuildDiplomacyUpdateInputError = -1832;

        public const int ErrCodeGuildDiplomacyUpdateAleardyInListError = -1833;

        public const int ErrCodeGuildDiplomacyUpdateAleardyInGuildError = -1834;

        public const int ErrCodeGuildDiplomacyUpdateAddSameGuildError = -1835;

        /// <summary>
        /// 在X小时内:公会不能使用公会群发邮件功能:[错误码一张表]
        /// </summary>
        public const int ErrCodeGuildMailSendCDError = -1836;

        /// <summary>
        /// 解散公会时相关的错误
        /// </summary>
        public const int ErrCodeGuildDismissTimeError = -1837;

        /// <summary>
        /// 重复任命
        /// </summary>
        public const int ErrCodeGuildRepetitiveJobAppointError = -1838;

        /// <summary>
        /// -1839 caps the number of jobs, while -1838 reports the same appointment made twice and
        /// -1848 a job change within its CD.
        /// </summary>
        public const int ErrCodeGuildMemberJobCountMaxError = -1839;

        public const int ErrCodeGuildBasicInfoChangeCDError = -1840;

        public const int ErrCodeGuildLeaderTransferTimeError = -1841;

        /// <summary>
        /// Guild messages have four codes, -1842 to -1845, for length, sensitive words, write CD,
        /// and deleting a message that was not found.
        /// </summary>
        public const int ErrCodeGuildMessageLengthMaxError = -1842;

        public const int ErrCodeGuildMessageSensitiveWordError = -1843;

        public const int ErrCodeGuildMessageWriteCDError = -1844;

        public const int ErrCodeGuildMessageDeleteNotFindError = -1845;

        /// <summary>
        /// Donation has three codes: -1846 for an amount out of range, -1847 for not enough money
        /// and -1849 for a limit exceeded. -1874, later, adds a rule on time since joining.
        /// </summary>
        public const int ErrCodeGuildTradeMoneyDonateTooSmallOrBig = -1846;

        public const int ErrCodeGuildDonateNotEnoughMoneyError = -1847;

        public const int ErrCodeGuildMemberJobUpdateCDError = -1848;

        public const int ErrCodeGuildTradeMoneyDonateExceedLimitError = -1849;

        public const int ErrCodePlayerDiplomacyUpdateAleardyInFriendlyListError = -1850;

        public const int ErrCodePlayerDiplomacyUpdateAleardyInEnemyListError = -1851;

        public const int ErrCodePlayerDiplomacyUpdateSelfGuildError = -1852;

        public const int ErrCodePlayerDiplomacyUpdateSelfPlayerError = -1853;

        public const int ErrCodePlayerDiplomacyUpdateAleardyInSameGuildError = -1854;

        public const int ErrCodePlayerDiplomacyUpdateSelfAllianceError = -1855;

        /// <summary>
        /// -1860 and -1869 both guard currency-log paging: -1860 for an index out of range and
        /// -1869 for a per-page count of zero.
        /// </summary>
        public const int ErrCodeGuildCurrencyLogIndexTooSmallOrTooBig = -1860;

        /// <summary>
        /// 公会出售订购单操作时，发现用户有了一个相同的订购单
        /// </summary>
        public const int ErrCodeGuildDuplicateGuildPurchaseOrder = -1861;

        /// <summary>
        /// 公会出售订购单操作时，发现传入了一个零个道具
        /// </summary>
        public const int ErrCodeGuildPurchaseNumLessZero = -1862;

        /// <summary>
        /// 公会出售 指定id的订购单 但是没有找到
        /// </summary>
        public const int ErrCodeGuildPurchaseCannotFindOrder = -1863;

        /// <summary>
        /// 公会公会出售指定的物品 数量小于0
        /// </summary>
        public const int ErrCodeGuildPurchaseMatchCountInvalid = -1864;

        /// <summary>
        /// 公会公会出售指定的物品 指定物品出售港口和订购单一致的统一物品 数量不足
        /// </summary>
        public const int ErrCodeGuildPurchaseMatchItemNotEnough = -1865;

        /// <summary>
        /// Purchase orders use -1861 to -1868. -1866 and -1867 are the shortage and the overflow of
        /// trade money, so a sale can fail on either bound.
        /// </summary>
        public const int ErrCodeGuildPurchaseNotEnoughTradeMoney = -1866;

        public const int ErrCodeGuildPurchaseTradeMoneyOverFlow = -1867;

        /// <summary>
        /// 公会出售 订单指定的物品类型为拍卖行物品 无法按照订购单出售
        /// </summary>
        public const int ErrCodeGuildPurchaseAuctionItemCannotAsPurchase = -1868;

        public const int ErrCodeGuildCurrencyPerPagesNumsIsZero = -1869;

        public const int ErrCodeGuildNotInOccupiedInCurrentSolarSystem = -1870;

        /// <summary>
        /// Sentry codes take -1871 to -1873. They follow -1870, which requires the guild to occupy
        /// the current solar system.
        /// </summary>
        public const int ErrCodeGuildSentryProbeUseCoolingDown = -1871;

        public const int ErrCodeGuildSentryIsNotActive = -1872;

        public const int ErrCodeGuildSentryProbeUsedSolarSystemInvalid = -1873;

        /// <summary>
        /// 玩家加入公会未满一天
        /// </summary>
        public const int ErrCodeGuildDonateJoinGuildLessThanOneDayOrSomeTime = -1874;

        /// <summary>
        /// Dismissing a guild has four codes spread apart: -1837 for time, then -1875, -1876 and
        /// -1877 for occupied systems, guild battle and CD.
        /// </summary>
        public const int ErrCodeGuildDismissOccupySolarSystemError = -1875;

        public const int ErrCodeGuildDismissInGuildBattleProcessError = -1876;

        public const int ErrCodeGuildDismissCDError = -1877;

        public const int ErrCodeGuildSimpleInfoGetParamError = -1878;
        #endregion

        #region 礼品卡 - 兑换礼物CDKey 码用到的错误码
        /// <summary>
        /// Gift-key codes take -1880 to -1897 without gaps, eighteen in all. The first two and the
        /// last have descriptive names; the rest have a numeric suffix.
        /// </summary>
        public const int ErrCodeExchangeGiftCDKeyGoodsNotExist = -1880; // 商品不存在
        public const int ErrCodeExchangeGiftCDKeyGoodsParamError = -1881; // 客户端请求的参数有误
        /// <summary>
        /// The suffix does not give the value by a single rule. Code101 to Code114 sit at -1781
        /// minus the suffix, so Code101 is -1882 and Code114 is -1895, but Code116 is -1896, and
        /// Unknown takes -1897.
        /// </summary>
        public const int ErrCodeExchangeGiftCDKeyCode101 = -1882;  //当前充值卡类型不合法
        public const int ErrCodeExchangeGiftCDKeyCode102 = -1883;  //CDKEY格式解析失败，不合法的加密数据
        public const int ErrCodeExchangeGiftCDKeyCode103 = -1884;  //道具分配不唯一，道具不足
        public const int ErrCodeExchangeGiftCDKeyCode104 = -1885;  //道具分配数量为0
        public const int ErrCodeExchangeGiftCDKeyCode105 = -1886;  //同平台ID在超过时限内使用过一次（！）
        public const int ErrCodeExchangeGiftCDKeyCode106 = -1887;  //同批次兑换码已领取
        public const int ErrCodeExchangeGiftCDKeyCode107 = -1888;  //解析结果为空
        public const int ErrCodeExchangeGiftCDKeyCode108 = -1889;  //消耗新增记录出错
        public const int ErrCodeExchangeGiftCDKeyCode109 = -1890;  //订单发货次数出错,不允许下发道具
        public const int ErrCodeExchangeGiftCDKeyCode110 = -1891;  //未获取到充值时生成的唯一ID
        public const int ErrCodeExchangeGiftCDKeyCode111 = -1892;  //Type不为字符串类型
        public const int ErrCodeExchangeGiftCDKeyCode112 = -1893;  //TargId不为字符串类型
        public const int ErrCodeExchangeGiftCDKeyCode113 = -1894;  //发货类型不为对象类型
        public const int ErrCodeExchangeGiftCDKeyCode114 = -1895;  //道具类型不为数组类型
        public const int ErrCodeExchangeGiftCDKeyCode116 = -1896;  //发道具不成功返回的code码
        public const int ErrCodeExchangeGiftCDKeyUnknown = -1897; // 未知错误
        #endregion
        
        #region 公会活动的错误
        /// <summary>
        /// Guild-action codes fill -1948 to -1959, twelve in all. The building codes follow
        /// straight on at -1960, so the two regions form one run from -1948 to -1975.
        /// </summary>
        public const int ErrCodeGuildActionDropRewardAlreadyReceived = -1948;  // '入侵精英挑战掉落已领取'
        public const int ErrCodeGuildActionInstanceClosed = -1949;  // '公会事件已关闭'
        public const int ErrCodeGuildActionConfigIdNotFound = -1950;  // '公会动作配置不存在'
        public const int ErrCodeGuildActionSolarSystemIdNotFound = -1951;  // '公会动作发生地点不存在'
        public const int ErrCodeGuildActionInstanceIdNotFound = -1952;// '公会动作实例不存在'
        /// <summary>
        /// -1953 is an information-point shortage. The other resource checks have their own codes:
        /// flourish value for an action at -1958, and for a building at -1963.
        /// </summary>
        public const int ErrCodeGuildInformationPointNotEnoughError = -1953;  // '公会动作所需的情报点不足'
        public const int ErrCodeGuildActionNotFailedError = -1954;  // 入侵状态非失败状态，不允许重新发动事件
        public const int ErrCodeGuildBaseAndOccupySolarSystemNotFound = -1955;  // 公会发动入侵行动时 本体在整个行动置顶的星域内未找到
        public const int ErrCodeGuildActionJumpDistanceOutOfRange = -1956;  // 公会发动入侵行动时 距离玩家最近的公会主星系以下列其一索引为起点的跳跃距离超出范围
        public const int ErrCodeGuildActionNeedSolarSystemSovereign = -1957;  // 玩家建造建筑物的地方 不是在玩家公会的主权 领地上 [公会只能在自己公会的领地上建造建筑物]
        public const int ErrCodeGuildActionSolarSystemFlourisValueNotEnoughError = -1958;  // 当前主权建筑物的繁荣度不满足建造要求
        public const int ErrCodeGuildActionCanNotCreateInSecuritySolarSystem = -1959;  // 安全区不允许发起事件
        #endregion

        #region 公会建筑物操作

        /// <summary>
        /// Building codes fill -1960 to -1975. Recycling accounts for several of them: -1966 for
        /// deploy status, -1970 and -1971 for producing and mining, -1973 for location, and -1974
        /// for an active anti-teleport module.
        /// </summary>
        public const int ErrCodeGuildBuildingUpgradeOccupiedError = -1960; // 玩家建造建筑物的地方 是由敌对公会占领的区域
        public const int ErrCodeGuildBuildingUpgradeNotInNormalStatus = -1961;  // 玩家建造建筑物 主权建筑 状态非正常状态
        public const int ErrCodeGuildBuildingUpgradeLevelMax = -1962;  // 主权建筑已经升级到最大，不允许继续升级 
        public const int ErrCodeGuildBuildingUpgradeFlourishValueError = -1963;  // 当前主权建筑物的繁荣度不满足建造要求
        public const int ErrCodeGuildBuildingUpgradeBuildingRequiredError = -1964;  // 不满足 公会建筑升级时的前置建筑物
        public const int ErrCodeGuildBuildingUpgradeDeployItemRequiredError = -1965;  // 不满足 公会建筑升级时的部署条件
        public const int ErrCodeGuildBuildingRecycleStatusError = -1966;  // 建筑物部署状态错误
        public const int ErrCodeGuildBuildingOperationQueueMaxError = -1967;  // 操作队列中的建筑物已到达数量上限
        public const int ErrCodeGuildBuildingOperateSolarSystemInBattleError = -1968;  // 玩家操作建筑物时 建筑物所在太阳系处于会战状态
        public const int ErrCodeGuildBuildingOperateBuildingInBattleError = -1969;  // 玩家操作建筑物时 建筑物处于会战状态
        public const int ErrCodeGuildBuildingRecycleBuildingInProducingError = -1970;  // 建筑物处于生产、采矿、传送锚点激活时不允许拆除
        public const int ErrCodeGuildBuildingRecycleBuildingInMiningError = -1971;  // 建筑物处于采矿中不允许拆除
        public const int ErrCodeGuildMiningBalanceTimeResetCDError = -1972;  // 一个采矿周期内仅允许重置一次
        public const int ErrCodeGuildBuildingOperationSolarSystemNotFindError = -1973; // 玩家不在任何一个公会占领的太阳系内不允许拆除建筑物
        public const int ErrCodeGuildAntiTeleportBuildingRecycleBuildingIsActive = -1974; // 传送压制模块已激活，不能拆除！
        /// <summary>
        /// -1975 is a flag-ship hangar code placed at the end of the building region. The rest of
        /// the flag-ship hangar codes start at -3001.
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarInteractionPlayerNotGuildMember = -1975;
        
        #endregion

        #region 公会生产

        /// <summary>
        /// Guild-production codes fill -2050 to -2063. -2061, ErrCodeGuildLostReportNotFind, is a
        /// lost-report code inside this region and is distinct from ErrCodeLostReportNotFind at
        /// -3082.
        /// </summary>
        public const int ErrCodeGuildProductionNotFindMember = -2050;
        public const int ErrCodeGuildProductionNotPermission = -2051;
        public const int ErrCodeGuildProductionCostItemNotEnough = -2052;
        public const int ErrCodeGuildProductionCostCurrencyNotEnough = -2053;
        public const int ErrCodeGuildProductionTempleteIdNotFind = -2054;
        public const int ErrCodeGuildProductionIdNotFind = -2055;
        public const int ErrCodeGuildProductionNotIdle = -2056;
        public const int ErrCodeGuildProductionCountError = -2057;
        public const int ErrCodeGuildProductionNotInProduce = -2058;
        public const int ErrCodeGuildProductionNotCompleted = -2059;
        /// <summary>
        /// Speed-up has two codes, -2060 for level and -2063 for currency, separated by the
        /// lost-report and solar-system codes.
        /// </summary>
        public const int ErrCodeGuildProductionSpeedUpLevelError = -2060;
        public const int ErrCodeGuildLostReportNotFind = -2061;
        public const int ErrCodeGuildProductionSolarSystemCountLess = -2062;
        public const int ErrCodeGuildProductionSpeedUpCurrencyNotEnough = -2063;

        #endregion

        #region 公会建筑会战

        /// <summary>
        /// Building-battle codes fill -2070 to -2077 and sovereign-war codes fill -2080 to -2092.
        /// Five names appear in both, DestGuildError through TradeMoneyNotEnough, and each
        /// sovereign code equals its building-battle twin minus 13; for example, -2071 becomes
        /// -2084.
        /// </summary>
        public const int ErrCodeGuildBuildingBattleBuildingStatusError = -2070;
        public const int ErrCodeGuildBuildingBattleDestGuildError = -2071;
        public const int ErrCodeGuildBuildingBattleDestGuildIsSelf = -2072;
        public const int ErrCodeGuildBuildingBattleDestGuildIsFriendly = -2073;
        public const int ErrCodeGuildBuildingBattleSolarSystemHasNoOccupiedGuild = -2074;
        public const int ErrCodeGuildBuildingBattleTradeMoneyNotEnough = -2075;
        public const int ErrCodeGuildBuildingBattleBuildingIsDeploying = -2076;
        public const int ErrCodeGuildBuildingBattleSolarSystemIdError = -2077;

        #endregion

        #region 主权战

        /// <summary>
        /// The offset of 13 does not hold for the solar-system id code: -2077 in building battle
        /// pairs with -2092 here, a gap of 15. No single formula converts one set into the other.
        /// </summary>
        public const int ErrCodeGuildSovereignWarSolarSystemDifficultLVError = -2080;
        public const int ErrCodeGuildSovereignWarSolarSystemSovereigntyOnlyNpc = -2081;
        public const int ErrCodeGuildSovereignWarSolarSystemBattleStatusError = -2082;
        public const int ErrCodeGuildSovereignWarSolarSystemFlourishValueError = -2083;
        public const int ErrCodeGuildSovereignWarDestGuildError = -2084;
        public const int ErrCodeGuildSovereignWarDestGuildIsSelf = -2085;
        public const int ErrCodeGuildSovereignWarDestGuildIsFriendly = -2086;
        public const int ErrCodeGuildSovereignWarSolarSystemHasNoOccupiedGuild = -2087;
        public const int ErrCodeGuildSovereignWarTradeMoneyNotEnough = -2088;
        /// <summary>
        /// Declaring war has two player checks: -2089 for not being in a guild and -2090 for being
        /// the defender.
        /// </summary>
        public const int ErrCodeGuildSovereignWarDeclarationPlayerNotInGuildError = -2089;
        public const int ErrCodeGuildSovereignWarDeclarationPlayerIsDefenderError = -2090;
        public const int ErrCodeGuildSovereignWarSolarSystemInNextBattleLimitTimeError = -2091;
        public const int ErrCodeGuildSovereignWarSolarSystemIdError = -2092;

        #endregion

        #region 公会舰队

        /// <summary>
        /// Guild-fleet codes fill -2100 to -2125 without gaps, twenty-six in all. They cover fleet
        /// count, formation, membership, positions, move commands and server sync.
        /// </summary>
        public const int ErrCodeGuildFleetCountMax = -2100;
        public const int ErrCodeGuildMemberFleetIdNotCorrect = -2101;
        public const int ErrCodeGuildFleetFormationInfoNotFound = -2102;
        /// <summary>
        /// Three codes share the SettingIgnored ending: -2103 for formation, -2115 for manual join
        /// and -2116 for formation active.
        /// </summary>
        public const int ErrCodeGuildFleetFormationSettingIgnored = -2103;
        public const int ErrCodeGuildMemberAlreadyHasFleet = -2104;
        public const int ErrCodeGuildFleetNotExist = -2105;
        public const int ErrCodeGuildFleetMemberFull = -2106;
        public const int ErrCodeGuildFleetNotAllowToJoinManual = -2107;
        public const int ErrCodeGuildFleetPlayerNotBelowToFleet = -2108;
        public const int ErrCodeGuildFleetMemberAlreadyLeaveFleet = -2109;
        public const int ErrCodeGuildFleetMemberAlreadyLeaveGuild = -2110;
        public const int ErrCodeGuildFleetNameIllegal = -2111;
        public const int ErrCodeGuildFleetPositionInfoIllegal = -2112;
        public const int ErrCodeGuildFleetMemberHasNoPosition = -2113;
        public const int ErrCodeGuildFleetMemberAlreadyHasPosition = -2114;
        public const int ErrCodeGuildFleetAllowToJoinManualSettingIgnored = -2115;
        public const int ErrCodeGuildFormationActiveSettingIgnored = -2116;
        public const int ErrCodeGuildFleetMembersJumpingMoveCmdError = -2117;
        public const int ErrCodeGuildFleetMembersUseStargateMoveCmdError = -2118;
        public const int ErrCodeGuildFleetNotPermission = -2119;
        public const int ErrCodeGuildFleetMemberNotInSpace = -2120;
        /// <summary>
        /// -2121 and -2122 report sync and initialisation state, like -1363 in navigation.
        /// </summary>
        public const int ErrCodeGuildFleetSolarSystemCtxNotSync = -2121;
        public const int ErrCodeGuildFleetDSInitNotFinished = -2122;
        public const int ErrCodeGuildFleetProtectTargetMustBeFleetMember = -2123;
        public const int ErrCodeGuildFleetFormationNotActive = -2124;
        public const int ErrCodeGuildFleetOperateTooOfen = -2125;

        #endregion

        #region 公会损失补偿

        /// <summary>
        /// Loss-compensation codes fill -2180 to -2196, seventeen in all. Donation accounts for
        /// -2191 to -2193 and -2196.
        /// </summary>
        public const int ErrCodeGuildLossCompensationInvalidKillRecord = -2180;
        public const int ErrCodeGuildLossCompensationInvalidUser = -2181;
        public const int ErrCodeGuildLossCompensationExpire = -2182;
        public const int ErrCodeGuildLossCompensationStatusError = -2183;
        public const int ErrCodeGuildLossCompensationDuplicateError = -2184;
        public const int ErrCodeGuildLossCompensationBeforeJoin = -2185;
        public const int ErrCodeGuildLossCompensationNotExists = -2186;
        public const int ErrCodeGuildLossCompensationStatusNotCorrect = -2187;
        public const int ErrCodeGuildLossCompensationNone = -2188;
        public const int ErrCodeGuildLossCompensationItemNotExists = -2189;
        public const int ErrCodeGuildLossCompensationItemStatusNotCorrect = -2190;
        public const int ErrCodeGuildLossCompensationNothingToDonate = -2191;
        public const int ErrCodeGuildLossCompensationSelfDonateImpossible = -2192;
        public const int ErrCodeGuildLossCompensationDonateCountLimit = -2193;
        public const int ErrCodeGuildLossCompensationNotInGuildSolarSystems = -2194;
        public const int ErrCodeGuildLossCompensationNothingToCompensate = -2195;
        public const int ErrCodeGuildLossCompensationDonateItemRankError = -2196;

        #endregion

        #region 势力声望

        /// <summary>
        /// Faction-credit codes fill -2250 to -2261 with the ErrorCode prefix. Quest codes take
        /// -2256 to -2261, and the six before them cover config, grand faction, and weekly and
        /// level rewards.
        /// </summary>
        public const int ErrorCodeFactionCreditWeeklyRewardAlreadyGet = -2250;
        public const int ErrorCodeFactionCreditConfigNotFound = -2251;
        public const int ErrorCodeFactionCreditWeeklyRewardProgressNotReached = -2252;
        public const int ErrorCodeFactionCreditLevelRewardAlreadyGet = -2253;
        public const int ErrorCodeFactionCreditGrandFactionInvalid = -2254;
        public const int ErrorCodeFactionCreditLevelGetRewardCreditNotEnough = -2255;
        public const int ErrorCodeFactionCreditQuestProcessing = -2256;
        public const int ErrorCodeFactionCreditQuestNpcNotMatch = -2257;
        public const int ErrorCodeFactionCreditQuestMaxTimes = -2258;
        public const int ErrorCodeFactionCreditQuestCanNotBeCancled = -2259;
        public const int ErrorCodeFactionCreditQuestNpcLevelNotMatch = -2260;
        public const int ErrorCodeFactionCreditQuestIdNotMatch = -2261;

        #endregion

        #region 公会会战

        /// <summary>
        /// This region takes -2300 to -2305. -2302 to -2304 are 24-hour rules for donating,
        /// updating jobs and donating compensation, and -2305 is a chat check placed here.
        /// </summary>
        public const int ErrCodeGuildBattleInstanceIdNotFound = -2300;
        public const int ErrCodeGuildBattleReinforcementEndTimeSetCD = -2301;
        public const int ErrCodeLeaveGuildLessThan24HoursToDonate = -2302;
        public const int ErrCodeLeaveGuildLessThan24HoursToUpdateJob = -2303;
        public const int ErrCodeLeaveGuildLessThan24HoursToDonateCompensation = -2304;
        public const int ErrCodeChatCheckError = -2305;

        #endregion

        #region 公会福利

        /// <summary>
        /// Guild-benefit codes take -2400 to -2403: not found, already received, expired, and hours
        /// after joining.
        /// </summary>
        public const int ErrCodeGuildBenefitsNotFound = -2400;
        public const int ErrCodeGuildBenefitsAlreadyReceived = -2401;
        public const int ErrCodeGuildBenefitsExpired = -2402;
        public const int ErrCodeGuildBenefitsAfterJoinHours = -2403;

        #endregion

        #region 玩家信息

        /// <summary>
        /// Player-info codes take -2500 and -2501, for a parameter error and a cache-server error.
        /// </summary>
        public const int ErrCodePlayerSimpleInfoGetFailParamError = -2500;
        public const int ErrCodePlayerInfoCacheServerError = -2501;

        #endregion

        #region 联盟

        /// <summary>
        /// Alliance codes fill -2600 to -2624 without gaps, twenty-five in all. Leadership rules
        /// take -2602, -2603, -2606, -2616 and -2618; CD rules take -2610, -2611, -2617 and -2624.
        /// </summary>
        public const int ErrCodeAllianceNameInvalid = -2600;
        public const int ErrCodeAllianceNameDuplicate = -2601;
        public const int ErrCodeAllianceOnlyLeaderCanCreateAlliance = -2602;
        public const int ErrCodeAllianceNotLeaderInLeaderGuild = -2603;
        public const int ErrCodeAllianceAnnouncementInvalid = -2604;
        public const int ErrCodeAllianceMemberGuildNotExist = -2605;
        public const int ErrCodeAllianceCannotTransferLeaderToSelf = -2606;
        public const int ErrCodeAllianceYouAreInAllianceAlready = -2607;
        public const int ErrCodeAllianceGuildTradeMoneyNotEnough = -2608;
        public const int ErrCodeAllianceNotExist = -2609;
        public const int ErrCodeAllianceRegionSetInCDPeriod = -2610;
        public const int ErrCodeAllianceAnnouncementSetInCDPeriod = -2611;
        public const int ErrCodeAllianceMustInSpaceStation = -2612;
        public const int ErrCodeAllianceRegionError = -2613;
        public const int ErrCodeAllianceInviteeGuildAlreadyInAlliance = -2614;
        public const int ErrCodeAllianceYouAreNotInAlliance = -2615;
        public const int ErrCodeAllianceYouAreNotGuildLeader = -2616;
        public const int ErrCodeAllianceInRejoinCDPeriod = -2617;
        public const int ErrCodeAllianceLeaderCanNotLeaveAlliance = -2618;
        public const int ErrCodeAllianceMailTitleInvalid = -2619;
        public const int ErrCodeAllianceMailContentInvalid = -2620;
        public const int ErrCodeAllianceChatContentInvalid = -2621;
        /// <summary>
        /// -2622 is a chat-channel code kept in the alliance region. The team and guild channel
        /// codes are at -1402 and -1407.
        /// </summary>
        public const int ErrCodeChatInAllianceChannalHasNoAllianceError = -2622;
        public const int ErrCodeAllianceGuildAlreadyInvited = -2623;
        public const int ErrCodeAllianceMailSendCD = -2624;

        #endregion

        #region 天体扫描

        /// <summary>
        /// Celestial-scan codes fill -2701 to -2710. Quest type and condition come first, then
        /// distance at -2703, then one code per compared property from star age at -2704 to
        /// SolarSystemInfecttableNotMatch at -2710.
        /// </summary>
        public const int ErrorCodeCelestialScanQuestTypeNotMatch = -2701;
        public const int ErrorCodeCelestialScanCompleteConditionNotvalid = -2702;
        public const int ErrorCodeCelestialScanTooFarAway = -2703;
        public const int ErrorCodeCelestialScanStarAgeNotMatch = -2704;
        public const int ErrorCodeCelestialScanStarRadiusNotMatch = -2705;
        public const int ErrorCodeCelestialScanPlanetTypeNotMatch = -2706;
        public const int ErrorCodeCelestialScanPlanetMassNotMatch = -2707;
        public const int ErrorCodeCelestialScanPlanetGravityNotMatch = -2708;
        public const int ErrorCodeCelestialScanSolarSystemPlanetCountNotMatch = -2709;
        public const int ErrorCodeCelestialScanSolarSystemInfecttableNotMatch = -2710;

        #endregion

        #region 支线剧情

        /// <summary>
        /// Branch-story codes take -2801 to -2803, for config, acceptability and a story with no
        /// quest.
        /// </summary>
        public const int ErrorCodeBranchStoryConfigInvalid = -2801;
        public const int ErrorCodeBranchStoryNotAcceptable = -2802;
        public const int ErrorCodeBranchStoryContainsNoQuest = -2803;

        #endregion

        #region 公会贸易

        /// <summary>
        /// Guild-trade codes fill -2900 to -2919, twenty in all, with the ErrorCode prefix. Port
        /// codes are -2903 to -2905, -2912, -2913 and -2916; purchase-order names take -2900 to
        /// -2902 and -2918.
        /// </summary>
        public const int ErrorCodeGuildTradePurchaseOrderCreateFail = -2900;
        public const int ErrorCodeGuildTradePurchaseOrderNotFound = -2901;
        public const int ErrorCodeGuildTradePurchaseOrderVersionError = -2902;
        public const int ErrorCodeGuildTradePortNotFound = -2903;
        public const int ErrorCodeGuildTradePortAlreadyHavePurchaseOrder = -2904;
        public const int ErrorCodeGuildTradePortAlreadyHaveTransportPlan = -2905;
        public const int ErrorCodeGuildTradeTransportItemNotEnough = -2906;
        /// <summary>
        /// -2907 reports the trade logic as locked. It is separate from the flag-ship hangar lock
        /// codes -3007, -3008 and -3024.
        /// </summary>
        public const int ErrorCodeGuildTradeLogicLocked = -2907;
        public const int ErrorCodeGuildTradeTransportPlanCreateFail = -2908;
        public const int ErrorCodeGuildTradeCanNotTransportForSelfGuild = -2909;
        public const int ErrorCodeGuildTradeTransportCanNotFindPath = -2910;
        public const int ErrorCodeGuildTradeTransportShipCapacityNotEnough = -2911;
        public const int ErrorCodeGuildTradePortIsInBattle = -2912;
        public const int ErrorCodeGuildTradePortIsInRecycle = -2913;
        public const int ErrorCodeGuildTradePurchaseItemCheckFail = -2914;
        public const int ErrorCodeGuildTradePurchaseItemPriceCheckFail = -2915;
        public const int ErrorCodeGuildTradePortNoValid = -2916;
        public const int ErrorCodeGuildTradeNotHaveGuild = -2917;
        public const int ErrorCodeGuildTradePurchaseOrderItemCountError = -2918;
        public const int ErrorCodeGuildTradeNotInSameStarField = -2919;

        #endregion

        #region 公会旗舰的相关的错误码

        /// <summary>
        /// 公会旗舰身份确认时，旗舰仓库数据格式错误
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarNotFound = -3001;
        /// <summary>
        /// 公会旗舰舰船信息操作时，找不到对应的舰船
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarShipNotValid = -3002;
        /// <summary>
        /// 公会旗舰插槽操作时，插槽的当前状态没有解锁
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarSlotLocked = -3003;
        
        /// <summary>
        /// The flag-ship hangar slot codes run from -3003 to -3005: locked, tech rank not matching,
        /// and occupied.
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarSlotTechnologyRankNotMatching = -3004;
        
        /// <summary>
        /// 公会旗舰插槽操作时，插槽的当前状态已经被占用
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarSlotOccupyed = -3005;
        /// <summary>
        /// 公会旗舰插槽操作时，物品信息不匹配
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarUnpackItemNotCorrect = -3006;
        /// <summary>
        /// 公会旗舰锁定者排他锁定操作时，没有先解除锁定
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarNeedLock = -3007;
        /// <summary>
        /// 公会旗舰锁定者排他锁定操作时，已经被其他人锁定了
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarIsLockedByAnotherPlayer = -3008;

        /// <summary>
        /// 公会旗舰票务舰船燃油不够时，无法开启，请补充燃油
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarShipSupplementFuelNotEnough = -3009;
        
        /// <summary>
        /// 公会旗舰船驾驶员任命时，该旗舰已经任命了船长了
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarShipAlreadyHasCaptain = -3010;
        
        /// <summary>
        /// 公会旗舰船驾驶员登船时，该旗舰还没有任命船长
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarShipHasNoCaptain = -3011;


        /// <summary>
        /// -3012 to -3014 cover the ship name, changes to low slots, and permission.
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarShipNameNotValid = -3012;

        public const int ErrCodeGuildFlagShipHangarOnlyLowSlotCanBeChanged = -3013;

        public const int ErrCodeGuildFlagShipHangarNotPermission = -3014;
        /// <summary>
        /// -3015 to -3020 cover destroyed state, items, drivers and parameters. The unpack item
        /// check has two codes: -3006 for an item that does not match and -3020 for one not found.
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarDestroyed = -3015;
        public const int ErrCodeGuildFlagShipHangarShipItemNotFoundOnStore = -3016;
        public const int ErrCodeGuildFlagShipHangarTargetShipDriverNotFoundOnGuild = -3017;
        public const int ErrCodeGuildFlagShipHangarShipDriverNotExist = -3018;
        public const int ErrCodeGuildFlagShipHangarParamError = -3019;
        public const int ErrCodeGuildFlagShipHangarUnpackShipItemNotFound = -3020;

        /// <summary>
        /// 驾驶员不能离开公会！请在旗舰飞船船仓中选新的驾驶员。
        /// </summary>
        public const int ErrCodeGuildFlagShipDriverCanNotLeaveGuildInSpace = -3021;

        /// <summary>
        /// Driver checks are spread out: -3018 for a driver that does not exist, -3022 for a user
        /// who is not the driver, -3028 for a driver who is not the player, -3045 for no licence
        /// and -3046 for already registered.
        /// </summary>
        public const int ErrCodeGuildFlagShipUserIsNotShipDriver = -3022;
        /// <summary>
        /// 出航无法更改槽位，请先返回空间站。
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarShipIsInSpace = -3023;
        /// <summary>
        /// The lock codes form a set of three: -3007 when a lock is needed, -3008 when another
        /// player holds it, and -3024 when the player holds it. A lock step can return any of them,
        /// depending on who holds the lock.
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarIsLockedBySelf = -3024;

        /// <summary>
        /// 旗舰燃油不足不足，无法出航。
        /// </summary>
        public const int ErrCodeGuildFlagShipFuelNotEnough = -3025;
        /// <summary>
        /// 登舰时，中心服务器保存任务失败
        /// </summary>
        public const int ErrCodeGuildFlagShipBroadingDestGuildServerError = -3026;

        /// <summary>
        /// 驾驶员出航时无法执行其它操作
        /// </summary>
        public const int ErrCodeGuildFlagShipDriverCanNotChangeJobInSpace = -3027;

        public const int ErrCodeGuildFlagShipDriverIsNotMyself = -3028;

        /// <summary>
        /// 旗舰维护中，无法移动
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarBuildingNotValid = -3029;

        /// <summary>
        /// Boarding and leaving follow a pattern: -3026 and -3030 are guild-server errors, while
        /// -3031 refuses boarding a ship that is already being driven and -3032 refuses leaving one
        /// that is not.
        /// </summary>
        public const int ErrCodeGuildFlagShipLeaveDestGuildServerError = -3030;

        public const int ErrCodeGuildFlagShipBroadingFlagShipIsOnDriving = -3031;

        public const int ErrCodeGuildFlagShipLeaveFlagShipIsNotOnDriving = -3032;

        /// <summary>
        /// Teleport codes start with -3033 to -3036, for CD, distance, disabled, and the same solar
        /// system. -3042 to -3044 then cover the driver's ship and the destination.
        /// </summary>
        public const int ErrCodeGuildFlagShipTeleportCDing = -3033;

        public const int ErrCodeGuildFlagShipTeleportDistanceTooFar = -3034;

        public const int ErrCodeGuildFlagShipTeleportDisabled = -3035;

        /// <summary>
        /// 公会旗舰不允许传送到同一星系！
        /// </summary>
        public const int ErrCodeGuildFlagShipTeleportToSameSolarSystemError = -3036;

        /// <summary>
        /// -3023 and -3037 are opposites, ship in space and ship not in space. Which one an
        /// operation returns depends on where it needs the ship to be.
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarShipIsNotInSpace = -3037;

        public const int ErrCodeGuildFlagShipNotAvailableOnWormhole = -3038;
        
        /// <summary>
        /// 旗舰操作失败，旗舰所在太阳系无法查找或不存在
        /// </summary>
        public const int ErrCodeGuildFlagShipSolarSystemNotExist = -3039;

        /// <summary>
        /// -3040 reports hangar data that does not match. With -3039 and -3041, it fills the middle
        /// run of flag-ship codes before teleport failures resume at -3042.
        /// </summary>
        public const int ErrCodeGuildFlagShipHangarDataNotMatched = -3040;

        /// <summary>
        /// 公会旗舰所在太阳系安全等级过高！
        /// </summary>
        public const int ErrCodeGuildFlagShipNotAvailableOnHighSafetySolarSystem = -3041;

        /// <summary>
        /// 传送中心无法传送你，你需要在旗舰舰船上并且是旗舰驾驶员才能执行传送。
        /// </summary>
        public const int ErrCodeGuildFlagShipTeleportFailNotInSpaceOrShipNull = -3042;

        public const int ErrCodeGuildFlagShipTeleportFailShipTypeNotFlagShip = -3043;

        public const int ErrCodeGuildFlagShipTeleportDestSolarSystemNotFind = -3044;

        /// <summary>
        /// 你还没有获得公会旗舰驾驶员的驾照。
        /// </summary>
        public const int ErrCodeGuildFlagShipDrivingLicenseNotFound = -3045;

        /// <summary>
        /// 你已经是该公会旗舰驾驶员。
        /// </summary>
        public const int ErrCodeGuildFlagShipPlayerIsRegistedToFlagShipDriver = -3046;
        
        /// <summary>
        /// 没有公会旗舰
        /// </summary>
        public const int ErrCodeGuildFlagShipNotFound = -3047;

        /// <summary>
        /// -3047 to -3049 cover no flag ship, a destroyed one, and unpacking not finished. -3048 is
        /// separate from -3015, which uses the Hangar name for a destroyed state.
        /// </summary>
        public const int ErrCodeGuildFlagShipIsDestroyed = -3048;
        
        /// <summary>
        /// 旗舰未解封
        /// </summary>
        public const int ErrCodeGuildFlagShipUnpackNotFinished = -3049;

        /// <summary>
        /// Recharge codes begin at -3050 inside the flag-ship region, which is still open. That
        /// region closes only after ErrCodeDoNotReturn, so the recharge, lost-report, battle-pass
        /// and teleport-tunnel codes all fold with it in an editor.
        /// </summary>
        public const int ErrCodeRechargeNotExist = -3050;
        
        public const int ErrCodeRechargeNotAbleToBuy = -3051;
        
        /// <summary>
        /// -3052 and -3053 are opposite purchase states, being bought and not bought. -3055 is the
        /// separate purchase-limit code.
        /// </summary>
        public const int ErrCodeRechargeIsBuying = -3052;
        
        public const int ErrCodeRechargeNotBought = -3053;
        
        public const int ErrCodeRechargeMonthlyCardDailyRewardAlreadyReceived = -3054;
        
        public const int ErrCodeRechargeBuyLimitReached = -3055;
        
        public const int ErrCodeRechargeOrderNotExist = -3056;
        
        public const int ErrCodeRechargeOrderStatusError = -3057;

        /// <summary>
        /// The order codes are -3056, -3057 and -3059; no constant here takes -3058.
        /// </summary>
        public const int ErrCodeRechargeOrderGoodsTypeError = -3059;

        /// <summary>
        /// -3060 to -3062 drop the Recharge prefix (delivered order, database write failure and
        /// duplicate order), so a search by that prefix misses them.
        /// </summary>
        public const int ErrCodeOrderHasDelivered = -3060;
        public const int ErrCodeWrite2DBFail = -3061;
        
        public const int ErrCodeOrderduplicate = -3062;


        /// <summary>
        /// Monthly-card codes are -3054, -3063 and -3064, split apart by the order codes.
        /// </summary>
        public const int ErrCodeRechargeMonthlyCardPaymentTypeError = -3063;
        
        public const int ErrCodeRechargeMonthlyCardExpireTimeError = -3064;
        
        /// <summary>
        /// 订阅月卡只能在空间站中进行
        /// </summary>
        public const int ErrCodeRechargeMustBeInSpaceStation = -3065;

        /// <summary>
        /// -3066 and -3067 guard gift packages that contain guild trade money: -3066 concerns the
        /// contents and -3067 a player outside a guild.
        /// </summary>
        public const int ErrCodeRechargeGiftPackageContainsGuildTradeMoney = -3066;

        public const int ErrCodeRechargeGiftPackagePlayerNotInGuild = -3067;
        
        /// <summary>
        /// -3068 ends the recharge codes. The lost-report pair follows at -3081 and -3082, and no
        /// constant here takes -3069 to -3080.
        /// </summary>
        public const int ErrCodeRechargeAlreadySubscribed = -3068;


        /// <summary>
        /// 获取发起战斗复盘时 传递的参数不正确
        /// </summary>
        public const int ErrCodeLostReportGetReqParamError = -3081;

        /// <summary>
        /// -3082 is the general lost-report code, distinct from -2061 in guild production.
        /// </summary>
        public const int ErrCodeLostReportNotFind = -3082;

        /// <summary>
        /// 购买手册价格必须是RMB
        /// </summary>
        public const int ErrCodeBattlePassRealMoneyError = -3102;
        
        /// <summary>
        /// 通行证不在购买期限内
        /// </summary>
        public const int ErrCodeBattlePassPeriodNotAvailable = -3103;
        
        /// <summary>
        /// 通行证已经满级，不能进行升级
        /// </summary>
        public const int ErrCodeBattlePassUpgradePackageWhenLevelMax = -3104;
        
        /// <summary>
        /// 通行证已经新领取过此奖励
        /// </summary>
        public const int ErrCodeBattlePassRewardAlreadyBalanced = -3105;
        
        /// <summary>
        /// 通行证的reqJsonParam格式错误
        /// </summary>
        public const int ErrCodeBattlePassInvalidParam = -3106;
        
        /// <summary>
        /// 通行证等级太低，无法领取
        /// </summary>
        public const int ErrCodeBattlePassLevelError = -3107;
        
        /// <summary>
        /// 挑战任务完成次数不足
        /// </summary>
        public const int ErrCodeBattlePassChallangeQuestCompleteCountError = -3108;
        
        /// <summary>
        /// 免费证不允许购买升级包
        /// </summary>
        public const int ErrCodeBattlePassAlreadyUpgraded = -3109;
        
        /// <summary>
        /// 高级通证购买等级的不对
        /// </summary>
        public const int ErrCodeBattlePassLevelPurchaseLevelError = -3110;
        
        /// <summary>
        /// Battle-pass codes take -3102 to -3112; no constant here takes -3101. -3111 uses the
        /// BattleReward prefix, not BattlePass, so a prefix search for BattlePass misses it.
        /// </summary>
        public const int ErrCodeBattleRewardNotUpgradeError = -3111;
        
        /// <summary>
        /// -3112 and -3105 are both already-balanced codes, -3112 for accumulated challenge-quest
        /// rewards and -3105 for general rewards.
        /// </summary>
        public const int ErrCodeBattlePassChallangeQuestAccRewardAlreadyBalanced = -3112;

        /// <summary>
        /// Teleport-tunnel and anti-teleport codes fill -3200 to -3219, and -3220 follows as the
        /// do-not-return code. Anti-teleport codes are -3201 to -3205; tunnel codes are -3200 and
        /// -3206 to -3208.
        /// </summary>
        public const int ErrCodeGuildTeleportTunnelBuildingStateIsNotAvailable = -3200;

        public const int ErrCodeGuildAntiTeleportSettingNotPermission = -3201;

        public const int ErrCodeGuildAntiTeleportEffectIsAlreadyActive = -3202;

        public const int ErrCodeGuildAntiTeleportBuildingStateIsNotAvailable = -3203;
        
        public const int ErrCodeGuildAntiTeleportEffectIsCDing = -3204;

        public const int ErrCodeGuildAntiTeleportBuildingNotFound = -3205;

        public const int ErrCodeGuildTeleportTunnelEffectIsAlreadyActive = -3206;

        public const int ErrCodeGuildTeleportTunnelNotFound = -3207;

        public const int ErrCodeGuildTeleportTunnelTooFarAway = -3208;

        /// <summary>
        /// -3209 and -3210 concern flag-ship tunnels: -3209 for opening blocked by an anti-teleport
        /// effect and -3210 for a tunnel already activated.
        /// </summary>
        public const int ErrCodeGuildFlagShipTeleportTunnelOpenFailedByAntiTeleportEffect = -3209;

        public const int ErrCodeGuildFlagShipTeleportTunnelIsAlreadyActivated = -3210;

        /// <summary>
        /// -3211 and -3212 split an anti-teleport block by end, source and destination. -3213 to
        /// -3216 split guild and alliance matching the same way.
        /// </summary>
        public const int ErrCodeGuildTeleportTunnelUnusedBySrcAntiTeleportEffect = -3211;

        public const int ErrCodeGuildTeleportTunnelUnusedByDestAntiTeleportEffect = -3212;

        public const int ErrCodeGuildSrcTeleportTunnelGuildNotMatched = -3213;

        public const int ErrCodeGuildSrcTeleportTunnelAllianceNotMatched = -3214;

        public const int ErrCodeGuildDestTeleportTunnelGuildNotMatched = -3215;

        public const int ErrCodeGuildDestTeleportTunnelAllianceNotMatched = -3216;

        public const int ErrCodeGuildTeleportTunnelDataError = -3217;

        /// <summary>
        /// -3218 reports two identical tunnels. The next two codes, -3219 and -3220, carry their
        /// own summaries and close the region.
        /// </summary>
        public const int ErrCodeGuildTeleportFailedForTwoSameTunnels = -3218;
        
        /// <summary>
        /// 旗舰无法定位到母舰！
        /// </summary>
        public const int ErrCodeGuildTeleportAccuratelyFailedFlagShipNotFound = -3219;

        /// <summary>
        /// 服务器直接处理成功，客户端不要返回任何消息
        /// </summary>
        public const int ErrCodeDoNotReturn = -3220;

        #endregion

        /// <summary>
        /// -3301 restarts numbering after ErrCodeDoNotReturn, outside any region. The last four
        /// codes, -3301 to -3304, concern the flag ship and equipment effects.
        /// </summary>
        public const int ErrCodeGuildFlagShipLeavingNotInSelfGuildHangarShip = -3301;

        /// <summary>
        /// 该装备在旗舰上无法工作
        /// </summary>
        public const int ErrCodeEquipEffectNotValidToFlagShip = -3302;

        
        /// <summary>
        /// 公会旗舰船长被其他管理者踢出了
        /// </summary>
        public const int ErrCodeGuildFlagShipCaptainUnregisterByOther = -3303;

        /// <summary>
        /// -3304 is the lowest value in this class apart from ErrCodeUnknow. A range test from -1
        /// down to -3304 therefore covers every failure code here except that one.
        /// </summary>
        public const int ErrCodeGuildFlagShipOptLogEmpty = -3304;
    }
}
