/*
 * Routes each server message, given as an untyped object and an integer id, to one typed handler
 * on this player context. OnGameServerMessage first checks a static delegate field. When that
 * field is set, the whole call is passed to it and no handler here runs. Otherwise one switch on
 * msgId picks the handler and converts msg to the protocol type that handler takes, using "as" in
 * some branches and a direct cast in others. Only the id chooses the branch, so whoever sends the
 * message must pair each id with an object of the matching type.
 */
namespace EllaLio.ProjectX.PlayerContext
{
    using EllaLio.ZendaNex.Runtime.PlayerContext;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.Protocol;

    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Static, so one value is shared by every instance of the class. While it is null, every
        /// instance takes the switch path. Once it is set, every instance forwards its messages
        /// through it instead.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_OnGameServerMessage;
        /// <summary>
        /// Overrides the base-class entry point, so the base class and its callers decide when a
        /// message arrives. This method only picks a handler and returns when that handler returns.
        /// The runtime type of msg never takes part in the choice. For example, msgId 0x4c7 always
        /// targets OnWisperChatAck. If msg is then a ChatInLocalAck, the cast in that branch
        /// throws, and no other handler is tried.
        /// </summary>
        public override void OnGameServerMessage(object msg, int msgId)
        {
            // The field is read once into a local before the null test, so the test and the call
            // below use the same reference even if the static field is reassigned between them.
            IL.DelegateBridge delegateBridge = __Hotfix_OnGameServerMessage;
            if (delegateBridge != null)
            {
                // The three values are passed on unchanged, and the else branch is skipped, so no
                // handler in the switch is reached from this call. Anything the switch would have
                // done for this id has to be done by the bridge instead.
                delegateBridge.__Gen_Delegate_Imp101(this, msg, msgId);
            }
            else
            {
                // C# rejects duplicate case labels at compile time, so each id maps to at most one
                // handler. Dispatch is by value, so the order of the cases in the text has no
                // effect. A new message can be added as a case anywhere in the list, but reusing
                // an existing id will not compile. Every branch ends in break, so exactly one
                // handler runs for a listed id.
                switch (msgId)
                {
                    // The recharge branches convert with "as". A msg of another type, or a null
                    // msg, reaches the handler as null instead of throwing here, so any null check
                    // for these messages must live in the handler. For example, id 0x7ce with an
                    // object that is not a RechargeGiftPackageBuyAck calls
                    // OnRechargeGiftPackageBuyAck(null).
                    case 0x7ce:
                        this.OnRechargeGiftPackageBuyAck(msg as RechargeGiftPackageBuyAck);
                        break;

                    // A buy result and its cancel result have separate ids, 0x7ce and 0x7cf here,
                    // and separate handlers. Code that has to react to a cancel therefore belongs
                    // in the cancel handler; the buy handler never sees a cancel message.
                    case 0x7cf:
                        this.OnRechargeGiftPackageBuyCancelAck(msg as RechargeGiftPackageBuyCancelAck);
                        break;

                    // This acknowledge message has its own id, 0x7f3, apart from every per-product
                    // buy id. The switch gives it no link to the buy or cancel branches around it.
                    case 0x7f3:
                        this.OnRechargeOrderAcknowledgeAck(msg as RechargeOrderAcknowledgeAck);
                        break;

                    case 0x7d6:
                        this.OnRechargeMonthlyCardBuyAck(msg as RechargeMonthlyCardBuyAck);
                        break;

                    case 0x7d7:
                        this.OnRechargeMonthlyCardBuyCancelAck(msg as RechargeMonthlyCardBuyCancelAck);
                        break;

                    // The item buy and cancel pair, 0x7d2 and 0x7d3, follows the same split as the
                    // gift package and monthly card pairs above. Each outcome is a separate id
                    // with its own handler.
                    case 0x7d2:
                        this.OnRechargeItemBuyAck(msg as RechargeItemBuyAck);
                        break;

                    case 0x7d3:
                        this.OnRechargeItemBuyCancelAck(msg as RechargeItemBuyCancelAck);
                        break;

                    // The three list acks, 0x7be, 0x7c7 and 0x7c2, each convert to their own type.
                    // A handler for one list is never called with another list's message, even one
                    // that arrives with a wrong id, because "as" then yields null rather than the
                    // other object.
                    case 0x7be:
                        this.OnRechargeGiftPackageListAck(msg as RechargeGiftPackageListAck);
                        break;

                    case 0x7c7:
                        this.OnRechargeMonthlyCardListAck(msg as RechargeMonthlyCardListAck);
                        break;

                    case 0x7c2:
                        this.OnRechargeItemListAck(msg as RechargeItemListAck);
                        break;

                    // The deliver notifications are separate from the buy acks. A buy ack and a
                    // later delivery for the same purchase enter this method as two calls, and no
                    // state is kept here between them.
                    case 0x7bd:
                        this.OnRechargeGiftPackageDeliverNtf(msg as RechargeGiftPackageDeliverNtf);
                        break;

                    case 0x7c6:
                        this.OnRechargeMonthlyCardDeliverNtf(msg as RechargeMonthlyCardDeliverNtf);
                        break;

                    case 0x7c1:
                        this.OnRechargeItemDeliverNtf(msg as RechargeItemDeliverNtf);
                        break;

                    // The monthly-card daily reward ack and the expire notification are each
                    // dispatched only by their own id. Nothing here checks whether the player
                    // holds a monthly card before calling either handler.
                    case 0x7da:
                        this.OnRechargeMonthlyCardDailyRewardReceiveAck(msg as RechargeMonthlyCardDailyRewardReceiveAck);
                        break;

                    case 0x7fd:
                        this.OnRechargeMonthlyCardExpireNtf(msg as RechargeMonthlyCardExpireNtf);
                        break;

                    // Ids 5 and 6 are the smallest labels in the switch. Like the recharge cases
                    // they use "as", so a disconnect or heartbeat whose msg is null or of another
                    // type still calls its handler, with null.
                    case 5:
                        this.OnServerDisconnectNtf(msg as ServerDisconnectNtf);
                        break;

                    case 6:
                        this.OnServerHeartBeatNtf(msg as ServerHeartBeatNtf);
                        break;

                    // 0x466 is the init ack and 0x467, further down, is the init-end notification,
                    // with the DS notifications listed between them. The switch enforces no order
                    // among these ids. Any rule that the DS data must arrive between the two has
                    // to be kept by the sender and the handlers.
                    case 0x466:
                        this.OnPlayerInfoInitAck(msg as PlayerInfoInitAck);
                        break;

                    // Character creation, rename and reset acks have their own ids. They are
                    // listed next to the init ack but are dispatched independently of it.
                    case 0x3fd:
                        this.OnCreateCharactorAck(msg as CreateCharactorAck);
                        break;

                    case 0x3ed:
                        this.OnChangePlayerNameAck(msg as ChangePlayerNameAck);
                        break;

                    case 0x560:
                        this.OnResetCharactorInfoAck(msg as ResetCharactorInfoAck);
                        break;

                    // Each DS notification has its own id and handler, and all of them use "as". A
                    // mismatched object here gives the handler null. The chat, item and most later
                    // branches cast instead, where the same mismatch throws InvalidCastException.
                    case 0x40f:
                        this.OnDSPlayerLevelMiscNtf(msg as DSPlayerLevelMiscNtf);
                        break;

                    case 0x412:
                        this.OnDSPlayerSpaceBasicNtf(msg as DSPlayerSpaceBasicNtf);
                        break;

                    case 0x410:
                        this.OnDSPlayerPropertiesNtf(msg as DSPlayerPropertiesNtf);
                        break;

                    case 0x411:
                        this.OnDSPlayerSkillNtf(msg as DSPlayerSkillNtf);
                        break;

                    case 0x40e:
                        this.OnDSPlayerChipNtf(msg as DSPlayerChipNtf);
                        break;

                    case 0x4d6:
                        this.OnDSFactionInfoNtf(msg as DSFactionInfoNtf);
                        break;

                    case 0x40b:
                        this.OnDSMotherShipBasicNtf(msg as DSMotherShipBasicNtf);
                        break;

                    case 0x40d:
                        this.OnDSMotherShipHangarNtf(msg as DSMotherShipHangarNtf);
                        break;

                    // The init-end id appears in the middle of the DS group. Its position in the
                    // list says nothing about when it arrives, because case order has no effect on
                    // dispatch.
                    case 0x467:
                        this.OnPlayerInfoInitEndNtf(msg as PlayerInfoInitEndNtf);
                        break;

                    case 0x409:
                        this.OnDSItemStoreNtf(msg as DSItemStoreNtf);
                        break;

                    case 0x408:
                        this.OnDSHiredCaptainManagmentNtf(msg as DSHiredCaptainManagmentNtf);
                        break;

                    case 0x414:
                        this.OnDSSignalInfoNtf(msg as DSSignalInfoNtf);
                        break;

                    case 0x78f:
                        this.OnDSSpaceSignalInfoNtf(msg as DSSpaceSignalInfoNtf);
                        break;

                    case 0x413:
                        this.OnDSQuestInfoNtf(msg as DSQuestInfoNtf);
                        break;

                    case 0x406:
                        this.OnDSDelegateMissionInfoNtf(msg as DSDelegateMissionInfoNtf);
                        break;

                    case 0x4d7:
                        this.OnDSNpcShopInfoNtf(msg as DSNpcShopInfoNtf);
                        break;

                    case 0x4e9:
                        this.OnDSPlayerTechNtf(msg as DSPlayerTechNtf);
                        break;

                    case 0x50a:
                        this.OnDSPlayerProduceNtf(msg as DSPlayerProduceNtf);
                        break;

                    case 0x522:
                        this.OnDSShipCustomTemplateNtf(msg as DSShipCustomTemplateNtf);
                        break;

                    case 0x537:
                        this.OnDSPlayerPVPInfoNtf(msg as DSPlayerPVPInfoNtf);
                        break;

                    case 0x550:
                        this.OnDSPlayerDrivingLicenseInfoNtf(msg as DSPlayerDrivingLicenseInfoNtf);
                        break;

                    case 0x55d:
                        this.OnDSPlayerCrackInfoNtf(msg as DSPlayerCrackInfoNtf);
                        break;

                    case 0x7fc:
                        this.OnDSCustomizedParameterNtf(msg as DSCustomizedParameterNtf);
                        break;

                    case 0x573:
                        this.OnDSPlayerActivityNtf(msg as DSPlayerActivityNtf);
                        break;

                    case 0x610:
                        this.OnDSPlayerDiplomacyInfoNtf(msg as DSPlayerDiplomacyInfoNtf);
                        break;

                    // The DSChatNtf object for 0x619 is handed to OnDSPlayerChatInfoNtf. The
                    // handler name does not follow the type name, so a search for the type finds
                    // this case rather than the handler.
                    case 0x619:
                        this.OnDSPlayerChatInfoNtf(msg as DSChatNtf);
                        break;

                    // The four recharge DS notifications, 0x7df, 0x7dc, 0x7de and 0x7dd, carry
                    // separate data for orders, gift packages, monthly cards and items. They reach
                    // separate handlers, one per type.
                    case 0x7df:
                        this.OnDSPlayerRechargeOrderNtf(msg as DSPlayerRechargeOrderNtf);
                        break;

                    case 0x7dc:
                        this.OnDSPlayerRechargeGiftPackageNtf(msg as DSPlayerRechargeGiftPackageNtf);
                        break;

                    case 0x7de:
                        this.OnDSPlayerRechargeMonthlyCardNtf(msg as DSPlayerRechargeMonthlyCardNtf);
                        break;

                    case 0x7dd:
                        this.OnDSPlayerRechargeItemNtf(msg as DSPlayerRechargeItemNtf);
                        break;

                    case 0x7f2:
                        this.OnDSShipSalvageNtf(msg as DSShipSalvageNtf);
                        break;

                    // The DSVersionNtf message goes to a handler named OnDBVersionNtf. As with
                    // 0x619, the type name and the handler name differ, and both must be followed
                    // by hand when tracing this id.
                    case 0x416:
                        this.OnDBVersionNtf(msg as DSVersionNtf);
                        break;

                    // 0x4ad is the only world-enter id here. Station enter, 0x48b, is a different
                    // id with a different type, so the two are never confused by this switch.
                    case 0x4ad:
                        this.OnWorldEnterAck(msg as WorldEnterAck);
                        break;

                    case 0x48b:
                        this.OnSpaceStationEnterNtf(msg as SpaceStationEnterNtf);
                        break;

                    // A SolarSystemPlayerListAck is passed to the handler named
                    // OnGetSloarSystemPlayerListAck. The handler keeps that spelling, so a rename
                    // of either side has to keep the call in step or it will not compile.
                    case 0x4b1:
                        this.OnGetSloarSystemPlayerListAck(msg as SolarSystemPlayerListAck);
                        break;

                    case 0x3ef:
                        this.OnCharactorObserverAck(msg as CharactorObserverAck);
                        break;

                    // The hangar ship acks each convert with "as" to their own type. The C#
                    // compiler checks that each converted type fits the handler's parameter, so
                    // changing a handler's parameter type without changing its case here is a
                    // build error rather than a runtime fault.
                    case 0x43e:
                        this.OnHangarUnpackShipAck(msg as HangarUnpackShipAck);
                        break;

                    case 0x4ce:
                        this.OnShipStoreItemInfoSyncNtf(msg as ShipStoreItemInfoSyncNtf);
                        break;

                    case 0x783:
                        this.OnShipDestroyStateSyncNtf(msg as ShipDestroyStateSyncNtf);
                        break;

                    case 0x423:
                        this.OnHangarPackShipAck(msg as HangarPackShipAck);
                        break;

                    case 0x42b:
                        this.OnHangarShipChangeNameAck(msg as HangarShipChangeNameAck);
                        break;

                    case 0x425:
                        this.OnHangarShipAddWeaponEquip2SlotAck(msg as HangarShipAddWeaponEquip2SlotAck);
                        break;

                    case 0x430:
                        this.OnHangarShipRemoveWeaponEquip2SlotAck(msg as HangarShipRemoveWeaponEquip2SlotAck);
                        break;

                    case 0x42e:
                        this.OnHangarShipReloadAmmoAck(msg as HangarShipReloadAmmoAck);
                        break;

                    // AutoReloadAmmoAck has a low id, 0x3eb, far from the hangar ammo ids around
                    // it in the list. Only its label, not its position, decides which messages
                    // reach it.
                    case 0x3eb:
                        this.OnAutoReloadAmmoAck(msg as AutoReloadAmmoAck);
                        break;

                    // The bind-money buy-and-reload ack keeps the spelling "Roload" in both the
                    // type and the handler. Because the spellings match, the call compiles, and
                    // renaming one without the other breaks the build.
                    case 0x429:
                        this.OnHangarShipBindMoneyBuyAmmoAndRoloadAck(msg as HangarShipBindMoneyBuyAmmoAndRoloadAck);
                        break;

                    case 0x5bd:
                        this.OnHangarShipSetAmmoAck(msg as HangarShipSetAmmoAck);
                        break;

                    case 0x42d:
                        this.OnHangarShipDetailInfoUpdateNtf(msg as HangarShipDetailInfoUpdateNtf);
                        break;

                    // Teleport prepare, 0x502, and teleport start, 0x485, are separate ids and
                    // separate calls. The switch keeps no memory between calls, so it does not
                    // check that a start follows a prepare, or that a fail notification, 0x48a,
                    // belongs to a teleport already started.
                    case 0x48a:
                        this.OnSpaceSelfTeleportFailNtf(msg as SpaceSelfTeleportFailNtf);
                        break;

                    case 0x502:
                        this.OnSolarSystemTeleportPrepareNtf(msg as SolarSystemTeleportPrepareNtf);
                        break;

                    case 0x485:
                        this.OnSolarSystemTeleportStartNtf(msg as SolarSystemTeleportStartNtf);
                        break;

                    case 0x577:
                        this.OnCelestialAnimEffectNtf(msg as CelestialAnimEffectNtf);
                        break;

                    // Error codes raised in space, infect notifications and data-section unsync
                    // notifications each reach a dedicated handler with "as". A null msg still
                    // produces a handler call.
                    case 0x568:
                        this.OnInSpaceErrorCodeNtf(msg as InSpaceErrorCodeNtf);
                        break;

                    case 0x5a2:
                        this.OnSolarSystemInfectNtf(msg as SolarSystemInfectNtf);
                        break;

                    case 0x47b:
                        this.OnServerDataSectionUnsyncNtf(msg as ServerDataSectionUnsyncNtf);
                        break;

                    // The CD key exchange, ship salvage, experience, daily refresh, customized
                    // parameter and ship basic-info ids each map to one handler. The daily-refresh
                    // handler keeps the name OnPlayerDailyRereshNtf, matching its type
                    // PlayerDailyRereshNtf.
                    case 0x621:
                        this.OnExchangeGiftCDKeyAck(msg as ExchangeGiftCDKeyAck);
                        break;

                    case 0x781:
                        this.OnHangarShipSalvageAck(msg as HangarShipSalvageAck);
                        break;

                    case 0x78a:
                        this.OnPlayerExpAddNtf(msg as PlayerExpAddNtf);
                        break;

                    case 0x815:
                        this.OnPlayerDailyRereshNtf(msg as PlayerDailyRereshNtf);
                        break;

                    case 0x7fb:
                        this.OnCustomizedParameterUpdateNtf(msg as CustomizedParameterUpdateNtf);
                        break;

                    case 0x81b:
                        this.OnPlayerShipBasicInfoSyncNtf(msg as PlayerShipBasicInfoSyncNtf);
                        break;

                    // The mailbox data notification, 0x40a, is a DSMailNtf handled by OnMailNtf.
                    // New single arrivals, 0x451, and the get-all reply, 0x633, reach different
                    // handlers. A mail can therefore be reported through more than one id, and the
                    // handlers see each as an unrelated call.
                    case 0x40a:
                        this.OnMailNtf(msg as DSMailNtf);
                        break;

                    case 0x454:
                        this.OnMailSendAck(msg as MailSendAck);
                        break;

                    // GuildMailSendAck, 0x60a, is kept apart from the player MailSendAck, 0x454. A
                    // guild send result never reaches OnMailSendAck.
                    case 0x60a:
                        this.OnGuildMailSendAck(msg as GuildMailSendAck);
                        break;

                    case 0x456:
                        this.OnMailSetReadedAck(msg as MailSetReadedAck);
                        break;

                    case 0x452:
                        this.OnMailRemoveAck(msg as MailRemoveAck);
                        break;

                    case 0x44f:
                        this.OnMailGetAttachmentAck(msg as MailGetAttachmentAck);
                        break;

                    case 0x451:
                        this.OnMailNewArrivalNtf(msg as MailNewArrivalNtf);
                        break;

                    case 0x633:
                        this.OnMailGetAllMailAck(msg as MailGetAllMailAck);
                        break;

                    // From here most branches use a direct cast instead of "as". A direct cast
                    // throws InvalidCastException when msg is an object of another type, and the
                    // exception leaves OnGameServerMessage before the handler runs. For example,
                    // id 0x4c7 carrying a ChatInLocalAck throws here instead of calling
                    // OnWisperChatAck with null.
                    case 0x4c7:
                        this.OnWisperChatAck((ChatInWisperAck) msg);
                        break;

                    // For each chat channel the Ack and the Ntf are ids one apart, such as 0x4c7
                    // and 0x4c8 for this channel. Each has its own handler, so a change to how a
                    // channel's messages are shown usually needs both handlers touched.
                    case 0x4c8:
                        this.OnWisperChatNtf((ChatInWisperNtf) msg);
                        break;

                    case 0x4bb:
                        this.OnLocalChatAck((ChatInLocalAck) msg);
                        break;

                    case 0x4bc:
                        this.OnLocalChatNtf((ChatInLocalNtf) msg);
                        break;

                    case 0x4be:
                        this.OnTeamChatAck((ChatInTeamAck) msg);
                        break;

                    case 0x4bf:
                        this.OnTeamChatNtf((ChatInTeamNtf) msg);
                        break;

                    case 0x4c1:
                        this.OnSolarSystemChatAck((ChatInSolarSystemAck) msg);
                        break;

                    case 0x4c2:
                        this.OnSolarSystemChatNtf((ChatInSolarSystemNtf) msg);
                        break;

                    case 0x4c4:
                        this.OnStarFieldChatAck((ChatInStarFieldAck) msg);
                        break;

                    case 0x4c5:
                        this.OnStarFieldChatNtf((ChatInStarFieldNtf) msg);
                        break;

                    // The guild channel ids, 0x604 and 0x605, and the alliance channel ids, 0x74e
                    // and 0x74f, sit far from the other channels' ids. They follow the same Ack
                    // and Ntf split and the same casting rule.
                    case 0x604:
                        this.OnGuildChatAck((ChatInGuildAck) msg);
                        break;

                    case 0x605:
                        this.OnGuildChatNtf((ChatInGuildNtf) msg);
                        break;

                    case 0x74e:
                        this.OnAllianceChatAck((ChatInAllianceAck) msg);
                        break;

                    case 0x74f:
                        this.OnAllianceChatNtf((ChatInAllianceNtf) msg);
                        break;

                    case 0x707:
                        this.OnTipsWindowExNtf((TipsWindowExNtf) msg);
                        break;

                    // Voice content, a chat-ban notification and the tips window notification also
                    // cast directly. A wrong object type for any of them throws here instead of
                    // reaching the handler.
                    case 0x58c:
                        this.OnGetVoiceContentAck((ChatVoiceContentAck) msg);
                        break;

                    case 0x618:
                        this.OnChatBannedNtf((ChatBannedNtf) msg);
                        break;

                    // The item transform acks come in single, batch and all forms, each with its
                    // own type and handler. For 0x434 the handler is named
                    // OnHangarShipTransforAllItemToMSStoreAck while the type is
                    // HangarShipTransformAllItemToMSStoreAck, so the two names must be traced
                    // separately.
                    case 0x43a:
                        this.OnHangarShipTransformSingleItemFromMSStoreAck((HangarShipTransformSingleItemFromMSStoreAck) msg);
                        break;

                    case 0x43c:
                        this.OnHangarShipTransformSingleItemToMSStoreAck((HangarShipTransformSingleItemToMSStoreAck) msg);
                        break;

                    case 0x438:
                        this.OnHangarShipTransformBatchItemToMSStoreAck((HangarShipTransformBatchItemToMSStoreAck) msg);
                        break;

                    case 0x436:
                        this.OnHangarShipTransformBatchItemFromMSStoreAck((HangarShipTransformBatchItemFromMSStoreAck) msg);
                        break;

                    case 0x434:
                        this.OnHangarShipTransforAllItemToMSStoreAck((HangarShipTransformAllItemToMSStoreAck) msg);
                        break;

                    case 0x5a5:
                        this.OnHangarShipTransformItemToForStationEnterAck((HangarShipTransformItemToForStationEnterAck) msg);
                        break;

                    // Store item removal, batch removal and batch sale are three ids, and in-space
                    // single removal and ship-store sale are two more. Each casts to its own type,
                    // so one handler never receives another's result.
                    case 0x499:
                        this.OnStoreItemSingleRemoveAck((StoreItemSingleRemoveAck) msg);
                        break;

                    case 0x495:
                        this.OnStoreItemBatchRemoveAck((StoreItemBatchRemoveAck) msg);
                        break;

                    case 0x497:
                        this.OnStoreItemBatchSaleAck((StoreItemBatchSaleAck) msg);
                        break;

                    case 0x4d0:
                        this.OnInSpaceShipSingleItemRemoveAck((InSpaceShipSingleItemRemoveAck) msg);
                        break;

                    case 0x4d4:
                        this.OnShipStoreItemSaleAck((ShipStoreItemSaleAck) msg);
                        break;

                    // The NPC shop buy ack and the daily refresh notification are independent
                    // calls. A refresh arriving between a buy request and its ack is dispatched in
                    // whatever order the calls reach this method.
                    case 0x4cc:
                        this.OnNpcShopBuyItemAck((NpcShopBuyItemAck) msg);
                        break;

                    case 0x576:
                        this.OnNpcShopDailyRefreshNtf((NpcShopDailyRefreshNtf) msg);
                        break;

                    case 0x5af:
                        this.OnStoreItemUseAck((StoreItemUseAck) msg);
                        break;

                    // The station-enter and station-leave notifications for quest items are
                    // separate ids, 0x569 and 0x56a, and separate handlers. Neither handler is
                    // called by the other's id.
                    case 0x569:
                        this.OnHangarShipTransformAllQuestItemForStationEnterNtf((HangarShipTransformAllQuestItemForStationEnterNtf) msg);
                        break;

                    case 0x56a:
                        this.OnHangarShipTransformAllQuestItemForStationLeaveNtf((HangarShipTransformAllQuestItemForStationLeaveNtf) msg);
                        break;

                    case 0x586:
                        this.OnStoreItemUpdateNtf((StoreItemUpdateNtf) msg);
                        break;

                    // The freezing-item ack, 0x5d2, and the list notification, 0x5d4, both cast
                    // directly. A null or mismatched msg shows up differently here than in the
                    // "as" branches above.
                    case 0x5d2:
                        this.OnFreezingItemTimeOutConfirmAck((FreezingItemTimeOutConfirmAck) msg);
                        break;

                    case 0x5d4:
                        this.OnPlayerFreezingItemListInfoNtf((PlayerFreezingItemListInfoNtf) msg);
                        break;

                    // The three scan acks cast to their own types. The PVP scan type is
                    // SignalPVPScanAck while its handler is OnSignalPvpScanAck, differing only in
                    // letter case.
                    case 0x47f:
                        this.OnSignalDelegateScanAck((SignalDelegateScanAck) msg);
                        break;

                    case 0x483:
                        this.OnSignalPvpScanAck((SignalPVPScanAck) msg);
                        break;

                    case 0x481:
                        this.OnSignalManualScanAck((SignalManualScanAck) msg);
                        break;

                    // The manual quest accept ack, 0x458, is listed among the signal cases but
                    // dispatches only on its own id. Its position ties it to no signal handler.
                    case 0x458:
                        this.OnManualQuestAcceptAck((ManualQuestAcceptAck) msg);
                        break;

                    // Emergency signal add, signal removal and scan probe update are notifications
                    // with no matching request ack in this switch. Each simply calls its handler
                    // when its id arrives.
                    case 0x5ad:
                        this.OnEmergencySignalAddNtf((EmergencySignalAddNtf) msg);
                        break;

                    case 0x5b2:
                        this.OnSignalRemoveNtf((SignalRemoveNtf) msg);
                        break;

                    case 0x653:
                        this.OnScanProbeUpdateNtf((ScanProbeUpdateNtf) msg);
                        break;

                    case 0x6e6:
                        this.OnSpaceStationLeaveForGuildSentrySignalAck((SpaceStationLeaveForGuildSentrySignalAck) msg);
                        break;

                    // The delegate mission start, player cancel and balance acks, plus the state
                    // notification, are four ids with four handlers. The switch does not order a
                    // state notification relative to the acks.
                    case 0x403:
                        this.OnDelegateMissionStartAck((DelegateMissionStartAck) msg);
                        break;

                    case 0x4b3:
                        this.OnDelegateMissionCancelByPlayerAck((DelegateMissionCancelByPlayerAck) msg);
                        break;

                    case 0x405:
                        this.OnDelegateMissionStateNtf((DelegateMissionStateNtf) msg);
                        break;

                    case 0x3ff:
                        this.OnDelegateMissionBalanceAck((DelegateMissionBalanceAck) msg);
                        break;

                    // Quest accept, complete confirm and cancel acks and the quest notifications
                    // each cast directly. The fail notification, 0x56c, is numbered well apart
                    // from the other quest ids but is handled the same way.
                    case 0x46e:
                        this.OnQuestAcceptAck((QuestAcceptAck) msg);
                        break;

                    case 0x473:
                        this.OnQuestCompleteConfirmAck((QuestCompleteConfirmAck) msg);
                        break;

                    case 0x470:
                        this.OnQuestCancelAck((QuestCancelAck) msg);
                        break;

                    case 0x56c:
                        this.OnQuestFailNtf((QuestFailNtf) msg);
                        break;

                    case 0x477:
                        this.OnQuestWaitForAcceptListAddNtf((QuestWaitForAcceptListAddNtf) msg);
                        break;

                    case 0x476:
                        this.OnQuestEnvOpenNtf((QuestEnvOpenNtf) msg);
                        break;

                    case 0x475:
                        this.OnQuestCompleteWaitNtf((QuestCompleteWaitNtf) msg);
                        break;

                    case 0x472:
                        this.OnQuestCompleteCondParamUpdateNtf((QuestCompleteCondParamUpdateNtf) msg);
                        break;

                    case 0x48e:
                        this.OnSpaceStationLeaveForQuestAck((SpaceStationLeaveForQuestAck) msg);
                        break;

                    // The scene notifications are independent one-shot calls, covering enter and
                    // leave, camera, fade in and fade out, jump ban, full-screen effects and leave
                    // requests. A fade out, 0x566, is not matched here with an earlier fade in,
                    // 0x565.
                    case 0x469:
                        this.OnPlayerSceneEnterLeaveNtf((PlayerSceneEnterLeaveNtf) msg);
                        break;

                    case 0x562:
                        this.OnSceneRelativeQuestBindNtf((SceneRelativeQuestBindNtf) msg);
                        break;

                    case 0x47a:
                        this.OnSceneCameraAnimationInfoNtf((SceneCameraAnimationInfoNtf) msg);
                        break;

                    case 0x565:
                        this.OnSceneFadeInNtf((SceneFadeInNtf) msg);
                        break;

                    case 0x566:
                        this.OnSceneFadeOutNtf((SceneFadeOutNtf) msg);
                        break;

                    case 0x584:
                        this.OnSceneCameraControlNtf((SceneCameraControlNtf) msg);
                        break;

                    case 0x564:
                        this.OnSceneJumpForbiddenNtf((SceneJumpForbiddenNtf) msg);
                        break;

                    case 0x585:
                        this.OnSceneFullScreenEffectNtf((SceneFullScreenEffectNtf) msg);
                        break;

                    case 0x56b:
                        this.OnSceneLeaveRequestNtf((SceneLeaveRequestNtf) msg);
                        break;

                    case 0x59d:
                        this.OnChapterQuestCutsceneStartNtf((ChapterQuestCutsceneStartNtf) msg);
                        break;

                    // The puzzle game ack casts to QuestPuzzleGameCompelteAck and calls
                    // OnQuestPuzzleGameCompleteAck. The type and the handler are spelled
                    // differently, and both spellings must be used as they stand.
                    case 0x5fc:
                        this.OnQuestPuzzleGameCompleteAck((QuestPuzzleGameCompelteAck) msg);
                        break;

                    case 0x5d9:
                        this.OnQuestRetryOnFailAck((QuestRetryOnFailAck) msg);
                        break;

                    case 0x59e:
                        this.OnRankingListInfoQueryAck((RankingListInfoQueryAck) msg);
                        break;

                    // The character property, skill and chip acks each cast to their own type. The
                    // chip scheme switch handler is named OnCharChipSchemeSwithAck, matching its
                    // type CharChipSchemeSwithAck.
                    case 0x3f1:
                        this.OnCharBasicPropertiesAddAck((CharBasicPropertiesAddAck) msg);
                        break;

                    case 0x3f3:
                        this.OnCharBasicPropertiesClearAck((CharBasicPropertiesClearAck) msg);
                        break;

                    case 0x3f9:
                        this.OnCharSkillLearnAck((CharSkillLearnAck) msg);
                        break;

                    case 0x3f7:
                        this.OnCharSkillForgetAck((CharSkillForgetAck) msg);
                        break;

                    case 0x3f5:
                        this.OnCharChipSetAck((CharChipSetAck) msg);
                        break;

                    case 0x5fa:
                        this.OnCharChipUnSetAck((CharChipUnSetAck) msg);
                        break;

                    case 0x637:
                        this.OnCharChipSchemeUnlockAck((CharChipSchemeUnlockAck) msg);
                        break;

                    case 0x635:
                        this.OnCharChipSchemeSwithAck((CharChipSchemeSwithAck) msg);
                        break;

                    // The team info notification and the create, invite, invite-confirm and leave
                    // acks, along with the member add, leave and snapshot notifications, are
                    // separate ids. Any consistency between a leave ack and a member-leave
                    // notification depends on the handlers, not on this switch.
                    case 0x49f:
                        this.OnTeamInfoNtf((TeamInfoNtf) msg);
                        break;

                    case 0x49d:
                        this.OnTeamCreateAck((TeamCreateAck) msg);
                        break;

                    case 0x4a1:
                        this.OnTeamInviteAck((TeamInviteAck) msg);
                        break;

                    case 0x4a2:
                        this.OnTeamInviteConfirmAck((TeamInviteConfirmAck) msg);
                        break;

                    case 0x4a6:
                        this.OnTeamLeaveAck((TeamLeaveAck) msg);
                        break;

                    case 0x4a8:
                        this.OnTeamMemberAddNtf((TeamMemberAddNtf) msg);
                        break;

                    case 0x4a9:
                        this.OnTeamMemberLeaveNtf((TeamMemberLeaveNtf) msg);
                        break;

                    case 0x4aa:
                        this.OnTeamMemberSnapShotSyncNtf((TeamMemberSnapShotSyncNtf) msg);
                        break;

                    case 0x4a4:
                        this.OnTeamInviteNtf((TeamInviteNtf) msg);
                        break;

                    // Leaving a station for a team member, 0x4b7, and for a guild member, 0x6ef,
                    // are different ack types, so each reaches only its own handler.
                    case 0x4b7:
                        this.OnSpaceStationLeaveForTeamMemberAck((SpaceStationLeaveForTeamMemberAck) msg);
                        break;

                    case 0x6ef:
                        this.OnSpaceStationLeaveForGuildMemberAck((SpaceStationLeaveForGuildMemberAck) msg);
                        break;

                    // The hired captain add ack keeps the spelling Captin in both type and
                    // handler. For 0x52b the type is HiredCaptainWingManSetAck while the handler
                    // is OnHiredCaptainSetWingManAck, so the word order differs between the two
                    // names.
                    case 0x447:
                        this.OnHiredCaptinAddAck((HiredCaptinAddAck) msg);
                        break;

                    case 0x443:
                        this.OnHiredCaptainSetCurrShipAck((HiredCaptainSetCurrShipAck) msg);
                        break;

                    case 0x445:
                        this.OnHiredCaptainUnlockShipAck((HiredCaptainUnlockShipAck) msg);
                        break;

                    case 0x441:
                        this.OnHiredCaptainRepairShipAck((HiredCaptainRepairShipAck) msg);
                        break;

                    case 0x440:
                        this.OnHiredCaptainLevelUpNtf((HiredCaptainLevelUpNtf) msg);
                        break;

                    case 0x4e1:
                        this.OnHiredCaptainAddExpByItemAck((HiredCaptainAddExpByItemAck) msg);
                        break;

                    case 0x4e3:
                        this.OnHiredCaptainLearnFeatsBookAck((HiredCaptainLearnFeatsBookAck) msg);
                        break;

                    case 0x4e5:
                        this.OnHiredCaptainRetireAck((HiredCaptainRetireAck) msg);
                        break;

                    case 0x52b:
                        this.OnHiredCaptainSetWingManAck((HiredCaptainWingManSetAck) msg);
                        break;

                    case 0x563:
                        this.OnHiredCaptainWingManReturnNtf((HiredCaptainWingManReturnNtf) msg);
                        break;

                    case 0x706:
                        this.OnHiredCaptainFeatsUpdateNtf((HiredCaptainFeatsUpdateNtf) msg);
                        break;

                    // The NPC dialog acks for station and for space use separate ids. The simple
                    // in-space dialog casts to InSpaceSimpleNpcDailogNtf but calls
                    // OnInSpaceSimpleNpcDialogNtf, whose spelling differs.
                    case 0x463:
                        this.OnNpcDialogStartAck((NpcDialogStartAck) msg);
                        break;

                    case 0x45d:
                        this.OnNpcDialogNextAck((NpcDialogNextAck) msg);
                        break;

                    case 0x461:
                        this.OnNpcDialogQuestCondDialogCompleteAck((NpcDialogQuestCondDialogCompleteAck) msg);
                        break;

                    case 0x45f:
                        this.OnNpcDialogQuestCommitItemAck((NpcDialogQuestCommitItemAck) msg);
                        break;

                    case 0x493:
                        this.OnStationDynamicNpcTalkerStateAck((StationDynamicNpcTalkerStateAck) msg);
                        break;

                    case 0x44c:
                        this.OnInSpaceNpcDialogStartNtf((InSpaceNpcDialogStartNtf) msg);
                        break;

                    case 0x44a:
                        this.OnInSpaceNpcDialogNextAck((InSpaceNpcDialogNextAck) msg);
                        break;

                    case 0x44d:
                        this.OnInSpaceNpcTalkerChatNtf((InSpaceNpcTalkerChatNtf) msg);
                        break;

                    case 0x579:
                        this.OnInSpaceSimpleNpcDialogNtf((InSpaceSimpleNpcDailogNtf) msg);
                        break;

                    // The tech upgrade start, real-money upgrade, speed-up, real-money speed-up
                    // and cancel acks, plus the upgrade notification, are six ids. Each paid path
                    // has a handler separate from its unpaid counterpart.
                    case 0x51e:
                        this.OnTechUpgradeStartAck((TechUpgradeStartAck) msg);
                        break;

                    case 0x515:
                        this.OnTechUpgradeByRealMoneyAck((TechUpgradeByRealMoneyAck) msg);
                        break;

                    case 0x51a:
                        this.OnTechUpgradeSpeedUpAck((TechUpgradeSpeedUpAck) msg);
                        break;

                    case 0x51b:
                        this.OnTechUpgradeSpeedUpByRealMoneyAck((TechUpgradeSpeedUpByRealMoneyAck) msg);
                        break;

                    case 0x517:
                        this.OnTechUpgradeCancelAck((TechUpgradeCancelAck) msg);
                        break;

                    case 0x519:
                        this.OnTechUpgradeNtf((TechUpgradeNtf) msg);
                        break;

                    // The production line acks mirror the tech upgrade set without a plain upgrade
                    // notification. Completion arrives only through the confirm ack, 0x50d, in
                    // this switch.
                    case 0x513:
                        this.OnProductionLineStartAck((ProductionLineStartAck) msg);
                        break;

                    case 0x50b:
                        this.OnProductionLineCancelAck((ProductionLineCancelAck) msg);
                        break;

                    case 0x50f:
                        this.OnProductionLineSpeedUpAck((ProductionLineSpeedUpAck) msg);
                        break;

                    case 0x510:
                        this.OnProductionLineSpeedUpByRealMoneyAck((ProductionLineSpeedUpByRealMoneyAck) msg);
                        break;

                    case 0x50d:
                        this.OnProductionLineCompleteConfirmAck((ProductionLineCompleteConfirmAck) msg);
                        break;

                    // The driving license upgrade notification, 0x552, and the assessment start
                    // ack, 0x596, are unrelated ids and are dispatched independently.
                    case 0x552:
                        this.OnDrivingLicenseUpgradeNtf((DrivingLicenseUpgradeNtf) msg);
                        break;

                    case 0x596:
                        this.OnDrivingAssessmentStartAck((DrivingAssessmentStartAck) msg);
                        break;

                    // The crack acks cover slot extension, queue add and remove, real-money
                    // speed-up and reward collection, and there is one completion notification,
                    // 0x55e. All of them cast directly.
                    case 0x559:
                        this.OnCrackSlotExtendAck((CrackSlotExtendAck) msg);
                        break;

                    case 0x555:
                        this.OnCrackQueueAddBoxAck((CrackQueueAddBoxAck) msg);
                        break;

                    case 0x557:
                        this.OnCrackQueueRemoveBoxAck((CrackQueueRemoveBoxAck) msg);
                        break;

                    case 0x55b:
                        this.OnCrackSpeedUpByRealMoneyAck((CrackSpeedUpByRealMoneyAck) msg);
                        break;

                    case 0x553:
                        this.OnCrackedBoxGetRewardAck((CrackedBoxGetRewardAck) msg);
                        break;

                    case 0x55e:
                        this.OnCrackCompleteNtf((CrackCompleteNtf) msg);
                        break;

                    case 0x44e:
                        this.OnInSpaceSceneTextNoticeNtf((InSpaceSceneTextNoticeNtf) msg);
                        break;

                    // The station-leave acks for celestial, PVP signal and rescue targets are
                    // separate. The rescue case casts to SpaceStationLeaveForPVPInvadeRescueAck
                    // while its handler is named OnSpaceStationLeaveForRescueAck.
                    case 0x48c:
                        this.OnSpaceStationLeaveForCelestialAck((SpaceStationLeaveForCelestialAck) msg);
                        break;

                    case 0x4b5:
                        this.OnSpaceStationLeaveForPVPSignalAck((SpaceStationLeaveForPVPSignalAck) msg);
                        break;

                    case 0x5a3:
                        this.OnSpaceStationLeaveForRescueAck((SpaceStationLeaveForPVPInvadeRescueAck) msg);
                        break;

                    // Space enter, self enter and object sync each have their own id. The object
                    // sync notification goes to OnSpaceObjectSyncNtfRecv. The move-state and event
                    // syncs, 0x822 and 0x823, are separate handlers, so one sync type never
                    // updates another's data through this method.
                    case 0x486:
                        this.OnSpaceEnterNtf((SpaceEnterNtf) msg);
                        break;

                    case 0x489:
                        this.OnSpaceSelfEnterNtf((SpaceSelfEnterNtf) msg);
                        break;

                    case 0x488:
                        this.OnSpaceObjectSyncNtfRecv((SpaceObjectSyncNtf) msg);
                        break;

                    case 0x822:
                        this.OnSpaceObjectMoveStateSyncNtf((SpaceObjectMoveStateSyncNtf) msg);
                        break;

                    case 0x823:
                        this.OnSpaceObjectSyncEventNtf((SpaceObjectSyncEventNtf) msg);
                        break;

                    // The faction credit change, 0x551, and the weekly refresh, 0x814, are
                    // dispatched independently. The switch does not order a weekly refresh against
                    // credit changes.
                    case 0x551:
                        this.OnFactionCreditModifyNtf((FactionCreditModifyNtf) msg);
                        break;

                    case 0x814:
                        this.OnFactionWeeklyRefreshNtf((FactionWeeklyRefreshNtf) msg);
                        break;

                    // The process bar notification and its update notification have separate ids
                    // and handlers, and so do the background room open and close notifications. A
                    // close is not checked against an earlier open.
                    case 0x56d:
                        this.OnInSpaceSceneProcessBarNtf((InSpaceSceneProcessBarNtf) msg);
                        break;

                    case 0x57c:
                        this.OnInSpaceSceneProcessBarUpdateNtf((InSpaceSceneProcessBarUpdateNtf) msg);
                        break;

                    case 0x57b:
                        this.OnInSpaceBackgroundRoomOpenNtf((InSpaceBackgroundRoomOpenNtf) msg);
                        break;

                    case 0x57a:
                        this.OnInSpaceBackgroundRoomCloseNtf((InSpaceBackgroundRoomCloseNtf) msg);
                        break;

                    // The wormhole gate ack casts to StarFieldWormholeGateInfoAck but calls
                    // OnStarfieldWormholeGateInfoAck. The field is capitalized differently in the
                    // two names, and the infect-info cases below follow the same pattern.
                    case 0x57d:
                        this.OnStarfieldWormholeGateInfoAck((StarFieldWormholeGateInfoAck) msg);
                        break;

                    case 0x589:
                        this.OnStarfieldInfectInfoAck((StarFieldInfectInfoAck) msg);
                        break;

                    case 0x5ab:
                        this.OnStarfieldSolarSystemInfectInfoAck((StarFieldSolarSystemInfectInfoAck) msg);
                        break;

                    // The redeploy start ack casts to RedployStartAck and calls OnRedployStartAck.
                    // The cancel case uses RedeployCancleAck. These spellings are part of the
                    // names and have to be used as written.
                    case 0x4f2:
                        this.OnRedployStartAck((RedployStartAck) msg);
                        break;

                    case 0x4ee:
                        this.OnRedeploySpeedUpAck((RedeploySpeedUpAck) msg);
                        break;

                    case 0x4ef:
                        this.OnRedeploySpeedUpByRealMoneyAck((RedeploySpeedUpByRealMoneyAck) msg);
                        break;

                    case 0x4ec:
                        this.OnRedeployConfirmAck((RedeployConfirmAck) msg);
                        break;

                    case 0x4ea:
                        this.OnRedeployCancleAck((RedeployCancleAck) msg);
                        break;

                    case 0x583:
                        this.OnRedeployInCurrSpaceStationNtf((RedeployInCurrSpaceStationNtf) msg);
                        break;

                    // The config data MD5 notification is a single id with a single handler. The
                    // switch does no hashing or comparison itself.
                    case 0x521:
                        this.OnConfigDataMD5Ntf((ConfigDataMD5Ntf) msg);
                        break;

                    // The four ship custom template acks, for add, remove, update and apply, each
                    // cast to their own type. An apply ack is never confused with an update ack
                    // even though their ids are close.
                    case 0x523:
                        this.OnShipCustomTemplateAddAck((ShipCustomTemplateAddAck) msg);
                        break;

                    case 0x527:
                        this.OnShipCustomTemplateRemoveAck((ShipCustomTemplateRemoveAck) msg);
                        break;

                    case 0x529:
                        this.OnShipCustomTemplateUpdateAck((ShipCustomTemplateUpdateAck) msg);
                        break;

                    case 0x525:
                        this.OnShipCustomTemplateApplyAck((ShipCustomTemplateApplyAck) msg);
                        break;

                    // The DSKillRecordInfoNtf object goes to OnDSKillRecordNtf. KillRecordInfoNtf
                    // and the compensation update are different types with different handlers.
                    case 0x535:
                        this.OnDSKillRecordNtf((DSKillRecordInfoNtf) msg);
                        break;

                    case 0x536:
                        this.OnKillRecordInfoNtf((KillRecordInfoNtf) msg);
                        break;

                    case 0x6bd:
                        this.OnKillRecordCompensationUpdateNtf((KillRecordCompensationUpdateNtf) msg);
                        break;

                    // The wing ship enable case casts to FightWingShipEableAck and calls
                    // OnFightWingShipEnableAck, so the type and the handler are spelled
                    // differently.
                    case 0x533:
                        this.OnFightWingShipEnableAck((FightWingShipEableAck) msg);
                        break;

                    case 0x531:
                        this.OnFightWingShipDisableAck((FightWingShipDisableAck) msg);
                        break;

                    case 0x574:
                        this.OnActivityInfoNtf((ActivityInfoNtf) msg);
                        break;

                    case 0x575:
                        this.OnPlayerActivityInfoNtf((PlayerActivityInfoNtf) msg);
                        break;

                    case 0x571:
                        this.OnActivityVitalityGetRewardAck((ActivityVitalityGetRewardAck) msg);
                        break;

                    // This branch and the scene PVP branch at 0x6e8 use "as" again, so a null or
                    // mismatched msg reaches OnSpaceSceneExtraDataNtf or OnScenePVPEnableNtf as
                    // null. The global scene casts next to them throw instead.
                    case 0x6b9:
                        this.OnSpaceSceneExtraDataNtf(msg as SpaceSceneExtraDataNtf);
                        break;

                    // The global scene sync, remove and add notifications are three ids. The
                    // switch does not check that a remove follows an add for the same scene.
                    case 0x570:
                        this.OnGlobalSceneSyncNtf((GlobalSceneSyncNtf) msg);
                        break;

                    case 0x56f:
                        this.OnGlobalSceneRemoveNtf((GlobalSceneRemoveNtf) msg);
                        break;

                    case 0x56e:
                        this.OnGlobalSceneAddNtf((GlobalSceneAddNtf) msg);
                        break;

                    case 0x6e8:
                        this.OnScenePVPEnableNtf(msg as ScenePVPEnableNtf);
                        break;

                    // The development project, navigation info and navigation stop messages each
                    // dispatch only on their own id. A stop ack calls its handler whether or not a
                    // navigation info notification came first.
                    case 0x593:
                        this.OnDevelopmentProjectStartAck((DevelopmentProjectStartAck) msg);
                        break;

                    case 0x599:
                        this.OnNavigationInfoNtf((NavigationInfoNtf) msg);
                        break;

                    case 0x59a:
                        this.OnNavigationStopAck((NavigationStopAck) msg);
                        break;

                    case 0x590:
                        this.OnSystemAnnouncementNtf((SystemAnnouncementNtf) msg);
                        break;

                    // The user guide step data, 0x415, the group save ack and the guide start
                    // notification are separate calls, so guide progress is assembled by the
                    // handlers, not here.
                    case 0x415:
                        this.OnDSUserGuideStepInfoNtf((DSUserGuideStepInfoNtf) msg);
                        break;

                    case 0x4ab:
                        this.OnUserGuideSaveGroup4CompletedAck((UserGuideSaveGroup4CompletedAck) msg);
                        break;

                    case 0x587:
                        this.OnUserGuideStartNtf((UserGuideStartNtf) msg);
                        break;

                    // The GM protocol ack goes to OnGMAck, and the GMClientPropertiesValueNtf type
                    // goes to OnGameManagerPropertiesValueNtf. The handler names do not mirror
                    // their types, so each id has to be traced by its case label.
                    case 0x507:
                        this.OnGMAck((GMClientProtocolAck) msg);
                        break;

                    case 0x5ae:
                        this.OnQuestGMSetUnaccept2CompleteNtf((QuestGMSetUnaccept2CompleteNtf) msg);
                        break;

                    case 0x506:
                        this.OnGameManagerPropertiesValueNtf((GMClientPropertiesValueNtf) msg);
                        break;

                    case 0x5a8:
                        this.OnGMClientShipValueNtf((GMClientShipValueNtf) msg);
                        break;

                    case 0x708:
                        this.OnGMClientSolarSystemInfectStateNtf((GMClientSolarSystemInfectStateNtf) msg);
                        break;

                    case 0x567:
                        this.OnPlayerPVPInfoUpdateNtf((PlayerPVPInfoUpdateNtf) msg);
                        break;

                    // The guild invaded start, 0x61d, and end, 0x61c, are listed end id after
                    // start id but have no ordering between them here. An end can be handled
                    // without a prior start.
                    case 0x61d:
                        this.OnGuildMemberInvadedStartNtf((GuildMemberInvadedStartNtf) msg);
                        break;

                    case 0x61c:
                        this.OnGuildMemberInvadedEndNtf((GuildMemberInvadedEndNtf) msg);
                        break;

                    case 0x62c:
                        this.OnGuildStaffingLogListAck((GuildStaffingLogListAck) msg);
                        break;

                    // The fleet jumping and stargate acks are handled here, while their
                    // notification forms, 0x703 and 0x704, are further down. Each form reaches a
                    // different handler.
                    case 0x6d2:
                        this.OnGuildFleetMembersJumpingAck((GuildFleetMembersJumpingAck) msg);
                        break;

                    case 0x6d4:
                        this.OnGuildFleetMembersUseStargateAck((GuildFleetMembersUseStargateAck) msg);
                        break;

                    case 0x691:
                        this.OnGuildSolarSystemDelegateMissionRewardMultiAck((GuildSolarSystemDelegateMissionRewardMultiAck) msg);
                        break;

                    case 0x6df:
                        this.OnGuildFleetBasicInfoUpdateNtf((GuildFleetBasicInfoUpdateNtf) msg);
                        break;

                    case 0x6e2:
                        this.OnGuildFleetMemberJoinNtf((GuildFleetMemberJoinNtf) msg);
                        break;

                    case 0x6e3:
                        this.OnGuildFleetMemberLeaveNtf((GuildFleetMemberLeaveNtf) msg);
                        break;

                    case 0x6e1:
                        this.OnGuildFleetKickOutNtf((GuildFleetKickOutNtf) msg);
                        break;

                    case 0x6e0:
                        this.OnGuildFleetDismissNtf((GuildFleetDismissNtf) msg);
                        break;

                    case 0x6e5:
                        this.OnGuildFleetRenameNtf((GuildFleetRenameNtf) msg);
                        break;

                    case 0x6e4:
                        this.OnGuildFleetMemberListUpdateNtf((GuildFleetMemberListUpdateNtf) msg);
                        break;

                    // The replace-ship prepare notification and the flag ship fail notifications
                    // each reach their own handler. The boarding-fail handler keeps the name
                    // OnGuildFlagShipBroadingFailNtf, matching its type.
                    case 0x7e1:
                        this.OnReplaceShipInSpacePrepareNtf((ReplaceShipInSpacePrepareNtf) msg);
                        break;

                    case 0x7e0:
                        this.OnGuildFlagShipBroadingFailNtf((GuildFlagShipBroadingFailNtf) msg);
                        break;

                    case 0x7e6:
                        this.OnGuildFlagShipLeaveFailNtf((GuildFlagShipLeaveFailNtf) msg);
                        break;

                    case 0x7eb:
                        this.OnFlagShipTeleportFailNtf((FlagShipTeleportFailNtf) msg);
                        break;

                    case 0x5b9:
                        this.OnPlayerCurrencyInfoNtf((PlayerCurrencyInfoNtf) msg);
                        break;

                    // The teleport tunnel ack and the two anti-teleport acks, info and activate,
                    // cast to distinct types. The activate result does not pass through the info
                    // handler.
                    case 0x802:
                        this.OnGuildAvailableTeleportTunnelInfoAck((GuildAvailableTeleportTunnelInfoAck) msg);
                        break;

                    case 0x800:
                        this.OnGuildAntiTeleportEffectInfoAck((GuildAntiTeleportEffectInfoAck) msg);
                        break;

                    case 0x7fe:
                        this.OnGuildAntiTeleportEffectActivateAck((GuildAntiTeleportEffectActivateAck) msg);
                        break;

                    case 0x47d:
                        this.OnShipNavigationCmdAck((ShipNavigationCmdAck) msg);
                        break;

                    case 0x818:
                        this.OnSolarSystemPlayerCountAck((SolarSystemPlayerCountAck) msg);
                        break;

                    // The NpcInteractionTeleportConfirmInfoNtf type is handed to
                    // OnInteractionTeleportConfirmInfoNtf, whose name drops the Npc prefix.
                    case 0x5a0:
                        this.OnInteractionTeleportConfirmInfoNtf((NpcInteractionTeleportConfirmInfoNtf) msg);
                        break;

                    // The function open state arrives as DS data, 0x57f, as an update ack, 0x580,
                    // and as an animation end ack, 0x5b7. These are three separate calls.
                    case 0x57f:
                        this.OnDSFunctionOpenStateNtf((DSFunctionOpenStateNtf) msg);
                        break;

                    case 0x580:
                        this.OnFunctionOpenStateUpdateAck((FunctionOpenStateUpdateAck) msg);
                        break;

                    case 0x5b7:
                        this.OnFunctionOpenAnimationEndAck((FunctionOpenAnimationEndAck) msg);
                        break;

                    case 0x81e:
                        this.OnPlayerLoginActivityOpenAck((PlayerLoginActivityOpenAck) msg);
                        break;

                    case 0x820:
                        this.OnPlayerUserInfoOpenAck((PlayerUserInfoOpenAck) msg);
                        break;

                    case 0x82c:
                        this.OnPlayerQuestionnaireOpenAck((PlayerQuestionnaireOpenAck) msg);
                        break;

                    case 0x5be:
                        this.OnStarFieldPoolCountInfoAck((StarFieldPoolCountInfoAck) msg);
                        break;

                    case 0x5c0:
                        this.OnStarFieldSolarSystemPoolCountInfoAck((StarFieldSolarSystemPoolCountInfoAck) msg);
                        break;

                    // The auction item acks and the player auction update notification each cast
                    // directly. A buy ack and an update notification for the same item are two
                    // unrelated calls to this method.
                    case 0x5d6:
                        this.OnPlayerAuctionItemAck((PlayerAuctionItemAck) msg);
                        break;

                    case 0x5ca:
                        this.OnAuctionItemTypeListAck((AuctionItemTypeListAck) msg);
                        break;

                    case 0x5c6:
                        this.OnAuctionItemInfoAck((AuctionItemInfoAck) msg);
                        break;

                    case 0x5cf:
                        this.OnPlayerAuctionItemUpdateNtf((PlayerAuctionItemUpdateNtf) msg);
                        break;

                    case 0x5c8:
                        this.OnAuctionItemOnShelveAck((AuctionItemOnShelveAck) msg);
                        break;

                    case 0x5cc:
                        this.OnAuctionItemUnShelveAck((AuctionItemUnShelveAck) msg);
                        break;

                    case 0x5c4:
                        this.OnAuctionItemCallBackAck((AuctionItemCallBackAck) msg);
                        break;

                    case 0x5c2:
                        this.OnAuctionItemBuyAck((AuctionItemBuyAck) msg);
                        break;

                    // The guild info acks and notifications are split by id. For example, the
                    // basic-info change exists as both an Ack, 0x5fd, and an Ntf, 0x5ff, with
                    // separate handlers.
                    case 0x78c:
                        this.OnGuildAndSelfDynamicInfoAck((GuildAndSelfDynamicInfoAck) msg);
                        break;

                    case 0x5e9:
                        this.OnGuildMainPanelInfoAck((GuildMainPanelInfoAck) msg);
                        break;

                    case 0x5ff:
                        this.OnGuildChangeBasicInfoNtf((GuildChangeBasicInfoNtf) msg);
                        break;

                    case 0x601:
                        this.OnGuildChangeNameAndCodeNtf((GuildChangeNameAndCodeNtf) msg);
                        break;

                    case 0x600:
                        this.OnGuildChangeNameAndCodeAck((GuildChangeNameAndCodeAck) msg);
                        break;

                    case 0x5fd:
                        this.OnGuildChangeBasicInfoAck((GuildChangeBasicInfoAck) msg);
                        break;

                    case 0x5e6:
                        this.OnGuildLeaveAck((GuildLeaveAck) msg);
                        break;

                    case 0x5e7:
                        this.OnGuildLeaveNtf((GuildLeaveNtf) msg);
                        break;

                    case 0x603:
                        this.OnGuildSelfInfoNtf((GuildSelfInfoNtf) msg);
                        break;

                    case 0x7e3:
                        this.OnPlayerGuildInfoInitAck((PlayerGuildInfoInitAck) msg);
                        break;

                    // The alliance, player and guild searches, and the guild search for joining,
                    // are four ack types with four handlers. A result from one search never
                    // reaches another search's handler.
                    case 0x639:
                        this.OnAllianceSearchAck((AllianceSearchAck) msg);
                        break;

                    case 0x5f8:
                        this.OnPlayerSearchAck((PlayerSearchAck) msg);
                        break;

                    case 0x5f4:
                        this.OnGuildSearchAck((GuildSearchAck) msg);
                        break;

                    case 0x5dd:
                        this.OnGuildDiplomacyUpdateNtf((GuildDiplomacyUpdateNtf) msg);
                        break;

                    case 0x5dc:
                        this.OnGuildDiplomacyUpdateAck((GuildDiplomacyUpdateAck) msg);
                        break;

                    case 0x608:
                        this.OnGuildDiplomacyDetailInfoAck((GuildDiplomacyDetailInfoAck) msg);
                        break;

                    case 0x5f2:
                        this.OnGuildSearch4JoinAck((GuildSearch4JoinAck) msg);
                        break;

                    case 0x5df:
                        this.OnGuildJoinAck((GuildJoinAck) msg);
                        break;

                    case 0x5e4:
                        this.OnGuildJoinNtf((GuildJoinNtf) msg);
                        break;

                    case 0x5da:
                        this.OnGuildCreateAck((GuildCreateAck) msg);
                        break;

                    case 0x5ee:
                        this.OnGuildMemberListInfoAck((GuildMemberListInfoAck) msg);
                        break;

                    case 0x5f0:
                        this.OnGuildMemberRemoveAck((GuildMemberRemoveAck) msg);
                        break;

                    // The dismiss start ack, GuildDismissStartAck, goes to OnGuildDismissAck, and
                    // the abort ack, GuildDismissAbortAck, goes to OnGuildUndismissAck. Neither
                    // handler name matches its type.
                    case 0x60c:
                        this.OnGuildDismissAck((GuildDismissStartAck) msg);
                        break;

                    case 0x60e:
                        this.OnGuildUndismissAck((GuildDismissAbortAck) msg);
                        break;

                    case 0x616:
                        this.OnGuildBaseSolarSystemSetAck((GuildBaseSolarSystemSetAck) msg);
                        break;

                    case 0x5eb:
                        this.OnGuildMemberJobUpdateAck((GuildMemberJobUpdateAck) msg);
                        break;

                    case 0x5ec:
                        this.OnGuildMemberJobUpdateNtf((GuildMemberJobUpdateNtf) msg);
                        break;

                    case 0x5e0:
                        this.OnGuildJoinApplyConfirmAck((GuildJoinApplyConfirmAck) msg);
                        break;

                    case 0x5e2:
                        this.OnGuildJoinApplyListAck((GuildJoinApplyListAck) msg);
                        break;

                    case 0x630:
                        this.OnGuildLogoInfoNtf((GuildLogoInfoNtf) msg);
                        break;

                    case 0x62e:
                        this.OnGuildLogoSetAck((GuildLogoSetAck) msg);
                        break;

                    case 0x628:
                        this.OnGuildMessageGetAck((GuildMessageGetAck) msg);
                        break;

                    case 0x62a:
                        this.OnGuildMessageWriteAck((GuildMessageWriteAck) msg);
                        break;

                    case 0x626:
                        this.OnGuildMessageDeleteAck((GuildMessageDeleteAck) msg);
                        break;

                    case 0x631:
                        this.OnGuildLeaderTransferAbortAck((GuildLeaderTransferAbortAck) msg);
                        break;

                    // The guild item store has both an Ntf, 0x643, and an Ack, 0x641. The guild
                    // currency, donation, wallet and currency log messages are separate acks with
                    // separate handlers.
                    case 0x643:
                        this.OnGuildItemStoreInfoNtf((GuildItemStoreInfoNtf) msg);
                        break;

                    case 0x641:
                        this.OnGuildItemStoreInfoAck((GuildItemStoreInfoAck) msg);
                        break;

                    case 0x6cc:
                        this.OnGuildCurrencyInfoAck((GuildCurrencyInfoAck) msg);
                        break;

                    case 0x656:
                        this.OnGuildDonateTradeMoneyAck((GuildDonateTradeMoneyAck) msg);
                        break;

                    case 0x651:
                        this.OnGuildWalletInfoAck((GuildWalletInfoAck) msg);
                        break;

                    case 0x654:
                        this.OnGuildCurrencyLogInfoAck((GuildCurrencyLogInfoAck) msg);
                        break;

                    case 0x64f:
                        this.OnGuildWalletAnnouncementSetAck((GuildWalletAnnouncementSetAck) msg);
                        break;

                    // The guild action info, create and delete acks each cast directly. The update
                    // ack at 0x6d0 appears further down, after the completed-or-failed branch.
                    case 0x646:
                        this.OnGuildActionInfoAck((GuildActionInfoAck) msg);
                        break;

                    case 0x648:
                        this.OnGuildActionCreateAck((GuildActionCreateAck) msg);
                        break;

                    case 0x644:
                        this.OnGuildActionDeleteAck((GuildActionDeleteAck) msg);
                        break;

                    // The purchase order acks cover list, create, modify, cancel and commit. For
                    // 0x717 the type is GuildPurchaseOrderCommitForSaleAck while the handler is
                    // OnGuildPurchaseOrderCommitForSellAck.
                    case 0x64d:
                        this.OnGuildPurchaseOrderListAck((GuildPurchaseOrderListAck) msg);
                        break;

                    case 0x66f:
                        this.OnGuildPurchaseOrderCreateAck((GuildPurchaseOrderCreateAck) msg);
                        break;

                    case 0x671:
                        this.OnGuildPurchaseOrderModifyAck((GuildPurchaseOrderModifyAck) msg);
                        break;

                    case 0x66d:
                        this.OnGuildPurchaseOrderCancelAck((GuildPurchaseOrderCancelAck) msg);
                        break;

                    case 0x717:
                        this.OnGuildPurchaseOrderCommitForSellAck((GuildPurchaseOrderCommitForSaleAck) msg);
                        break;

                    case 0x6e9:
                        this.OnGuildPurchaseAuctionIdAndPriceListAck((GuildPurchaseAuctionIdAndPriceListAck) msg);
                        break;

                    // Unlike every other branch, this one calls a method with no On prefix. That
                    // method is named GuildActionCompletedOrFailedNtf, the same as the type it
                    // receives.
                    case 0x6c5:
                        this.GuildActionCompletedOrFailedNtf((GuildActionCompletedOrFailedNtf) msg);
                        break;

                    case 0x6d0:
                        this.OnGuildActionInfoUpdateAck((GuildActionInfoUpdateAck) msg);
                        break;

                    case 0x6ff:
                        this.OnGuildMiningBalanceTimeInfoAck((GuildMiningBalanceTimeInfoAck) msg);
                        break;

                    case 0x6f3:
                        this.OnGuildMiningBalanceTimeResetAck((GuildMiningBalanceTimeResetAck) msg);
                        break;

                    // The guild production acks mirror the player production acks above but use
                    // different ids and types, so player and guild production lines never share a
                    // handler.
                    case 0x660:
                        this.OnGetGuildProductionInfoAck((GetGuildProductionInfoAck) msg);
                        break;

                    case 0x669:
                        this.OnGuildProductionLineStartAck((GuildProductionLineStartAck) msg);
                        break;

                    case 0x662:
                        this.OnGuildProductionLineCancelAck((GuildProductionLineCancelAck) msg);
                        break;

                    case 0x664:
                        this.OnGuildProductionLineCompleteConfirmAck((GuildProductionLineCompleteConfirmAck) msg);
                        break;

                    case 0x667:
                        this.OnGuildProductionLineSpeedUpByGuildBindMoneyAck((GuildProductionLineSpeedUpByGuildBindMoneyAck) msg);
                        break;

                    case 0x7a9:
                        this.OnLostReportGetAck((LostReportGetAck) msg);
                        break;

                    case 0x7af:
                        this.OnSolarSystemLostReportListGetAck((SolarSystemLostReportListGetAck) msg);
                        break;

                    // The guild compensation acks and the auto-setting notification each have
                    // their own ids. The set-auto result exists as both an Ack, 0x6c2, and an Ntf,
                    // 0x6c3.
                    case 0x693:
                        this.OnGuildCompensationAck((GuildCompensationAck) msg);
                        break;

                    case 0x694:
                        this.OnGuildCompensationConfirmAck((GuildCompensationConfirmAck) msg);
                        break;

                    case 0x689:
                        this.OnGuildCompensationCreateAck((GuildCompensationCreateAck) msg);
                        break;

                    case 0x68b:
                        this.OnGuildCompensationDonateAck((GuildCompensationDonateAck) msg);
                        break;

                    case 0x68f:
                        this.OnGuildCompensationListAck((GuildCompensationListAck) msg);
                        break;

                    case 0x687:
                        this.OnGuildCompensationCloseAck((GuildCompensationCloseAck) msg);
                        break;

                    case 0x6c2:
                        this.OnGuildCompensationSetAutoAck((GuildCompensationSetAutoAck) msg);
                        break;

                    case 0x6c3:
                        this.OnGuildCompensationSetAutoNtf((GuildCompensationSetAutoNtf) msg);
                        break;

                    case 0x70e:
                        this.OnGuildBenefitsAvailableNtf((GuildBenefitsAvailableNtf) msg);
                        break;

                    case 0x711:
                        this.OnGuildBenefitsListAck((GuildBenefitsListAck) msg);
                        break;

                    case 0x713:
                        this.OnGuildBenefitsReceiveAck((GuildBenefitsReceiveAck) msg);
                        break;

                    // The fleet focus-fire and protect-target notifications are listed ahead of
                    // the fleet management acks. Placement has no effect, and each still reaches
                    // only its own handler.
                    case 0x6da:
                        this.OnGuildFleetFireFocusTargetNtf((GuildFleetFireFocusTargetNtf) msg);
                        break;

                    case 0x6db:
                        this.OnGuildFleetProtectTargetNtf((GuildFleetProtectTargetNtf) msg);
                        break;

                    case 0x69f:
                        this.OnGuildFleetListSimpleInfoAck((GuildFleetListSimpleInfoAck) msg);
                        break;

                    case 0x697:
                        this.OnGuildFleetCreateAck((GuildFleetCreateAck) msg);
                        break;

                    case 0x6ab:
                        this.OnGuildFleetSetFormationTypeAck((GuildFleetSetFormationTypeAck) msg);
                        break;

                    case 0x6a1:
                        this.OnGuildFleetMemberJoinAck((GuildFleetMemberJoinAck) msg);
                        break;

                    case 0x6a3:
                        this.OnGuildFleetMemberLeaveAck((GuildFleetMemberLeaveAck) msg);
                        break;

                    case 0x69d:
                        this.OnGuildFleetKickOutAck((GuildFleetKickOutAck) msg);
                        break;

                    case 0x69b:
                        this.OnGuildFleetDismissAck((GuildFleetDismissAck) msg);
                        break;

                    case 0x6a7:
                        this.OnGuildFleetRenameAck((GuildFleetRenameAck) msg);
                        break;

                    case 0x699:
                        this.OnGuildFleetDetailInfoAck((GuildFleetDetailInfoAck) msg);
                        break;

                    case 0x6a9:
                        this.OnGuildFleetSetCommanderAck((GuildFleetSetCommanderAck) msg);
                        break;

                    // The internal position case casts to GuildFleetSetInternalPositionsAck but
                    // calls OnGuildFleetSetInternalPositionAck. The manual-join case at 0x6bb
                    // calls OnGuildFleetSetAllowToJoinFleetManual, a handler name with no Ack
                    // suffix.
                    case 0x6ad:
                        this.OnGuildFleetSetInternalPositionAck((GuildFleetSetInternalPositionsAck) msg);
                        break;

                    case 0x6a5:
                        this.OnGuildFleetMemberRetireAck((GuildFleetMemberRetireAck) msg);
                        break;

                    case 0x6af:
                        this.OnGuildFleetTransferPositionAck((GuildFleetTransferPositionAck) msg);
                        break;

                    case 0x6bb:
                        this.OnGuildFleetSetAllowToJoinFleetManual((GuildFleetSetAllowToJoinFleetManualAck) msg);
                        break;

                    case 0x6c8:
                        this.OnGuildFleetSetFormationActiveAck((GuildFleetSetFormationActiveAck) msg);
                        break;

                    case 0x703:
                        this.OnGuildFleetMembersJumpingNtf((GuildFleetMembersJumpingNtf) msg);
                        break;

                    case 0x704:
                        this.OnGuildFleetMembersUseStargateNtf((GuildFleetMembersUseStargateNtf) msg);
                        break;

                    case 0x80a:
                        this.OnPlayerGuildFleetSettingUpdateAck((PlayerGuildFleetSettingUpdateAck) msg);
                        break;

                    case 0x80c:
                        this.OnPlayerGuildFleetSettingAck((PlayerGuildFleetSettingAck) msg);
                        break;

                    // The battle report, sovereign battle and sentry probe acks are independent
                    // ids and are not grouped with the other battle acks further down.
                    case 0x6c0:
                        this.OnGuildBattleSimpleReportInfoAck((GuildBattleSimpleReportInfoAck) msg);
                        break;

                    case 0x6b7:
                        this.OnGuildSovereignBattleStartAck((GuildSovereignBattleStartAck) msg);
                        break;

                    case 0x6c6:
                        this.OnGuildSentryProbeUseAck((GuildSentryProbeUseAck) msg);
                        break;

                    case 0x747:
                        this.OnGuildMomentsLatestListAck((GuildMomentsLatestListAck) msg);
                        break;

                    case 0x74d:
                        this.OnGuildMomentsOldListAck((GuildMomentsOldListAck) msg);
                        break;

                    // The trade port and trade transport acks cover info, lists and purchase order
                    // changes. Each result type has its own handler, so a create result is never
                    // handled as a list result.
                    case 0x786:
                        this.OnGuildTradePortExtraInfoListAck((GuildTradePortExtraInfoListAck) msg);
                        break;

                    case 0x75e:
                        this.OnGuildTradePortTradeInfoAck((GuildTradePortTradeInfoAck) msg);
                        break;

                    case 0x7f8:
                        this.OnGuildTradeTransportInfoListAck((GuildTradeTransportInfoListAck) msg);
                        break;

                    case 0x760:
                        this.OnGuildTradePurchaseOrderCreateAck((GuildTradePurchaseOrderCreateAck) msg);
                        break;

                    case 0x766:
                        this.OnGuildTradePurchaseOrderUpdateAck((GuildTradePurchaseOrderUpdateAck) msg);
                        break;

                    case 0x762:
                        this.OnGuildTradePurchaseOrderDeleteAck((GuildTradePurchaseOrderDeleteAck) msg);
                        break;

                    case 0x764:
                        this.OnGuildTradePurchaseOrderListInfoAck((GuildTradePurchaseOrderListInfoAck) msg);
                        break;

                    case 0x768:
                        this.OnGuildTradeTransportCreateAck((GuildTradeTransportCreateAck) msg);
                        break;

                    // The occupied solar system ack and the three solar system info acks, basic,
                    // building and battle, are separate ids and separate calls.
                    case 0x67f:
                        this.OnGuildOccupiedSolarSystemInfoAck((GuildOccupiedSolarSystemInfoAck) msg);
                        break;

                    case 0x7ec:
                        this.OnGuildSolarSystemBasicInfoAck((GuildSolarSystemBasicInfoAck) msg);
                        break;

                    case 0x7f0:
                        this.OnGuildSolarSystemBuildingInfoAck((GuildSolarSystemBuildingInfoAck) msg);
                        break;

                    case 0x7ee:
                        this.OnGuildSolarSystemBattleInfoAck((GuildSolarSystemBattleInfoAck) msg);
                        break;

                    case 0x6f1:
                        this.OnGuildBattleReinforcementEndTimeSetAck((GuildBattleReinforcementEndTimeSetAck) msg);
                        break;

                    case 0x65a:
                        this.OnGuildBuildingDeployUpgradeAck((GuildBuildingDeployUpgradeAck) msg);
                        break;

                    case 0x65c:
                        this.OnGuildBuildingRecycleAck((GuildBuildingRecycleAck) msg);
                        break;

                    case 0x6ca:
                        this.OnGuildBattleDeclareCostAck((GuildBattleDeclareCostAck) msg);
                        break;

                    case 0x683:
                        this.OnGuildBuildingBattleStartAck((GuildBuildingBattleStartAck) msg);
                        break;

                    case 0x6be:
                        this.OnGuildBattleReportInfoAck((GuildBattleReportInfoAck) msg);
                        break;

                    case 0x6ce:
                        this.OnGuildCurrStarfieldGuildBattleInfoAck((GuildCurrStarfieldGuildBattleInfoAck) msg);
                        break;

                    case 0x701:
                        this.OnStarMapGuildOccupyInfoAck((StarMapGuildOccupyInfoAck) msg);
                        break;

                    // This guild simple-info branch and the player simple-info branch at 0x727 use
                    // "as", so a null or mismatched msg reaches the handler as null. The alliance
                    // branches next to them cast.
                    case 0x725:
                        this.OnGuildSimpleInfoGetAck(msg as GuildSimpleInfoGetAck);
                        break;

                    // The alliance acks cover create, list, info, dismiss, rename, logo, members,
                    // invites and leader transfer. Each casts to its own type, and the alliance
                    // invite removal ack uses id 0x812, far from the other alliance ids.
                    case 0x729:
                        this.OnAllianceCreateAck((AllianceCreateAck) msg);
                        break;

                    case 0x737:
                        this.OnAllianceListAck((AllianceListAck) msg);
                        break;

                    case 0x72b:
                        this.OnAllianceInfoAck((AllianceInfoAck) msg);
                        break;

                    case 0x757:
                        this.OnGuildAllianceInfoChangeNtf((GuildAllianceInfoChangeNtf) msg);
                        break;

                    case 0x758:
                        this.OnAllianceDismissAck((AllianceDismissAck) msg);
                        break;

                    case 0x755:
                        this.OnAllianceNameSetAck((AllianceNameSetAck) msg);
                        break;

                    case 0x753:
                        this.OnAllianceLogoSetAck((AllianceLogoSetAck) msg);
                        break;

                    case 0x743:
                        this.OnAllianceSetRegionAndAnnouncementAck((AllianceSetRegionAndAnnouncementAck) msg);
                        break;

                    case 0x73f:
                        this.OnAllianceMemberRemoveAck((AllianceMemberRemoveAck) msg);
                        break;

                    case 0x73b:
                        this.OnAllianceMemberLeaveAck((AllianceMemberLeaveAck) msg);
                        break;

                    case 0x73d:
                        this.OnAllianceMemberListAck((AllianceMemberListAck) msg);
                        break;

                    case 0x72f:
                        this.OnAllianceInviteAck((AllianceInviteAck) msg);
                        break;

                    case 0x72d:
                        this.OnAllianceInviteAcceptAck((AllianceInviteAcceptAck) msg);
                        break;

                    case 0x812:
                        this.OnAllianceInviteRemoveAck((AllianceInviteRemoveAck) msg);
                        break;

                    case 0x735:
                        this.OnAllianceLeaderTransferAck((AllianceLeaderTransferAck) msg);
                        break;

                    case 0x739:
                        this.OnAllianceMailSendAck((AllianceMailSendAck) msg);
                        break;

                    case 0x745:
                        this.OnGuildAllianceInviteListAck((GuildAllianceInviteListAck) msg);
                        break;

                    case 0x75a:
                        this.OnGuildAllianceInviteUnreadNtf((GuildAllianceInviteUnreadNtf) msg);
                        break;

                    case 0x7e9:
                        this.OnAllianceGuildBattleSimpleReportInfoAck((AllianceGuildBattleSimpleReportInfoAck) msg);
                        break;

                    case 0x816:
                        this.OnAllianceSimpleInfoGetAck((AllianceSimpleInfoGetAck) msg);
                        break;

                    case 0x5f6:
                        this.OnIFFSetTarget2EnemyAck((IFFSetTarget2EnemyAck) msg);
                        break;

                    case 0x613:
                        this.OnPlayerDiplomacyUpdateAck((PlayerDiplomacyUpdateAck) msg);
                        break;

                    // The black market buy ack and the faction credit weekly and level reward acks
                    // each cast to their own types, with no link between them in this switch.
                    case 0x66b:
                        this.OnBlackMarketBuyItemAck((BlackMarketBuyItemAck) msg);
                        break;

                    case 0x721:
                        this.OnFactionCreditQuestWeeklyRewardAck((FactionCreditQuestWeeklyRewardAck) msg);
                        break;

                    case 0x71f:
                        this.OnFactionCreditLevelRewardAck((FactionCreditLevelRewardAck) msg);
                        break;

                    case 0x727:
                        this.OnPlayerSimpleInfoGetAck(msg as PlayerSimpleInfoGetAck);
                        break;

                    case 0x71b:
                        this.OnTradeNpcShopInfoAck((TradeNpcShopInfoAck) msg);
                        break;

                    case 0x71d:
                        this.OnTradeNpcShopSaleItemsAck((TradeNpcShopSaleItemsAck) msg);
                        break;

                    case 0x719:
                        this.OnTradeListInfoAck((TradeListInfoAck) msg);
                        break;

                    // The solar system transfer prepare, 0x77f, and start, 0x780, are separate ids
                    // one apart. No ordering is enforced here between them.
                    case 0x77f:
                        this.OnSolarSystemTransferPrepareStartNtf((SolarSystemTransferPrepareStartNtf) msg);
                        break;

                    case 0x780:
                        this.OnSolarSystemTransferStartNtf((SolarSystemTransferStartNtf) msg);
                        break;

                    // The space signal scan notification, the station-leave ack for a space signal
                    // and the signal removal notification are three separate calls.
                    case 0x788:
                        this.OnSpaceSignalScanNtf((SpaceSignalScanNtf) msg);
                        break;

                    case 0x790:
                        this.OnSpaceStationLeaveForSpaceSignalAck((SpaceStationLeaveForSpaceSignalAck) msg);
                        break;

                    case 0x792:
                        this.OnSpaceSignalRemoveNtf((SpaceSignalRemoveNtf) msg);
                        break;

                    // The battle pass data, refresh, experience, upgrade, level purchase and
                    // reward acks each have their own id. The challenge quest reward handler keeps
                    // the spelling Challange, matching its type.
                    case 0x7a6:
                        this.OnDSBattlePassNtf((DSBattlePassNtf) msg);
                        break;

                    case 0x7a1:
                        this.OnBattlePassRefreshNtf((BattlePassRefreshNtf) msg);
                        break;

                    case 0x7a7:
                        this.OnBattlePassExpAddNtf((BattlePassExpAddNtf) msg);
                        break;

                    case 0x7a4:
                        this.OnBattlePassRmbUpgradeAck((BattlePassRmbUpgradeAck) msg);
                        break;

                    case 0x7e7:
                        this.OnBattlePassLevelPurchaseAck((BattlePassLevelPurchaseAck) msg);
                        break;

                    case 0x7a2:
                        this.OnBattlePassRewardBalanceAck((BattlePassRewardBalanceAck) msg);
                        break;

                    case 0x7f5:
                        this.OnBattlePassAllLevelRewardBalanceAck((BattlePassAllLevelRewardBalanceAck) msg);
                        break;

                    case 0x79d:
                        this.OnBattlePassChallangeQuestAccRewardBalanceAck((BattlePassChallangeQuestAccRewardBalanceAck) msg);
                        break;

                    // The flag ship hangar acks cover detail, list, locking, pack and unpack,
                    // module equip, fuel, captain registration, rename, logs and simple info, all
                    // cast directly. A wrong object type for any of these ids throws
                    // InvalidCastException here.
                    case 0x76b:
                        this.OnGuildFlagShipHangarDetailInfoAck((GuildFlagShipHangarDetailInfoAck) msg);
                        break;

                    case 0x76d:
                        this.OnGuildFlagShipHangarListAck((GuildFlagShipHangarListAck) msg);
                        break;

                    case 0x76f:
                        this.OnGuildFlagShipHangarLockingAck((GuildFlagShipHangarLockingAck) msg);
                        break;

                    case 0x77d:
                        this.OnGuildFlagShipHangarUnpackShipAck((GuildFlagShipHangarUnpackShipAck) msg);
                        break;

                    case 0x771:
                        this.OnGuildFlagShipHangarPackShipAck((GuildFlagShipHangarPackShipAck) msg);
                        break;

                    case 0x773:
                        this.OnGuildFlagShipHangarShipAddModuleEquip2SlotAck((GuildFlagShipHangarShipAddModuleEquip2SlotAck) msg);
                        break;

                    case 0x779:
                        this.OnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck((GuildFlagShipHangarShipRemoveModuleEquip2SlotAck) msg);
                        break;

                    case 0x77b:
                        this.OnGuildFlagShipHangarShipSupplementFuelAck((GuildFlagShipHangarShipSupplementFuelAck) msg);
                        break;

                    case 0x775:
                        this.OnGuildFlagShipHangarShipCaptainRegisterAck((GuildFlagShipHangarShipCaptainRegisterAck) msg);
                        break;

                    case 0x777:
                        this.OnGuildFlagShipHangarShipCaptainUnregisterAck((GuildFlagShipHangarShipCaptainUnregisterAck) msg);
                        break;

                    case 0x784:
                        this.OnGuildFlagShipRenameAck((GuildFlagShipRenameAck) msg);
                        break;

                    case 0x806:
                        this.OnGuildFlagShipOptLogInfoAck((GuildFlagShipOptLogInfoAck) msg);
                        break;

                    case 0x80e:
                        this.OnGuildFlagShipHangarSimpleInfoAck((GuildFlagShipHangarSimpleInfoAck) msg);
                        break;

                    // An unlisted id leaves the method with no log, no exception and no return
                    // value. A caller cannot tell from this method whether a message was handled,
                    // and a message type never added as a case is lost without trace.
                    default:
                        break;
                }
            }
        }
    }
}
