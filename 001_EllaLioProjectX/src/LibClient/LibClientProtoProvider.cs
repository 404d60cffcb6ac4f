/*
 * Gives each protocol message the client handles a fixed integer id, one public const per message,
 * and declares the two tables that link those ids to message Types in both directions, as part of
 * an IProtoProvider implementation. Ids 1-7 are the login, disconnect and heartbeat messages,
 * 1002-2093 are the game Req, Ack and Ntf messages, and 9001-9005 are connection events kept far
 * above both ranges. In most pairs the Ack sits one below its Req, but many ids break that
 * pattern, so a partner id has to be found by name, not computed. _idDic and _typeDic must hold
 * the same pairs read in opposite directions, so that the id found for a Type leads back to that
 * same Type.
 */
using System;
using System.Collections.Generic;
using EllaLio.LibClient.Protocol;
using IL;

namespace EllaLio.ProjectX.LibClient
{
    public partial class LibClientProtoProvider : IProtoProvider
    {
        // ==================== 协议ID定义 ====================
        public const int MsgId_CCMSGConnectionReady = 9001;
        /// <summary>
        /// The 9001-9005 connection ids sit far above the highest game id, 2093, and leave
        /// 2094-9000 empty, so a connection event number cannot collide with a number from the 1-7
        /// or 1002-2093 ranges; keeping new game ids below 9001 preserves that separation.
        /// </summary>
        public const int MsgId_CCMSGConnectionBreak = 9002;
        /// <summary>
        /// Each id is a const, so its value is copied into every caller at compile time: changing
        /// 9003 here does not change an already built assembly that reads
        /// MsgId_CCMSGConnectionFailure until that assembly is rebuilt, and the same holds for
        /// every id in this class.
        /// </summary>
        public const int MsgId_CCMSGConnectionFailure = 9003;
        public const int MsgId_CCMSGConnectionSendFailure = 9004;
        /// <summary>
        /// The five connection ids are consecutive, 9001 through 9005, so one range check from 9001
        /// to 9005 covers the whole set; a sixth event given 9006 would keep that check a single
        /// range.
        /// </summary>
        public const int MsgId_CCMSGConnectionRecvFailure = 9005;

        // 基础协议 (1-7)
        public const int MsgId_LoginByAuthTokenAck = 1;                     // 通过AuthToken验证身份Ack
        /// <summary>
        /// Both login pairs put the Ack one below its Req, 1 and 2 then 3 and 4, which is the
        /// placement most game pairs below also use; stepping from an Ack to its Req by adding one
        /// works only where that pattern holds.
        /// </summary>
        public const int MsgId_LoginByAuthTokenReq = 2;                     // 通过AuthToken验证身份Req
        public const int MsgId_LoginBySessionTokenAck = 3;                  // 通过SessionToken验证身份Ack
        public const int MsgId_LoginBySessionTokenReq = 4;                  // 通过SessionToken验证身份Req
        /// <summary>
        /// Ids 5, 6 and 7 end in Ntf and no Ack or Req constant shares their stems, so nothing in
        /// this numbering pairs a reply with them.
        /// </summary>
        public const int MsgId_ServerDisconnectNtf = 5;                     // 服务器通知连接关闭
        public const int MsgId_ServerHeartBeatNtf = 6;                      // 服务器心跳
        public const int MsgId_ClientHeartBeatNtf = 7;                      // 客户端心跳

        // 游戏协议 (1002-2093)
        public const int MsgId_AddFriendReq = 1002;                         // 添加好友Req
        /// <summary>
        /// From 1002 to 1198 the ids follow case-insensitive name order: AddFriendReq takes 1002,
        /// AutoReloadAmmo 1003-1004 and ChangePlayerName 1005-1006. Because Ack sorts before Req, a
        /// pair in this run gets Ack = n and Req = n + 1, as 1003 and 1004 show, and 8 through 1001
        /// hold no constant at all.
        /// </summary>
        public const int MsgId_AutoReloadAmmoAck = 1003;                    // 设置自动填弹Ack
        public const int MsgId_AutoReloadAmmoReq = 1004;                    // 设置自动填弹Req
        public const int MsgId_ChangePlayerNameAck = 1005;                  // 修改玩家昵称Ack
        public const int MsgId_ChangePlayerNameReq = 1006;                  // 修改玩家昵称Req
        /// <summary>
        /// ObserverAck sorts just ahead of ObserveReq: after the shared letters, the 'a' in
        /// ObserverAck comes before the 'e' in ObserveReq. The two different stems therefore land
        /// together at 1007 and 1008, and a search for either full stem on its own finds only one
        /// of them.
        /// </summary>
        public const int MsgId_CharactorObserverAck = 1007;
        public const int MsgId_CharactorObserveReq = 1008;
        public const int MsgId_CharBasicPropertiesAddAck = 1009;
        public const int MsgId_CharBasicPropertiesAddReq = 1010;
        public const int MsgId_CharBasicPropertiesClearAck = 1011;
        public const int MsgId_CharBasicPropertiesClearReq = 1012;
        /// <summary>
        /// CharChipSet holds 1013-1014, while CharChipUnSet has 1530-1531 and the chip scheme pairs
        /// have 1589-1592, so the ids of one feature are spread across batches and cannot be
        /// gathered by scanning a single numeric block.
        /// </summary>
        public const int MsgId_CharChipSetAck = 1013;
        public const int MsgId_CharChipSetReq = 1014;
        public const int MsgId_CharSkillForgetAck = 1015;
        public const int MsgId_CharSkillForgetReq = 1016;
        public const int MsgId_CharSkillLearnAck = 1017;
        public const int MsgId_CharSkillLearnReq = 1018;
        public const int MsgId_ClientMsgAck = 1019;
        public const int MsgId_ClientMsgReq = 1020;
        public const int MsgId_CreateCharactorAck = 1021;
        public const int MsgId_CreateCharactorReq = 1022;
        public const int MsgId_DelegateMissionBalanceAck = 1023;
        public const int MsgId_DelegateMissionBalanceReq = 1024;
        /// <summary>
        /// 1025 and 1026 are skipped between DelegateMissionBalance and DelegateMissionStart, so no
        /// constant carries those numbers, and a received id of 1025 has no name here to match.
        /// </summary>
        public const int MsgId_DelegateMissionStartAck = 1027;
        public const int MsgId_DelegateMissionStartReq = 1028;
        public const int MsgId_DelegateMissionStateNtf = 1029;
        /// <summary>
        /// The DS-prefixed notices run from 1030 to 1046 in name order, with one hole at 1036
        /// between DSMotherShipBasicNtf and DSMotherShipHangarNtf; none of them has an Ack or Req
        /// with the same stem.
        /// </summary>
        public const int MsgId_DSDelegateMissionInfoNtf = 1030;
        public const int MsgId_DSFleetListNtf = 1031;
        public const int MsgId_DSHiredCaptainManagmentNtf = 1032;
        public const int MsgId_DSItemStoreNtf = 1033;
        public const int MsgId_DSMailNtf = 1034;
        public const int MsgId_DSMotherShipBasicNtf = 1035;
        public const int MsgId_DSMotherShipHangarNtf = 1037;
        public const int MsgId_DSPlayerChipNtf = 1038;
        public const int MsgId_DSPlayerLevelMiscNtf = 1039;
        public const int MsgId_DSPlayerPropertiesNtf = 1040;
        public const int MsgId_DSPlayerSkillNtf = 1041;
        public const int MsgId_DSPlayerSpaceBasicNtf = 1042;
        public const int MsgId_DSQuestInfoNtf = 1043;
        public const int MsgId_DSSignalInfoNtf = 1044;
        public const int MsgId_DSUserGuideStepInfoNtf = 1045;
        public const int MsgId_DSVersionNtf = 1046;
        public const int MsgId_FightOperationCmdAck = 1047;
        public const int MsgId_FightOperationCmdReq = 1048;
        public const int MsgId_FriendListAck = 1049;
        public const int MsgId_FriendListReq = 1050;
        /// <summary>
        /// 1051 and 1052 are skipped after FriendList, so the Hangar run starts at 1053; its fleet,
        /// pack, ship-item and unpack pairs, plus one Ntf, then fill 1053-1087 without a hole.
        /// </summary>
        public const int MsgId_HangarFleetCreateAck = 1053;
        public const int MsgId_HangarFleetCreateReq = 1054;
        public const int MsgId_HangarFleetDeleteAck = 1055;
        public const int MsgId_HangarFleetDeleteReq = 1056;
        public const int MsgId_HangarFleetModifyAck = 1057;
        public const int MsgId_HangarFleetModifyReq = 1058;
        public const int MsgId_HangarPackShipAck = 1059;
        public const int MsgId_HangarPackShipReq = 1060;
        public const int MsgId_HangarShipAddWeaponEquip2SlotAck = 1061;
        public const int MsgId_HangarShipAddWeaponEquip2SlotReq = 1062;
        public const int MsgId_HangarShipBatchItemRemoveAck = 1063;
        public const int MsgId_HangarShipBatchItemRemoveReq = 1064;
        public const int MsgId_HangarShipBindMoneyBuyAmmoAndRoloadAck = 1065;
        public const int MsgId_HangarShipBindMoneyBuyAmmoAndRoloadReq = 1066;
        public const int MsgId_HangarShipChangeNameAck = 1067;
        public const int MsgId_HangarShipChangeNameReq = 1068;
        /// <summary>
        /// This Ntf sits between two pairs and pushes every later pair along by one: ChangeName is
        /// Ack 1067 and Req 1068, yet ReloadAmmo after it is Ack 1070 and Req 1071, so whether an
        /// id is odd or even says nothing about whether it is an Ack or a Req.
        /// </summary>
        public const int MsgId_HangarShipDetailInfoUpdateNtf = 1069;
        public const int MsgId_HangarShipReloadAmmoAck = 1070;
        public const int MsgId_HangarShipReloadAmmoReq = 1071;
        public const int MsgId_HangarShipRemoveWeaponEquip2SlotAck = 1072;
        public const int MsgId_HangarShipRemoveWeaponEquip2SlotReq = 1073;
        public const int MsgId_HangarShipSingleItemRemoveAck = 1074;
        public const int MsgId_HangarShipSingleItemRemoveReq = 1075;
        public const int MsgId_HangarShipTransformAllItemToMSStoreAck = 1076;
        public const int MsgId_HangarShipTransformAllItemToMSStoreReq = 1077;
        public const int MsgId_HangarShipTransformBatchItemFromMSStoreAck = 1078;
        public const int MsgId_HangarShipTransformBatchItemFromMSStoreReq = 1079;
        public const int MsgId_HangarShipTransformBatchItemToMSStoreAck = 1080;
        public const int MsgId_HangarShipTransformBatchItemToMSStoreReq = 1081;
        public const int MsgId_HangarShipTransformSingleItemFromMSStoreAck = 1082;
        public const int MsgId_HangarShipTransformSingleItemFromMSStoreReq = 1083;
        public const int MsgId_HangarShipTransformSingleItemToMSStoreAck = 1084;
        public const int MsgId_HangarShipTransformSingleItemToMSStoreReq = 1085;
        public const int MsgId_HangarUnpackShipAck = 1086;
        public const int MsgId_HangarUnpackShipReq = 1087;
        /// <summary>
        /// HiredCaptainLevelUpNtf at 1088 has no Req or Ack of its own and comes first in the
        /// hired-captain block because LevelUp sorts before RepairShip.
        /// </summary>
        public const int MsgId_HiredCaptainLevelUpNtf = 1088;
        public const int MsgId_HiredCaptainRepairShipAck = 1089;
        public const int MsgId_HiredCaptainRepairShipReq = 1090;
        public const int MsgId_HiredCaptainSetCurrShipAck = 1091;
        public const int MsgId_HiredCaptainSetCurrShipReq = 1092;
        public const int MsgId_HiredCaptainUnlockShipAck = 1093;
        public const int MsgId_HiredCaptainUnlockShipReq = 1094;
        /// <summary>
        /// HiredCaptin sorts after every HiredCaptain name, since 'i' follows 'a' after the shared
        /// letters, so this pair lands at 1095-1096, after UnlockShip at 1093-1094. Later
        /// hired-captain ids sit outside this block entirely: the pairs at 1249-1254 and 1323-1324
        /// and the notices at 1379 and 1798.
        /// </summary>
        public const int MsgId_HiredCaptinAddAck = 1095;
        public const int MsgId_HiredCaptinAddReq = 1096;
        /// <summary>
        /// InSpaceNpcDialogConfirmReq at 1097 has no Ack constant, while InSpaceNpcDialogNext has
        /// both at 1098-1099; the same shape repeats with NpcDialogConfirmReq at 1116 beside
        /// NpcDialogNext at 1117-1118.
        /// </summary>
        public const int MsgId_InSpaceNpcDialogConfirmReq = 1097;
        public const int MsgId_InSpaceNpcDialogNextAck = 1098;
        public const int MsgId_InSpaceNpcDialogNextReq = 1099;
        public const int MsgId_InSpaceNpcDialogStartNtf = 1100;
        public const int MsgId_InSpaceNpcTalkerChatNtf = 1101;
        public const int MsgId_InSpaceSceneTextNoticeNtf = 1102;
        public const int MsgId_MailGetAttachmentAck = 1103;
        public const int MsgId_MailGetAttachmentReq = 1104;
        public const int MsgId_MailNewArrivalNtf = 1105;
        public const int MsgId_MailRemoveAck = 1106;
        public const int MsgId_MailRemoveReq = 1107;
        public const int MsgId_MailSendAck = 1108;
        public const int MsgId_MailSendReq = 1109;
        public const int MsgId_MailSetReadedAck = 1110;
        public const int MsgId_MailSetReadedReq = 1111;
        public const int MsgId_ManualQuestAcceptAck = 1112;
        public const int MsgId_ManualQuestAcceptReq = 1113;
        /// <summary>
        /// 1114 and 1115 are both Req constants, and no Ack shares either stem anywhere in the
        /// class.
        /// </summary>
        public const int MsgId_MongoDBDataInitReq = 1114;
        public const int MsgId_MongoDBTestReq = 1115;
        public const int MsgId_NpcDialogConfirmReq = 1116;
        public const int MsgId_NpcDialogNextAck = 1117;
        public const int MsgId_NpcDialogNextReq = 1118;
        public const int MsgId_NpcDialogQuestCommitItemAck = 1119;
        public const int MsgId_NpcDialogQuestCommitItemReq = 1120;
        public const int MsgId_NpcDialogQuestCondDialogCompleteAck = 1121;
        public const int MsgId_NpcDialogQuestCondDialogCompleteReq = 1122;
        public const int MsgId_NpcDialogStartAck = 1123;
        public const int MsgId_NpcDialogStartReq = 1124;
        public const int MsgId_NpcShipInteractionReq = 1125;
        /// <summary>
        /// PlayerInfoInit spans three ids because its Ntf name sorts between the Ack and the Req:
        /// Ack 1126, EndNtf 1127, Req 1128. Here the Req is two above its Ack rather than one.
        /// </summary>
        public const int MsgId_PlayerInfoInitAck = 1126;
        public const int MsgId_PlayerInfoInitEndNtf = 1127;
        public const int MsgId_PlayerInfoInitReq = 1128;
        public const int MsgId_PlayerSceneEnterLeaveNtf = 1129;
        public const int MsgId_ProtoTypeShipListAck = 1130;
        public const int MsgId_ProtoTypeShipListReq = 1131;
        public const int MsgId_ProtoTypeWorldEnterAck = 1132;
        public const int MsgId_ProtoTypeWorldEnterReq = 1133;
        /// <summary>
        /// The Quest ids from 1134 to 1143 mix pairs and notices in name order: Accept takes
        /// 1134-1135 and Cancel 1136-1137, then CompleteCondParamUpdateNtf takes 1138, just ahead
        /// of CompleteConfirm at 1139-1140.
        /// </summary>
        public const int MsgId_QuestAcceptAck = 1134;
        public const int MsgId_QuestAcceptReq = 1135;
        public const int MsgId_QuestCancelAck = 1136;
        public const int MsgId_QuestCancelReq = 1137;
        public const int MsgId_QuestCompleteCondParamUpdateNtf = 1138;
        public const int MsgId_QuestCompleteConfirmAck = 1139;
        public const int MsgId_QuestCompleteConfirmReq = 1140;
        public const int MsgId_QuestCompleteWaitNtf = 1141;
        public const int MsgId_QuestEnvOpenNtf = 1142;
        public const int MsgId_QuestWaitForAcceptListAddNtf = 1143;
        /// <summary>
        /// RemoveFriendReq at 1144 and ReplyAddFriendReq at 1145 are Req constants with no Ack.
        /// Together with AddFriendReq at 1002 and FriendList at 1049-1050, they are the only names
        /// containing Friend, and name order scatters them instead of grouping them.
        /// </summary>
        public const int MsgId_RemoveFriendReq = 1144;
        public const int MsgId_ReplyAddFriendReq = 1145;
        public const int MsgId_SceneCameraAnimationInfoNtf = 1146;
        public const int MsgId_ServerDataSectionUnsyncNtf = 1147;
        /// <summary>
        /// ShipMoveCmdReq at 1148 has no Ack, whereas ShipNavigationCmd right after it has both, at
        /// 1149-1150.
        /// </summary>
        public const int MsgId_ShipMoveCmdReq = 1148;
        public const int MsgId_ShipNavigationCmdAck = 1149;
        public const int MsgId_ShipNavigationCmdReq = 1150;
        public const int MsgId_SignalDelegateScanAck = 1151;
        public const int MsgId_SignalDelegateScanReq = 1152;
        public const int MsgId_SignalManualScanAck = 1153;
        public const int MsgId_SignalManualScanReq = 1154;
        public const int MsgId_SignalPVPScanAck = 1155;
        public const int MsgId_SignalPVPScanReq = 1156;
        /// <summary>
        /// SolarSystemTeleportStartNtf is 1157, but the teleport prepare notice was given 1282 and
        /// its confirm Req 1447, so the ids of this one stem span three batches.
        /// </summary>
        public const int MsgId_SolarSystemTeleportStartNtf = 1157;
        public const int MsgId_SpaceEnterNtf = 1158;
        public const int MsgId_SpaceLeaveOrTeleportNtf = 1159;
        public const int MsgId_SpaceObjectSyncNtf = 1160;
        public const int MsgId_SpaceSelfEnterNtf = 1161;
        public const int MsgId_SpaceSelfTeleportFailNtf = 1162;
        public const int MsgId_SpaceStationEnterNtf = 1163;
        public const int MsgId_SpaceStationLeaveForCelestialAck = 1164;
        public const int MsgId_SpaceStationLeaveForCelestialReq = 1165;
        public const int MsgId_SpaceStationLeaveForQuestAck = 1166;
        public const int MsgId_SpaceStationLeaveForQuestReq = 1167;
        /// <summary>
        /// 1168 and 1169 are skipped after SpaceStationLeaveForQuest, so SpaceStationSelfEnterNtf
        /// takes 1170. Further SpaceStationLeaveFor pairs were given 1205-1208, 1443-1444,
        /// 1766-1767, 1775-1776 and 1936-1937.
        /// </summary>
        public const int MsgId_SpaceStationSelfEnterNtf = 1170;
        public const int MsgId_StationDynamicNpcTalkerStateAck = 1171;
        public const int MsgId_StationDynamicNpcTalkerStateReq = 1172;
        public const int MsgId_StoreItemBatchRemoveAck = 1173;
        public const int MsgId_StoreItemBatchRemoveReq = 1174;
        public const int MsgId_StoreItemBatchSaleAck = 1175;
        public const int MsgId_StoreItemBatchSaleReq = 1176;
        public const int MsgId_StoreItemSingleRemoveAck = 1177;
        public const int MsgId_StoreItemSingleRemoveReq = 1178;
        public const int MsgId_StoreItemSingleSaleAck = 1179;
        public const int MsgId_StoreItemSingleSaleReq = 1180;
        public const int MsgId_TeamCreateAck = 1181;
        public const int MsgId_TeamCreateReq = 1182;
        public const int MsgId_TeamInfoNtf = 1183;
        public const int MsgId_TeamInfoReq = 1184;
        /// <summary>
        /// TeamInviteAck is 1185 and TeamInviteReq is 1189, four apart, because TeamInviteConfirm
        /// at 1186-1187 and TeamInviteNtf at 1188 sort between them; TeamInfo just above reads Ntf
        /// 1183, Req 1184, with no Ack.
        /// </summary>
        public const int MsgId_TeamInviteAck = 1185;
        public const int MsgId_TeamInviteConfirmAck = 1186;
        public const int MsgId_TeamInviteConfirmReq = 1187;
        public const int MsgId_TeamInviteNtf = 1188;
        public const int MsgId_TeamInviteReq = 1189;
        public const int MsgId_TeamLeaveAck = 1190;
        public const int MsgId_TeamLeaveReq = 1191;
        public const int MsgId_TeamMemberAddNtf = 1192;
        public const int MsgId_TeamMemberLeaveNtf = 1193;
        public const int MsgId_TeamMemberSnapShotSyncNtf = 1194;
        public const int MsgId_UserGuideSaveGroup4CompletedAck = 1195;
        public const int MsgId_UserGuideSaveGroup4CompletedReq = 1196;
        /// <summary>
        /// WorldEnter at 1197-1198 closes the name-ordered run; ProtoTypeWorldEnter at 1132-1133 is
        /// a separate pair with its own numbers.
        /// </summary>
        public const int MsgId_WorldEnterAck = 1197;
        public const int MsgId_WorldEnterReq = 1198;
        /// <summary>
        /// 1199 and 1200 hold no constant, and from 1201 on the ids come in later batches. Each
        /// batch is mostly in name order, but the batches are not sorted against one another, which
        /// is why SolarSystemPlayerList at 1201 follows WorldEnter at 1198.
        /// </summary>
        public const int MsgId_SolarSystemPlayerListAck = 1201;
        public const int MsgId_SolarSystemPlayerListReq = 1202;
        /// <summary>
        /// DelegateMissionCancelByPlayer takes 1203-1204, far from the other DelegateMission ids at
        /// 1023-1029, so taking one numeric span does not collect all of a feature's ids.
        /// </summary>
        public const int MsgId_DelegateMissionCancelByPlayerAck = 1203;
        public const int MsgId_DelegateMissionCancelByPlayerReq = 1204;
        public const int MsgId_SpaceStationLeaveForPVPSignalAck = 1205;
        public const int MsgId_SpaceStationLeaveForPVPSignalReq = 1206;
        public const int MsgId_SpaceStationLeaveForTeamMemberAck = 1207;
        public const int MsgId_SpaceStationLeaveForTeamMemberReq = 1208;
        /// <summary>
        /// Each chat channel uses three consecutive ids in the order Ack, Ntf, Req: Local
        /// 1211-1213, Team 1214-1216, SolarSystem 1217-1219, StarField 1220-1222 and Wisper
        /// 1223-1225, so a channel's Req is two above its Ack. Guild chat at 1540-1542 and alliance
        /// chat at 1870-1872 keep the same shape.
        /// </summary>
        public const int MsgId_ChatInLocalAck = 1211;
        public const int MsgId_ChatInLocalNtf = 1212;
        public const int MsgId_ChatInLocalReq = 1213;
        public const int MsgId_ChatInTeamAck = 1214;
        public const int MsgId_ChatInTeamNtf = 1215;
        public const int MsgId_ChatInTeamReq = 1216;
        public const int MsgId_ChatInSolarSystemAck = 1217;
        public const int MsgId_ChatInSolarSystemNtf = 1218;
        public const int MsgId_ChatInSolarSystemReq = 1219;
        public const int MsgId_ChatInStarFieldAck = 1220;
        public const int MsgId_ChatInStarFieldNtf = 1221;
        public const int MsgId_ChatInStarFieldReq = 1222;
        public const int MsgId_ChatInWisperAck = 1223;
        public const int MsgId_ChatInWisperNtf = 1224;
        public const int MsgId_ChatInWisperReq = 1225;
        /// <summary>
        /// 1226 and 1227 are skipped before NpcShopBuyItem at 1228-1229, and 1231 is skipped after
        /// ShipStoreItemInfoSyncNtf at 1230.
        /// </summary>
        public const int MsgId_NpcShopBuyItemAck = 1228;
        public const int MsgId_NpcShopBuyItemReq = 1229;
        public const int MsgId_ShipStoreItemInfoSyncNtf = 1230;
        public const int MsgId_InSpaceShipSingleItemRemoveAck = 1232;
        public const int MsgId_InSpaceShipSingleItemRemoveReq = 1233;
        /// <summary>
        /// 1234 and 1235 are skipped before ShipStoreItemSale at 1236-1237, and nine numbers, 1240
        /// through 1248, are skipped after DSNpcShopInfoNtf at 1239.
        /// </summary>
        public const int MsgId_ShipStoreItemSaleAck = 1236;
        public const int MsgId_ShipStoreItemSaleReq = 1237;
        public const int MsgId_DSFactionInfoNtf = 1238;
        public const int MsgId_DSNpcShopInfoNtf = 1239;
        public const int MsgId_HiredCaptainAddExpByItemAck = 1249;
        public const int MsgId_HiredCaptainAddExpByItemReq = 1250;
        public const int MsgId_HiredCaptainLearnFeatsBookAck = 1251;
        public const int MsgId_HiredCaptainLearnFeatsBookReq = 1252;
        public const int MsgId_HiredCaptainRetireAck = 1253;
        public const int MsgId_HiredCaptainRetireReq = 1254;
        /// <summary>
        /// 1255 and 1256 are skipped before DSPlayerTechNtf at 1257; the TechUpgrade ids that share
        /// its topic come later, at 1301-1311.
        /// </summary>
        public const int MsgId_DSPlayerTechNtf = 1257;
        public const int MsgId_RedeployCancleAck = 1258;
        public const int MsgId_RedeployCancleReq = 1259;
        public const int MsgId_RedeployConfirmAck = 1260;
        public const int MsgId_RedeployConfirmReq = 1261;
        /// <summary>
        /// RedeploySpeedUpAck at 1262 and RedeploySpeedUpReq at 1265 are three apart because the
        /// SpeedUpByRealMoney pair sorts between them, at 1263-1264. The same nesting holds for
        /// ProductionLine at 1295-1298, TechUpgrade at 1306-1309 and DrivingLicenseUpgrade at
        /// 1354-1357.
        /// </summary>
        public const int MsgId_RedeploySpeedUpAck = 1262;
        public const int MsgId_RedeploySpeedUpByRealMoneyAck = 1263;
        public const int MsgId_RedeploySpeedUpByRealMoneyReq = 1264;
        public const int MsgId_RedeploySpeedUpReq = 1265;
        /// <summary>
        /// Redploy sorts after every Redeploy name, so this Start pair comes last at 1266-1267,
        /// after the Redeploy pairs at 1258-1265.
        /// </summary>
        public const int MsgId_RedployStartAck = 1266;
        public const int MsgId_RedployStartReq = 1267;
        /// <summary>
        /// Fourteen numbers, 1268 through 1281, hold no constant before
        /// SolarSystemTeleportPrepareNtf takes 1282.
        /// </summary>
        public const int MsgId_SolarSystemTeleportPrepareNtf = 1282;
        /// <summary>
        /// This GM batch is not in name order: GMServerAccountInfoAck is 1283 but its Req is 1289,
        /// six above, with the PlayerInfoQuery pair and the GMClient ids in between, so a Req
        /// cannot be found from its Ack by offset here.
        /// </summary>
        public const int MsgId_GMServerAccountInfoAck = 1283;
        public const int MsgId_GMServerPlayerInfoQueryAck = 1284;
        public const int MsgId_GMServerPlayerInfoQueryReq = 1285;
        public const int MsgId_GMClientPropertiesValueNtf = 1286;
        public const int MsgId_GMClientProtocolAck = 1287;
        public const int MsgId_GMClientProtocolReq = 1288;
        public const int MsgId_GMServerAccountInfoReq = 1289;
        /// <summary>
        /// DSPlayerProduceNtf at 1290 is followed by the ProductionLine pairs at 1291-1300, which
        /// are in name order: Cancel, CompleteConfirm, SpeedUp with its ByRealMoney pair nested
        /// inside, then Start.
        /// </summary>
        public const int MsgId_DSPlayerProduceNtf = 1290;
        public const int MsgId_ProductionLineCancelAck = 1291;
        public const int MsgId_ProductionLineCancelReq = 1292;
        public const int MsgId_ProductionLineCompleteConfirmAck = 1293;
        public const int MsgId_ProductionLineCompleteConfirmReq = 1294;
        public const int MsgId_ProductionLineSpeedUpAck = 1295;
        public const int MsgId_ProductionLineSpeedUpByRealMoneyAck = 1296;
        public const int MsgId_ProductionLineSpeedUpByRealMoneyReq = 1297;
        public const int MsgId_ProductionLineSpeedUpReq = 1298;
        public const int MsgId_ProductionLineStartAck = 1299;
        public const int MsgId_ProductionLineStartReq = 1300;
        public const int MsgId_TechUpgradeByRealMoneyAck = 1301;
        public const int MsgId_TechUpgradeByRealMoneyReq = 1302;
        public const int MsgId_TechUpgradeCancelAck = 1303;
        public const int MsgId_TechUpgradeCancelReq = 1304;
        /// <summary>
        /// TechUpgradeNtf takes 1305 between Cancel at 1303-1304 and SpeedUp at 1306, because Ntf
        /// sorts after Cancel and before SpeedUp.
        /// </summary>
        public const int MsgId_TechUpgradeNtf = 1305;
        public const int MsgId_TechUpgradeSpeedUpAck = 1306;
        public const int MsgId_TechUpgradeSpeedUpByRealMoneyAck = 1307;
        public const int MsgId_TechUpgradeSpeedUpByRealMoneyReq = 1308;
        public const int MsgId_TechUpgradeSpeedUpReq = 1309;
        public const int MsgId_TechUpgradeStartAck = 1310;
        public const int MsgId_TechUpgradeStartReq = 1311;
        /// <summary>
        /// 1312 is skipped before ConfigDataMD5Ntf at 1313, which is followed by the ship custom
        /// template ids at 1314-1322.
        /// </summary>
        public const int MsgId_ConfigDataMD5Ntf = 1313;
        public const int MsgId_DSShipCustomTemplateNtf = 1314;
        public const int MsgId_ShipCustomTemplateAddAck = 1315;
        public const int MsgId_ShipCustomTemplateAddReq = 1316;
        public const int MsgId_ShipCustomTemplateApplyAck = 1317;
        public const int MsgId_ShipCustomTemplateApplyReq = 1318;
        public const int MsgId_ShipCustomTemplateRemoveAck = 1319;
        public const int MsgId_ShipCustomTemplateRemoveReq = 1320;
        public const int MsgId_ShipCustomTemplateUpdateAck = 1321;
        public const int MsgId_ShipCustomTemplateUpdateReq = 1322;
        public const int MsgId_HiredCaptainWingManSetAck = 1323;
        public const int MsgId_HiredCaptainWingManSetReq = 1324;
        public const int MsgId_GMServerMailSendAck = 1325;
        public const int MsgId_GMServerMailSendReq = 1326;
        public const int MsgId_GMServerPlayerInfoRemoveAck = 1327;
        public const int MsgId_GMServerPlayerInfoRemoveReq = 1328;
        public const int MsgId_FightWingShipDisableAck = 1329;
        public const int MsgId_FightWingShipDisableReq = 1330;
        public const int MsgId_FightWingShipEableAck = 1331;
        public const int MsgId_FightWingShipEableReq = 1332;
        /// <summary>
        /// DSKillRecordInfoNtf at 1333 and KillRecordInfoNtf at 1334 differ in name only by the DS
        /// prefix. They must keep distinct numbers, since _idDic holds one Type per id.
        /// </summary>
        public const int MsgId_DSKillRecordInfoNtf = 1333;
        public const int MsgId_KillRecordInfoNtf = 1334;
        public const int MsgId_DSPlayerPVPInfoNtf = 1335;
        public const int MsgId_GMServerPlayerInfoModifyAck = 1336;
        public const int MsgId_GMServerPlayerInfoModifyReq = 1337;
        public const int MsgId_GMServerPlayerBanAck = 1338;
        public const int MsgId_GMServerPlayerBanReq = 1339;
        /// <summary>
        /// 1340 through 1343 are skipped between GMServerPlayerBan and GMServerPlayerKick.
        /// </summary>
        public const int MsgId_GMServerPlayerKickAck = 1344;
        public const int MsgId_GMServerPlayerKickReq = 1345;
        public const int MsgId_GMServerStoreItemQueryAck = 1346;
        public const int MsgId_GMServerStoreItemQueryReq = 1347;
        public const int MsgId_DrivingLicenseGetRewardAck = 1348;
        public const int MsgId_DrivingLicenseGetRewardReq = 1349;
        public const int MsgId_DrivingLicenseUpgradeByRealMoneyAck = 1350;
        public const int MsgId_DrivingLicenseUpgradeByRealMoneyReq = 1351;
        public const int MsgId_DrivingLicenseUpgradeCancelAck = 1352;
        public const int MsgId_DrivingLicenseUpgradeCancelReq = 1353;
        public const int MsgId_DrivingLicenseUpgradeSpeedUpAck = 1354;
        public const int MsgId_DrivingLicenseUpgradeSpeedUpByRealMoneyAck = 1355;
        public const int MsgId_DrivingLicenseUpgradeSpeedUpByRealMoneyReq = 1356;
        public const int MsgId_DrivingLicenseUpgradeSpeedUpReq = 1357;
        public const int MsgId_DrivingLicenseUpgradeStartAck = 1358;
        public const int MsgId_DrivingLicenseUpgradeStartReq = 1359;
        public const int MsgId_DSPlayerDrivingLicenseInfoNtf = 1360;
        public const int MsgId_FactionCreditModifyNtf = 1361;
        public const int MsgId_DrivingLicenseUpgradeNtf = 1362;
        /// <summary>
        /// The crack ids at 1363-1372 are five pairs in name order; DSPlayerCrackInfoNtf at 1373
        /// and CrackCompleteNtf at 1374 follow them out of name order, and 1375 then holds no
        /// constant.
        /// </summary>
        public const int MsgId_CrackedBoxGetRewardAck = 1363;
        public const int MsgId_CrackedBoxGetRewardReq = 1364;
        public const int MsgId_CrackQueueAddBoxAck = 1365;
        public const int MsgId_CrackQueueAddBoxReq = 1366;
        public const int MsgId_CrackQueueRemoveBoxAck = 1367;
        public const int MsgId_CrackQueueRemoveBoxReq = 1368;
        public const int MsgId_CrackSlotExtendAck = 1369;
        public const int MsgId_CrackSlotExtendReq = 1370;
        public const int MsgId_CrackSpeedUpByRealMoneyAck = 1371;
        public const int MsgId_CrackSpeedUpByRealMoneyReq = 1372;
        public const int MsgId_DSPlayerCrackInfoNtf = 1373;
        public const int MsgId_CrackCompleteNtf = 1374;
        public const int MsgId_ResetCharactorInfoAck = 1376;
        public const int MsgId_ResetCharactorInfoReq = 1377;
        public const int MsgId_SceneRelativeQuestBindNtf = 1378;
        public const int MsgId_HiredCaptainWingManReturnNtf = 1379;
        public const int MsgId_SceneJumpForbiddenNtf = 1380;
        public const int MsgId_SceneFadeInNtf = 1381;
        public const int MsgId_SceneFadeOutNtf = 1382;
        public const int MsgId_PlayerPVPInfoUpdateNtf = 1383;
        public const int MsgId_InSpaceErrorCodeNtf = 1384;
        public const int MsgId_HangarShipTransformAllQuestItemForStationEnterNtf = 1385;
        public const int MsgId_HangarShipTransformAllQuestItemForStationLeaveNtf = 1386;
        public const int MsgId_SceneLeaveRequestNtf = 1387;
        public const int MsgId_QuestFailNtf = 1388;
        public const int MsgId_InSpaceSceneProcessBarNtf = 1389;
        public const int MsgId_GlobalSceneAddNtf = 1390;
        public const int MsgId_GlobalSceneRemoveNtf = 1391;
        public const int MsgId_GlobalSceneSyncNtf = 1392;
        public const int MsgId_ActivityVitalityGetRewardAck = 1393;
        public const int MsgId_ActivityVitalityGetRewardReq = 1394;
        public const int MsgId_DSPlayerActivityNtf = 1395;
        public const int MsgId_ActivityInfoNtf = 1396;
        public const int MsgId_PlayerActivityInfoNtf = 1397;
        public const int MsgId_NpcShopDailyRefreshNtf = 1398;
        public const int MsgId_CelestialAnimEffectNtf = 1399;
        /// <summary>
        /// InSpaceSimpleNpcDailogEndReq at 1400 sits below its Ntf at 1401 because EndReq sorts
        /// before Ntf; no Ack shares the stem.
        /// </summary>
        public const int MsgId_InSpaceSimpleNpcDailogEndReq = 1400;
        public const int MsgId_InSpaceSimpleNpcDailogNtf = 1401;
        public const int MsgId_InSpaceBackgroundRoomCloseNtf = 1402;
        public const int MsgId_InSpaceBackgroundRoomOpenNtf = 1403;
        public const int MsgId_InSpaceSceneProcessBarUpdateNtf = 1404;
        public const int MsgId_StarFieldWormholeGateInfoAck = 1405;
        public const int MsgId_StarFieldWormholeGateInfoReq = 1406;
        public const int MsgId_DSFunctionOpenStateNtf = 1407;
        public const int MsgId_FunctionOpenStateUpdateAck = 1408;
        public const int MsgId_FunctionOpenStateUpdateReq = 1409;
        public const int MsgId_SceneCameraAnimationEndReq = 1410;
        public const int MsgId_RedeployInCurrSpaceStationNtf = 1411;
        public const int MsgId_SceneCameraControlNtf = 1412;
        public const int MsgId_SceneFullScreenEffectNtf = 1413;
        public const int MsgId_StoreItemUpdateNtf = 1414;
        public const int MsgId_UserGuideStartNtf = 1415;
        /// <summary>
        /// 1416 is skipped before StarFieldInfectInfo at 1417-1418, and 1419 is skipped after it.
        /// </summary>
        public const int MsgId_StarFieldInfectInfoAck = 1417;
        public const int MsgId_StarFieldInfectInfoReq = 1418;
        /// <summary>
        /// One Ack, 1420, stands with three Req constants at 1421-1423, and a fourth,
        /// ChatVoiceContentInGuildReq, was given 1543; no other Ack carries the ChatVoiceContent
        /// stem, so the four Req names share this single Ack by name.
        /// </summary>
        public const int MsgId_ChatVoiceContentAck = 1420;
        public const int MsgId_ChatVoiceContentInLocalReq = 1421;
        public const int MsgId_ChatVoiceContentInSolarSystemReq = 1422;
        public const int MsgId_ChatVoiceContentInStarFieldReq = 1423;
        public const int MsgId_SystemAnnouncementNtf = 1424;
        /// <summary>
        /// 1425 and 1426 are skipped after SystemAnnouncementNtf at 1424.
        /// </summary>
        public const int MsgId_DevelopmentProjectStartAck = 1427;
        public const int MsgId_DevelopmentProjectStartReq = 1428;
        public const int MsgId_DSPlayerDevelopmentInfoNtf = 1429;
        public const int MsgId_DrivingAssessmentStartAck = 1430;
        public const int MsgId_DrivingAssessmentStartReq = 1431;
        /// <summary>
        /// 1432 is skipped before NavigationInfoNtf at 1433.
        /// </summary>
        public const int MsgId_NavigationInfoNtf = 1433;
        public const int MsgId_NavigationStopAck = 1434;
        public const int MsgId_NavigationStopReq = 1435;
        /// <summary>
        /// ChapterQuestCutsceneEndReq at 1436 sits below StartNtf at 1437 because End sorts before
        /// Start; neither has an Ack.
        /// </summary>
        public const int MsgId_ChapterQuestCutsceneEndReq = 1436;
        public const int MsgId_ChapterQuestCutsceneStartNtf = 1437;
        public const int MsgId_RankingListInfoQueryAck = 1438;
        public const int MsgId_RankingListInfoQueryReq = 1439;
        public const int MsgId_NpcInteractionTeleportConfirmInfoNtf = 1440;
        public const int MsgId_NpcInteractionTeleportConfirmReq = 1441;
        public const int MsgId_SolarSystemInfectNtf = 1442;
        public const int MsgId_SpaceStationLeaveForPVPInvadeRescueAck = 1443;
        public const int MsgId_SpaceStationLeaveForPVPInvadeRescueReq = 1444;
        public const int MsgId_HangarShipTransformItemToForStationEnterAck = 1445;
        public const int MsgId_HangarShipTransformItemToForStationEnterReq = 1446;
        /// <summary>
        /// SolarSystemTeleportPrepareConfirmReq at 1447 has no Ack; the prepare notice it goes with
        /// by name is 1282.
        /// </summary>
        public const int MsgId_SolarSystemTeleportPrepareConfirmReq = 1447;
        public const int MsgId_GMClientShipValueNtf = 1448;
        public const int MsgId_GMServerInGameGMCmdSendAck = 1449;
        public const int MsgId_GMServerInGameGMCmdSendReq = 1450;
        public const int MsgId_StarFieldSolarSystemInfectInfoAck = 1451;
        public const int MsgId_StarFieldSolarSystemInfectInfoReq = 1452;
        public const int MsgId_EmergencySignalAddNtf = 1453;
        public const int MsgId_QuestGMSetUnaccept2CompleteNtf = 1454;
        public const int MsgId_StoreItemUseAck = 1455;
        public const int MsgId_StoreItemUseReq = 1456;
        public const int MsgId_InSpaceWormholeEnvBufChangeByLevelNtf = 1457;
        public const int MsgId_SignalRemoveNtf = 1458;
        public const int MsgId_ClientAppPauseNtf = 1459;
        public const int MsgId_ClientAppResumeNtf = 1460;
        public const int MsgId_GMServerAllServerAnnouncementSendAck = 1461;
        public const int MsgId_GMServerAllServerAnnouncementSendReq = 1462;
        public const int MsgId_FunctionOpenAnimationEndAck = 1463;
        public const int MsgId_FunctionOpenAnimationEndReq = 1464;
        public const int MsgId_PlayerCurrencyInfoNtf = 1465;
        /// <summary>
        /// 1466 and 1467 are skipped, and this pair reverses the usual placement:
        /// HangarShipSetAmmoReq is 1468 and its Ack is 1469, so code that expects Req = Ack + 1
        /// would pick the wrong message here.
        /// </summary>
        public const int MsgId_HangarShipSetAmmoReq = 1468;
        public const int MsgId_HangarShipSetAmmoAck = 1469;
        public const int MsgId_StarFieldPoolCountInfoAck = 1470;
        public const int MsgId_StarFieldPoolCountInfoReq = 1471;
        public const int MsgId_StarFieldSolarSystemPoolCountInfoAck = 1472;
        public const int MsgId_StarFieldSolarSystemPoolCountInfoReq = 1473;
        /// <summary>
        /// The auction ids at 1474-1485 are six pairs in name order, from Buy to UnShelve. 1486 is
        /// then skipped, and PlayerAuctionItemUpdateNtf takes 1487, ahead of the QueryByIdList pair
        /// at 1488-1489.
        /// </summary>
        public const int MsgId_AuctionItemBuyAck = 1474;
        public const int MsgId_AuctionItemBuyReq = 1475;
        public const int MsgId_AuctionItemCallBackAck = 1476;
        public const int MsgId_AuctionItemCallBackReq = 1477;
        public const int MsgId_AuctionItemInfoAck = 1478;
        public const int MsgId_AuctionItemInfoReq = 1479;
        public const int MsgId_AuctionItemOnShelveAck = 1480;
        public const int MsgId_AuctionItemOnShelveReq = 1481;
        public const int MsgId_AuctionItemTypeListAck = 1482;
        public const int MsgId_AuctionItemTypeListReq = 1483;
        public const int MsgId_AuctionItemUnShelveAck = 1484;
        public const int MsgId_AuctionItemUnShelveReq = 1485;
        public const int MsgId_PlayerAuctionItemUpdateNtf = 1487;
        public const int MsgId_AuctionItemQueryByIdListAck = 1488;
        public const int MsgId_AuctionItemQueryByIdListReq = 1489;
        public const int MsgId_FreezingItemTimeOutConfirmAck = 1490;
        public const int MsgId_FreezingItemTimeOutConfirmReq = 1491;
        public const int MsgId_PlayerFreezingItemListInfoNtf = 1492;
        /// <summary>
        /// QuestPuzzleGameCompelteReq is 1493, but its Ack was given 1532, thirty-nine above.
        /// </summary>
        public const int MsgId_QuestPuzzleGameCompelteReq = 1493;
        public const int MsgId_PlayerAuctionItemAck = 1494;
        public const int MsgId_PlayerAuctionItemReq = 1495;
        /// <summary>
        /// QuestRetryOnFail is another reversed pair: Req 1496, Ack 1497.
        /// </summary>
        public const int MsgId_QuestRetryOnFailReq = 1496;
        public const int MsgId_QuestRetryOnFailAck = 1497;
        /// <summary>
        /// The guild ids from 1498 to 1525 follow name order from GuildCreate to GuildSearch, so
        /// Diplomacy reads Ack 1500, Ntf 1501, Req 1502. GuildJoin, by contrast, is spread over
        /// 1503, 1508 and 1509, because the JoinApply pairs sort inside it.
        /// </summary>
        public const int MsgId_GuildCreateAck = 1498;
        public const int MsgId_GuildCreateReq = 1499;
        public const int MsgId_GuildDiplomacyUpdateAck = 1500;
        public const int MsgId_GuildDiplomacyUpdateNtf = 1501;
        public const int MsgId_GuildDiplomacyUpdateReq = 1502;
        public const int MsgId_GuildJoinAck = 1503;
        public const int MsgId_GuildJoinApplyConfirmAck = 1504;
        public const int MsgId_GuildJoinApplyConfirmReq = 1505;
        public const int MsgId_GuildJoinApplyListAck = 1506;
        public const int MsgId_GuildJoinApplyListReq = 1507;
        public const int MsgId_GuildJoinNtf = 1508;
        public const int MsgId_GuildJoinReq = 1509;
        public const int MsgId_GuildLeaveAck = 1510;
        public const int MsgId_GuildLeaveNtf = 1511;
        public const int MsgId_GuildLeaveReq = 1512;
        public const int MsgId_GuildMainPanelInfoAck = 1513;
        public const int MsgId_GuildMainPanelInfoReq = 1514;
        public const int MsgId_GuildMemberJobUpdateAck = 1515;
        public const int MsgId_GuildMemberJobUpdateNtf = 1516;
        public const int MsgId_GuildMemberJobUpdateReq = 1517;
        public const int MsgId_GuildMemberListInfoAck = 1518;
        public const int MsgId_GuildMemberListInfoReq = 1519;
        public const int MsgId_GuildMemberRemoveAck = 1520;
        public const int MsgId_GuildMemberRemoveReq = 1521;
        public const int MsgId_GuildSearch4JoinAck = 1522;
        public const int MsgId_GuildSearch4JoinReq = 1523;
        public const int MsgId_GuildSearchAck = 1524;
        public const int MsgId_GuildSearchReq = 1525;
        public const int MsgId_IFFSetTarget2EnemyAck = 1526;
        public const int MsgId_IFFSetTarget2EnemyReq = 1527;
        public const int MsgId_PlayerSearchAck = 1528;
        public const int MsgId_PlayerSearchReq = 1529;
        public const int MsgId_CharChipUnSetAck = 1530;
        public const int MsgId_CharChipUnSetReq = 1531;
        public const int MsgId_QuestPuzzleGameCompelteAck = 1532;
        /// <summary>
        /// GuildChangeBasicInfo is Ack 1533, Req 1534, Ntf 1535, whereas GuildChangeNameAndCode
        /// right after is Ack 1536, Ntf 1537, Req 1538, so even neighbouring triples place the Ntf
        /// differently.
        /// </summary>
        public const int MsgId_GuildChangeBasicInfoAck = 1533;
        public const int MsgId_GuildChangeBasicInfoReq = 1534;
        public const int MsgId_GuildChangeBasicInfoNtf = 1535;
        public const int MsgId_GuildChangeNameAndCodeAck = 1536;
        public const int MsgId_GuildChangeNameAndCodeNtf = 1537;
        public const int MsgId_GuildChangeNameAndCodeReq = 1538;
        public const int MsgId_GuildSelfInfoNtf = 1539;
        public const int MsgId_ChatInGuildAck = 1540;
        public const int MsgId_ChatInGuildNtf = 1541;
        public const int MsgId_ChatInGuildReq = 1542;
        public const int MsgId_ChatVoiceContentInGuildReq = 1543;
        public const int MsgId_GuildDiplomacyDetailInfoAck = 1544;
        public const int MsgId_GuildDiplomacyDetailInfoReq = 1545;
        public const int MsgId_GuildMailSendAck = 1546;
        public const int MsgId_GuildMailSendReq = 1547;
        public const int MsgId_GuildDismissStartAck = 1548;
        public const int MsgId_GuildDismissStartReq = 1549;
        public const int MsgId_GuildDismissAbortAck = 1550;
        public const int MsgId_GuildDismissAbortReq = 1551;
        public const int MsgId_DSPlayerDiplomacyInfoNtf = 1552;
        public const int MsgId_PlayerDiplomacyDetailInfoAck = 1553;
        public const int MsgId_PlayerDiplomacyDetailInfoReq = 1554;
        public const int MsgId_PlayerDiplomacyUpdateAck = 1555;
        public const int MsgId_PlayerDiplomacyUpdateReq = 1556;
        /// <summary>
        /// 1557 is skipped before GuildBaseSolarSystemSet at 1558-1559.
        /// </summary>
        public const int MsgId_GuildBaseSolarSystemSetAck = 1558;
        public const int MsgId_GuildBaseSolarSystemSetReq = 1559;
        public const int MsgId_ChatBannedNtf = 1560;
        public const int MsgId_DSChatNtf = 1561;
        public const int MsgId_ShipStoreItemUseAck = 1562;
        public const int MsgId_ShipStoreItemUseReq = 1563;
        public const int MsgId_GuildMemberInvadedEndNtf = 1564;
        public const int MsgId_GuildMemberInvadedStartNtf = 1565;
        public const int MsgId_DSPVPInvadeRescueInfoNtf = 1566;
        /// <summary>
        /// 1567 and 1568 are skipped before ExchangeGiftCDKey at 1569-1570, and 1571 is skipped
        /// after it.
        /// </summary>
        public const int MsgId_ExchangeGiftCDKeyAck = 1569;
        public const int MsgId_ExchangeGiftCDKeyReq = 1570;
        public const int MsgId_UserGuideStepCompletedNtf = 1572;
        public const int MsgId_ShipCurrencyInfoSyncNtf = 1573;
        public const int MsgId_GuildMessageDeleteAck = 1574;
        public const int MsgId_GuildMessageDeleteReq = 1575;
        public const int MsgId_GuildMessageGetAck = 1576;
        public const int MsgId_GuildMessageGetReq = 1577;
        public const int MsgId_GuildMessageWriteAck = 1578;
        public const int MsgId_GuildMessageWriteReq = 1579;
        public const int MsgId_GuildStaffingLogListAck = 1580;
        public const int MsgId_GuildStaffingLogListReq = 1581;
        public const int MsgId_GuildLogoSetAck = 1582;
        public const int MsgId_GuildLogoSetReq = 1583;
        public const int MsgId_GuildLogoInfoNtf = 1584;
        public const int MsgId_GuildLeaderTransferAbortAck = 1585;
        public const int MsgId_GuildLeaderTransferAbortReq = 1586;
        /// <summary>
        /// MailGetAllMail takes 1587-1588, well away from the other mail pairs at 1103-1111 and
        /// from DSMailNtf at 1034.
        /// </summary>
        public const int MsgId_MailGetAllMailAck = 1587;
        public const int MsgId_MailGetAllMailReq = 1588;
        public const int MsgId_CharChipSchemeSwithAck = 1589;
        public const int MsgId_CharChipSchemeSwithReq = 1590;
        public const int MsgId_CharChipSchemeUnlockAck = 1591;
        public const int MsgId_CharChipSchemeUnlockReq = 1592;
        /// <summary>
        /// AllianceSearch at 1593-1594 is followed by a hole from 1595 to 1600; the other alliance
        /// pairs start at 1833.
        /// </summary>
        public const int MsgId_AllianceSearchAck = 1593;
        public const int MsgId_AllianceSearchReq = 1594;
        /// <summary>
        /// GuildItemStoreInfo uses Ack 1601, Req 1602, Ntf 1603, putting the Ntf after the Req,
        /// unlike the Ack, Ntf, Req order of the chat triples.
        /// </summary>
        public const int MsgId_GuildItemStoreInfoAck = 1601;
        public const int MsgId_GuildItemStoreInfoReq = 1602;
        public const int MsgId_GuildItemStoreInfoNtf = 1603;
        public const int MsgId_GuildActionDeleteAck = 1604;
        public const int MsgId_GuildActionDeleteReq = 1605;
        public const int MsgId_GuildActionInfoAck = 1606;
        public const int MsgId_GuildActionInfoReq = 1607;
        public const int MsgId_GuildActionCreateAck = 1608;
        public const int MsgId_GuildActionCreateReq = 1609;
        public const int MsgId_GuildStoreItemUpdateNtf = 1610;
        /// <summary>
        /// 1611 and 1612 are skipped before GuildPurchaseOrderList at 1613-1614; the create, modify
        /// and cancel purchase order pairs come later, at 1645-1650, and commit-for-sale at
        /// 1815-1816.
        /// </summary>
        public const int MsgId_GuildPurchaseOrderListAck = 1613;
        public const int MsgId_GuildPurchaseOrderListReq = 1614;
        public const int MsgId_GuildWalletAnnouncementSetAck = 1615;
        public const int MsgId_GuildWalletAnnouncementSetReq = 1616;
        public const int MsgId_GuildWalletInfoAck = 1617;
        public const int MsgId_GuildWalletInfoReq = 1618;
        public const int MsgId_ScanProbeUpdateNtf = 1619;
        public const int MsgId_GuildCurrencyLogInfoAck = 1620;
        public const int MsgId_GuildCurrencyLogInfoReq = 1621;
        public const int MsgId_GuildDonateTradeMoneyAck = 1622;
        public const int MsgId_GuildDonateTradeMoneyReq = 1623;
        public const int MsgId_SolarSystemFlourishValueAck = 1624;
        public const int MsgId_SolarSystemFlourishValueReq = 1625;
        public const int MsgId_GuildBuildingDeployUpgradeAck = 1626;
        public const int MsgId_GuildBuildingDeployUpgradeReq = 1627;
        public const int MsgId_GuildBuildingRecycleAck = 1628;
        public const int MsgId_GuildBuildingRecycleReq = 1629;
        public const int MsgId_GuildSolarSystemInfoAck = 1630;
        public const int MsgId_GuildSolarSystemInfoReq = 1631;
        public const int MsgId_GetGuildProductionInfoAck = 1632;
        public const int MsgId_GetGuildProductionInfoReq = 1633;
        public const int MsgId_GuildProductionLineCancelAck = 1634;
        public const int MsgId_GuildProductionLineCancelReq = 1635;
        public const int MsgId_GuildProductionLineCompleteConfirmAck = 1636;
        public const int MsgId_GuildProductionLineCompleteConfirmReq = 1637;
        public const int MsgId_GuildProductionLineDestroiedNtf = 1638;
        public const int MsgId_GuildProductionLineSpeedUpByGuildBindMoneyAck = 1639;
        public const int MsgId_GuildProductionLineSpeedUpByGuildBindMoneyReq = 1640;
        public const int MsgId_GuildProductionLineStartAck = 1641;
        public const int MsgId_GuildProductionLineStartReq = 1642;
        public const int MsgId_BlackMarketBuyItemAck = 1643;
        public const int MsgId_BlackMarketBuyItemReq = 1644;
        public const int MsgId_GuildPurchaseOrderCancelAck = 1645;
        public const int MsgId_GuildPurchaseOrderCancelReq = 1646;
        public const int MsgId_GuildPurchaseOrderCreateAck = 1647;
        public const int MsgId_GuildPurchaseOrderCreateReq = 1648;
        public const int MsgId_GuildPurchaseOrderModifyAck = 1649;
        public const int MsgId_GuildPurchaseOrderModifyReq = 1650;
        /// <summary>
        /// Twelve numbers, 1651 through 1662, hold no constant before GuildOccupiedSolarSystemInfo
        /// at 1663-1664; 1665-1666 and 1669-1670 are skipped after it and after
        /// GuildBuildingBattleStart.
        /// </summary>
        public const int MsgId_GuildOccupiedSolarSystemInfoAck = 1663;
        public const int MsgId_GuildOccupiedSolarSystemInfoReq = 1664;
        public const int MsgId_GuildBuildingBattleStartAck = 1667;
        public const int MsgId_GuildBuildingBattleStartReq = 1668;
        public const int MsgId_GuildCompensationCloseAck = 1671;
        public const int MsgId_GuildCompensationCloseReq = 1672;
        public const int MsgId_GuildCompensationCreateAck = 1673;
        public const int MsgId_GuildCompensationCreateReq = 1674;
        public const int MsgId_GuildCompensationDonateAck = 1675;
        public const int MsgId_GuildCompensationDonateReq = 1676;
        /// <summary>
        /// 1677 and 1678 are skipped before GuildCompensationList at 1679-1680.
        /// </summary>
        public const int MsgId_GuildCompensationListAck = 1679;
        public const int MsgId_GuildCompensationListReq = 1680;
        public const int MsgId_GuildSolarSystemDelegateMissionRewardMultiAck = 1681;
        public const int MsgId_GuildSolarSystemDelegateMissionRewardMultiReq = 1682;
        /// <summary>
        /// GuildCompensation nests its Confirm pair between its own Ack and Req: Ack 1683,
        /// ConfirmAck 1684, ConfirmReq 1685, Req 1686, so the plain Req is three above the plain
        /// Ack.
        /// </summary>
        public const int MsgId_GuildCompensationAck = 1683;
        public const int MsgId_GuildCompensationConfirmAck = 1684;
        public const int MsgId_GuildCompensationConfirmReq = 1685;
        public const int MsgId_GuildCompensationReq = 1686;
        /// <summary>
        /// The guild fleet pairs fill 1687-1712 without a hole, thirteen pairs in name order from
        /// Create to TransferPosition; their notices have separate numbers, at 1759-1765 and
        /// 1795-1796.
        /// </summary>
        public const int MsgId_GuildFleetCreateAck = 1687;
        public const int MsgId_GuildFleetCreateReq = 1688;
        public const int MsgId_GuildFleetDetailInfoAck = 1689;
        public const int MsgId_GuildFleetDetailInfoReq = 1690;
        public const int MsgId_GuildFleetDismissAck = 1691;
        public const int MsgId_GuildFleetDismissReq = 1692;
        public const int MsgId_GuildFleetKickOutAck = 1693;
        public const int MsgId_GuildFleetKickOutReq = 1694;
        public const int MsgId_GuildFleetListSimpleInfoAck = 1695;
        public const int MsgId_GuildFleetListSimpleInfoReq = 1696;
        public const int MsgId_GuildFleetMemberJoinAck = 1697;
        public const int MsgId_GuildFleetMemberJoinReq = 1698;
        public const int MsgId_GuildFleetMemberLeaveAck = 1699;
        public const int MsgId_GuildFleetMemberLeaveReq = 1700;
        public const int MsgId_GuildFleetMemberRetireAck = 1701;
        public const int MsgId_GuildFleetMemberRetireReq = 1702;
        public const int MsgId_GuildFleetRenameAck = 1703;
        public const int MsgId_GuildFleetRenameReq = 1704;
        public const int MsgId_GuildFleetSetCommanderAck = 1705;
        public const int MsgId_GuildFleetSetCommanderReq = 1706;
        public const int MsgId_GuildFleetSetFormationTypeAck = 1707;
        public const int MsgId_GuildFleetSetFormationTypeReq = 1708;
        public const int MsgId_GuildFleetSetInternalPositionsAck = 1709;
        public const int MsgId_GuildFleetSetInternalPositionsReq = 1710;
        public const int MsgId_GuildFleetTransferPositionAck = 1711;
        public const int MsgId_GuildFleetTransferPositionReq = 1712;
        /// <summary>
        /// 1713 through 1718 are skipped before GuildSovereignBattleStart at 1719-1720, and 1722 is
        /// skipped after SpaceSceneExtraDataNtf.
        /// </summary>
        public const int MsgId_GuildSovereignBattleStartAck = 1719;
        public const int MsgId_GuildSovereignBattleStartReq = 1720;
        public const int MsgId_SpaceSceneExtraDataNtf = 1721;
        public const int MsgId_GuildFleetSetAllowToJoinFleetManualAck = 1723;
        public const int MsgId_GuildFleetSetAllowToJoinFleetManualReq = 1724;
        public const int MsgId_KillRecordCompensationUpdateNtf = 1725;
        public const int MsgId_GuildBattleReportInfoAck = 1726;
        public const int MsgId_GuildBattleReportInfoReq = 1727;
        public const int MsgId_GuildBattleSimpleReportInfoAck = 1728;
        public const int MsgId_GuildBattleSimpleReportInfoReq = 1729;
        /// <summary>
        /// GuildCompensationSetAuto reads Ack 1730, Ntf 1731, Req 1732, the same Ack, Ntf, Req
        /// shape as the chat triples.
        /// </summary>
        public const int MsgId_GuildCompensationSetAutoAck = 1730;
        public const int MsgId_GuildCompensationSetAutoNtf = 1731;
        public const int MsgId_GuildCompensationSetAutoReq = 1732;
        public const int MsgId_GuildActionCompletedOrFailedNtf = 1733;
        public const int MsgId_GuildSentryProbeUseAck = 1734;
        public const int MsgId_GuildSentryProbeUseReq = 1735;
        public const int MsgId_GuildFleetSetFormationActiveAck = 1736;
        public const int MsgId_GuildFleetSetFormationActiveReq = 1737;
        public const int MsgId_GuildBattleDeclareCostAck = 1738;
        public const int MsgId_GuildBattleDeclareCostReq = 1739;
        public const int MsgId_GuildCurrencyInfoAck = 1740;
        public const int MsgId_GuildCurrencyInfoReq = 1741;
        public const int MsgId_GuildCurrStarfieldGuildBattleInfoAck = 1742;
        public const int MsgId_GuildCurrStarfieldGuildBattleInfoReq = 1743;
        public const int MsgId_GuildActionInfoUpdateAck = 1744;
        public const int MsgId_GuildActionInfoUpdateReq = 1745;
        public const int MsgId_GuildFleetMembersJumpingAck = 1746;
        public const int MsgId_GuildFleetMembersJumpingReq = 1747;
        public const int MsgId_GuildFleetMembersUseStargateAck = 1748;
        public const int MsgId_GuildFleetMembersUseStargateReq = 1749;
        /// <summary>
        /// 1750 through 1752 are skipped. GuildFleetProtectTargetReq takes 1753 with no Ack, and
        /// its Ntf is 1755; FireFocusTarget has its Ntf at 1754, but its Req is far off at 1797.
        /// </summary>
        public const int MsgId_GuildFleetProtectTargetReq = 1753;
        public const int MsgId_GuildFleetFireFocusTargetNtf = 1754;
        public const int MsgId_GuildFleetProtectTargetNtf = 1755;
        /// <summary>
        /// 1756 through 1758 are skipped before the guild fleet notices, which run 1759-1765 in
        /// name order and match the fleet pairs at 1687-1712 only by name.
        /// </summary>
        public const int MsgId_GuildFleetBasicInfoUpdateNtf = 1759;
        public const int MsgId_GuildFleetDismissNtf = 1760;
        public const int MsgId_GuildFleetKickOutNtf = 1761;
        public const int MsgId_GuildFleetMemberJoinNtf = 1762;
        public const int MsgId_GuildFleetMemberLeaveNtf = 1763;
        public const int MsgId_GuildFleetMemberListUpdateNtf = 1764;
        public const int MsgId_GuildFleetRenameNtf = 1765;
        public const int MsgId_SpaceStationLeaveForGuildSentrySignalAck = 1766;
        public const int MsgId_SpaceStationLeaveForGuildSentrySignalReq = 1767;
        public const int MsgId_ScenePVPEnableNtf = 1768;
        public const int MsgId_GuildPurchaseAuctionIdAndPriceListAck = 1769;
        public const int MsgId_GuildPurchaseAuctionIdAndPriceListReq = 1770;
        /// <summary>
        /// 1771 through 1774 are skipped before SpaceStationLeaveForGuildMember at 1775-1776.
        /// </summary>
        public const int MsgId_SpaceStationLeaveForGuildMemberAck = 1775;
        public const int MsgId_SpaceStationLeaveForGuildMemberReq = 1776;
        public const int MsgId_GuildBattleReinforcementEndTimeSetAck = 1777;
        public const int MsgId_GuildBattleReinforcementEndTimeSetReq = 1778;
        public const int MsgId_GuildMiningBalanceTimeResetAck = 1779;
        public const int MsgId_GuildMiningBalanceTimeResetReq = 1780;
        /// <summary>
        /// Ten numbers, 1781 through 1790, hold no constant after GuildMiningBalanceTimeReset; the
        /// matching TimeInfo pair comes at 1791-1792.
        /// </summary>
        public const int MsgId_GuildMiningBalanceTimeInfoAck = 1791;
        public const int MsgId_GuildMiningBalanceTimeInfoReq = 1792;
        public const int MsgId_StarMapGuildOccupyInfoAck = 1793;
        public const int MsgId_StarMapGuildOccupyInfoReq = 1794;
        public const int MsgId_GuildFleetMembersJumpingNtf = 1795;
        public const int MsgId_GuildFleetMembersUseStargateNtf = 1796;
        public const int MsgId_GuildFleetFireFocusTargetReq = 1797;
        public const int MsgId_HiredCaptainFeatsUpdateNtf = 1798;
        public const int MsgId_TipsWindowExNtf = 1799;
        public const int MsgId_GMClientSolarSystemInfectStateNtf = 1800;
        /// <summary>
        /// 1801 through 1804 are skipped after GMClientSolarSystemInfectStateNtf at 1800, and
        /// 1807-1808 are skipped after GuildBenefitsAvailableNtf at 1806.
        /// </summary>
        public const int MsgId_GuildMomentsNewNtf = 1805;
        public const int MsgId_GuildBenefitsAvailableNtf = 1806;
        public const int MsgId_GuildBenefitsListAck = 1809;
        public const int MsgId_GuildBenefitsListReq = 1810;
        public const int MsgId_GuildBenefitsReceiveAck = 1811;
        public const int MsgId_GuildBenefitsReceiveReq = 1812;
        /// <summary>
        /// 1813 and 1814 are skipped before GuildPurchaseOrderCommitForSale at 1815-1816.
        /// </summary>
        public const int MsgId_GuildPurchaseOrderCommitForSaleAck = 1815;
        public const int MsgId_GuildPurchaseOrderCommitForSaleReq = 1816;
        public const int MsgId_TradeListInfoAck = 1817;
        public const int MsgId_TradeListInfoReq = 1818;
        public const int MsgId_TradeNpcShopInfoAck = 1819;
        public const int MsgId_TradeNpcShopInfoReq = 1820;
        public const int MsgId_TradeNpcShopSaleItemsAck = 1821;
        public const int MsgId_TradeNpcShopSaleItemsReq = 1822;
        public const int MsgId_FactionCreditLevelRewardAck = 1823;
        public const int MsgId_FactionCreditLevelRewardReq = 1824;
        public const int MsgId_FactionCreditQuestWeeklyRewardAck = 1825;
        public const int MsgId_FactionCreditQuestWeeklyRewardReq = 1826;
        /// <summary>
        /// 1827 is skipped, and FactionCreditQuestAcceptReq takes 1828 with no Ack of the same
        /// stem.
        /// </summary>
        public const int MsgId_FactionCreditQuestAcceptReq = 1828;
        public const int MsgId_GuildSimpleInfoGetAck = 1829;
        public const int MsgId_GuildSimpleInfoGetReq = 1830;
        public const int MsgId_PlayerSimpleInfoGetAck = 1831;
        public const int MsgId_PlayerSimpleInfoGetReq = 1832;
        public const int MsgId_AllianceCreateAck = 1833;
        public const int MsgId_AllianceCreateReq = 1834;
        public const int MsgId_AllianceInfoAck = 1835;
        public const int MsgId_AllianceInfoReq = 1836;
        public const int MsgId_AllianceInviteAcceptAck = 1837;
        public const int MsgId_AllianceInviteAcceptReq = 1838;
        /// <summary>
        /// AllianceInvite is split: Ack 1839 and Req 1842, with 1840-1841 and 1843-1844 holding no
        /// constant, so its Req is three above its Ack.
        /// </summary>
        public const int MsgId_AllianceInviteAck = 1839;
        public const int MsgId_AllianceInviteReq = 1842;
        public const int MsgId_AllianceLeaderTransferAck = 1845;
        public const int MsgId_AllianceLeaderTransferReq = 1846;
        public const int MsgId_AllianceListAck = 1847;
        public const int MsgId_AllianceListReq = 1848;
        public const int MsgId_AllianceMailSendAck = 1849;
        public const int MsgId_AllianceMailSendReq = 1850;
        public const int MsgId_AllianceMemberLeaveAck = 1851;
        public const int MsgId_AllianceMemberLeaveReq = 1852;
        public const int MsgId_AllianceMemberListAck = 1853;
        public const int MsgId_AllianceMemberListReq = 1854;
        public const int MsgId_AllianceMemberRemoveAck = 1855;
        public const int MsgId_AllianceMemberRemoveReq = 1856;
        public const int MsgId_AllianceSetRegionAndAnnouncementAck = 1859;
        public const int MsgId_AllianceSetRegionAndAnnouncementReq = 1860;
        public const int MsgId_GuildAllianceInviteListAck = 1861;
        public const int MsgId_GuildAllianceInviteListReq = 1862;
        public const int MsgId_GuildMomentsLatestListAck = 1863;
        public const int MsgId_GuildMomentsLatestListReq = 1864;
        /// <summary>
        /// GuildMomentsOldList is reversed and split: Req 1866, Ack 1869, with 1865 and 1867-1868
        /// holding no constant, while GuildMomentsLatestList just above keeps Ack 1863, Req 1864.
        /// </summary>
        public const int MsgId_GuildMomentsOldListReq = 1866;
        public const int MsgId_GuildMomentsOldListAck = 1869;
        public const int MsgId_ChatInAllianceAck = 1870;
        public const int MsgId_ChatInAllianceNtf = 1871;
        public const int MsgId_ChatInAllianceReq = 1872;
        public const int MsgId_CelestialScanAck = 1873;
        public const int MsgId_CelestialScanReq = 1874;
        public const int MsgId_AllianceLogoSetAck = 1875;
        public const int MsgId_AllianceLogoSetReq = 1876;
        public const int MsgId_AllianceNameSetAck = 1877;
        public const int MsgId_AllianceNameSetReq = 1878;
        public const int MsgId_GuildAllianceInfoChangeNtf = 1879;
        public const int MsgId_AllianceDismissAck = 1880;
        public const int MsgId_AllianceDismissReq = 1881;
        public const int MsgId_GuildAllianceInviteUnreadNtf = 1882;
        /// <summary>
        /// 1883 through 1885 are skipped before GuildTradePortTradeInfo at 1886-1887.
        /// </summary>
        public const int MsgId_GuildTradePortTradeInfoAck = 1886;
        public const int MsgId_GuildTradePortTradeInfoReq = 1887;
        public const int MsgId_GuildTradePurchaseOrderCreateAck = 1888;
        public const int MsgId_GuildTradePurchaseOrderCreateReq = 1889;
        public const int MsgId_GuildTradePurchaseOrderDeleteAck = 1890;
        public const int MsgId_GuildTradePurchaseOrderDeleteReq = 1891;
        public const int MsgId_GuildTradePurchaseOrderListInfoAck = 1892;
        public const int MsgId_GuildTradePurchaseOrderListInfoReq = 1893;
        public const int MsgId_GuildTradePurchaseOrderUpdateAck = 1894;
        public const int MsgId_GuildTradePurchaseOrderUpdateReq = 1895;
        public const int MsgId_GuildTradeTransportCreateAck = 1896;
        public const int MsgId_GuildTradeTransportCreateReq = 1897;
        /// <summary>
        /// BranchStoryQuestListStartReq at 1898 has no Ack and sits out of name order, between the
        /// guild trade transport pair and the flag ship hangar pairs.
        /// </summary>
        public const int MsgId_BranchStoryQuestListStartReq = 1898;
        public const int MsgId_GuildFlagShipHangarDetailInfoAck = 1899;
        public const int MsgId_GuildFlagShipHangarDetialInfoReq = 1900;
        public const int MsgId_GuildFlagShipHangarListAck = 1901;
        public const int MsgId_GuildFlagShipHangarListReq = 1902;
        public const int MsgId_GuildFlagShipHangarLockingAck = 1903;
        public const int MsgId_GuildFlagShipHangarLockingReq = 1904;
        public const int MsgId_GuildFlagShipHangarPackShipAck = 1905;
        public const int MsgId_GuildFlagShipHangarPackShipReq = 1906;
        public const int MsgId_GuildFlagShipHangarShipAddModuleEquip2SlotAck = 1907;
        public const int MsgId_GuildFlagShipHangarShipAddModuleEquip2SlotReq = 1908;
        public const int MsgId_GuildFlagShipHangarShipCaptainRegisterAck = 1909;
        public const int MsgId_GuildFlagShipHangarShipCaptainRegisterReq = 1910;
        public const int MsgId_GuildFlagShipHangarShipCaptainUnregisterAck = 1911;
        public const int MsgId_GuildFlagShipHangarShipCaptainUnregisterReq = 1912;
        public const int MsgId_GuildFlagShipHangarShipRemoveModuleEquip2SlotAck = 1913;
        public const int MsgId_GuildFlagShipHangarShipRemoveModuleEquip2SlotReq = 1914;
        public const int MsgId_GuildFlagShipHangarShipSupplementFuelAck = 1915;
        public const int MsgId_GuildFlagShipHangarShipSupplementFuelReq = 1916;
        public const int MsgId_GuildFlagShipHangarUnpackShipAck = 1917;
        public const int MsgId_GuildFlagShipHangarUnpackShipReq = 1918;
        public const int MsgId_SolarSystemTransferPrepareStartNtf = 1919;
        public const int MsgId_SolarSystemTransferStartNtf = 1920;
        public const int MsgId_HangarShipSalvageAck = 1921;
        public const int MsgId_HangarShipSalvageReq = 1922;
        public const int MsgId_ShipDestroyStateSyncNtf = 1923;
        public const int MsgId_GuildFlagShipRenameAck = 1924;
        public const int MsgId_GuildFlagShipRenameReq = 1925;
        public const int MsgId_GuildTradePortExtraInfoListAck = 1926;
        public const int MsgId_GuildTradePortExtraInfoListReq = 1927;
        public const int MsgId_SpaceSignalScanNtf = 1928;
        /// <summary>
        /// 1929 is skipped before PlayerExpAddNtf at 1930, and 1931 is skipped after it.
        /// </summary>
        public const int MsgId_PlayerExpAddNtf = 1930;
        public const int MsgId_GuildAndSelfDynamicInfoAck = 1932;
        public const int MsgId_GuildAndSelfDynamicInfoReq = 1933;
        public const int MsgId_ClientSystemPushInfoSyncNtf = 1934;
        public const int MsgId_DSSpaceSignalInfoNtf = 1935;
        public const int MsgId_SpaceStationLeaveForSpaceSignalAck = 1936;
        public const int MsgId_SpaceStationLeaveForSpaceSignalReq = 1937;
        public const int MsgId_SpaceSignalRemoveNtf = 1938;
        /// <summary>
        /// Ten numbers, 1939 through 1948, hold no constant before the battle pass ids start at
        /// 1949; 1951 and 1952 are skipped after that first pair.
        /// </summary>
        public const int MsgId_BattlePassChallangeQuestAccRewardBalanceAck = 1949;
        public const int MsgId_BattlePassChallangeQuestAccRewardBalanceReq = 1950;
        public const int MsgId_BattlePassRefreshNtf = 1953;
        public const int MsgId_BattlePassRewardBalanceAck = 1954;
        public const int MsgId_BattlePassRewardBalanceReq = 1955;
        public const int MsgId_BattlePassRmbUpgradeAck = 1956;
        public const int MsgId_BattlePassRmbUpgradeReq = 1957;
        public const int MsgId_DSBattlePassNtf = 1958;
        public const int MsgId_BattlePassExpAddNtf = 1959;
        /// <summary>
        /// 1960, 1963 through 1966, and 1969 through 1980 hold no constant around the two lost
        /// report pairs at 1961-1962 and 1967-1968.
        /// </summary>
        public const int MsgId_LostReportGetAck = 1961;
        public const int MsgId_LostReportGetReq = 1962;
        public const int MsgId_SolarSystemLostReportListGetAck = 1967;
        public const int MsgId_SolarSystemLostReportListGetReq = 1968;
        public const int MsgId_RechargeGiftPackageDeliverNtf = 1981;
        public const int MsgId_RechargeGiftPackageListAck = 1982;
        public const int MsgId_RechargeGiftPackageListReq = 1983;
        /// <summary>
        /// 1984 and 1988-1989 are skipped between the recharge list groups, each of which puts its
        /// DeliverNtf before the list pair: RechargeItem is Ntf 1985, Ack 1986, Req 1987.
        /// </summary>
        public const int MsgId_RechargeItemDeliverNtf = 1985;
        public const int MsgId_RechargeItemListAck = 1986;
        public const int MsgId_RechargeItemListReq = 1987;
        public const int MsgId_RechargeMonthlyCardDeliverNtf = 1990;
        public const int MsgId_RechargeMonthlyCardListAck = 1991;
        public const int MsgId_RechargeMonthlyCardListReq = 1992;
        /// <summary>
        /// 1993 through 1997 are skipped, and each recharge Buy pair then nests its BuyCancel pair:
        /// RechargeGiftPackageBuyAck 1998, BuyCancelAck 1999, BuyCancelReq 2000, BuyReq 2001.
        /// RechargeItem repeats this at 2002-2005 and RechargeMonthlyCard at 2006-2009.
        /// </summary>
        public const int MsgId_RechargeGiftPackageBuyAck = 1998;
        public const int MsgId_RechargeGiftPackageBuyCancelAck = 1999;
        public const int MsgId_RechargeGiftPackageBuyCancelReq = 2000;
        public const int MsgId_RechargeGiftPackageBuyReq = 2001;
        public const int MsgId_RechargeItemBuyAck = 2002;
        public const int MsgId_RechargeItemBuyCancelAck = 2003;
        public const int MsgId_RechargeItemBuyCancelReq = 2004;
        public const int MsgId_RechargeItemBuyReq = 2005;
        public const int MsgId_RechargeMonthlyCardBuyAck = 2006;
        public const int MsgId_RechargeMonthlyCardBuyCancelAck = 2007;
        public const int MsgId_RechargeMonthlyCardBuyCancelReq = 2008;
        public const int MsgId_RechargeMonthlyCardBuyReq = 2009;
        public const int MsgId_RechargeMonthlyCardDailyRewardReceiveAck = 2010;
        public const int MsgId_RechargeMonthlyCardDailyRewardReceiveReq = 2011;
        public const int MsgId_DSPlayerRechargeGiftPackageNtf = 2012;
        public const int MsgId_DSPlayerRechargeItemNtf = 2013;
        public const int MsgId_DSPlayerRechargeMonthlyCardNtf = 2014;
        public const int MsgId_DSPlayerRechargeOrderNtf = 2015;
        public const int MsgId_GuildFlagShipBroadingFailNtf = 2016;
        public const int MsgId_ReplaceShipInSpacePrepareNtf = 2017;
        public const int MsgId_ReplaceShipInSpaceStartNtf = 2018;
        public const int MsgId_PlayerGuildInfoInitAck = 2019;
        public const int MsgId_PlayerGuildInfoInitReq = 2020;
        /// <summary>
        /// 2021 is skipped before GuildFlagShipLeaveFailNtf at 2022.
        /// </summary>
        public const int MsgId_GuildFlagShipLeaveFailNtf = 2022;
        public const int MsgId_BattlePassLevelPurchaseAck = 2023;
        public const int MsgId_BattlePassLevelPurchaseReq = 2024;
        public const int MsgId_AllianceGuildBattleSimpleReportInfoAck = 2025;
        public const int MsgId_AllianceGuildBattleSimpleReportInfoReq = 2026;
        public const int MsgId_FlagShipTeleportFailNtf = 2027;
        public const int MsgId_GuildSolarSystemBasicInfoAck = 2028;
        public const int MsgId_GuildSolarSystemBasicInfoReq = 2029;
        public const int MsgId_GuildSolarSystemBattleInfoAck = 2030;
        public const int MsgId_GuildSolarSystemBattleInfoReq = 2031;
        public const int MsgId_GuildSolarSystemBuildingInfoAck = 2032;
        public const int MsgId_GuildSolarSystemBuildingInfoReq = 2033;
        public const int MsgId_DSShipSalvageNtf = 2034;
        public const int MsgId_RechargeOrderAcknowledgeAck = 2035;
        public const int MsgId_RechargeOrderAcknowledgeReq = 2036;
        public const int MsgId_BattlePassAllLevelRewardBalanceAck = 2037;
        public const int MsgId_BattlePassAllLevelRewardBalanceReq = 2038;
        /// <summary>
        /// 2039 is skipped before GuildTradeTransportInfoList at 2040-2041.
        /// </summary>
        public const int MsgId_GuildTradeTransportInfoListAck = 2040;
        public const int MsgId_GuildTradeTransportInfoListReq = 2041;
        public const int MsgId_FlagShipTeleportRandomReq = 2042;
        public const int MsgId_CustomizedParameterUpdateNtf = 2043;
        public const int MsgId_DSCustomizedParameterNtf = 2044;
        public const int MsgId_RechargeMonthlyCardExpireNtf = 2045;
        public const int MsgId_GuildAntiTeleportEffectActivateAck = 2046;
        public const int MsgId_GuildAntiTeleportEffectActivateReq = 2047;
        public const int MsgId_GuildAntiTeleportEffectInfoAck = 2048;
        public const int MsgId_GuildAntiTeleportEffectInfoReq = 2049;
        public const int MsgId_GuildAvailableTeleportTunnelInfoAck = 2050;
        public const int MsgId_GuildAvailableTeleportTunnelInfoReq = 2051;
        /// <summary>
        /// GuildMemberFlagShipTeleportAccuratelyReq at 2052 and GuildMemberShipUseTeleportTunnelReq
        /// at 2053 are Req constants, and no Ack shares either stem.
        /// </summary>
        public const int MsgId_GuildMemberFlagShipTeleportAccuratelyReq = 2052;
        public const int MsgId_GuildMemberShipUseTeleportTunnelReq = 2053;
        public const int MsgId_GuildFlagShipOptLogInfoAck = 2054;
        public const int MsgId_GuildFlagShipOptLogInfoReq = 2055;
        /// <summary>
        /// 2056 and 2057 are skipped. PlayerGuildFleetSettingUpdate takes 2058-2059, ahead of
        /// PlayerGuildFleetSetting at 2060-2061, which is the opposite of name order, so this batch
        /// cannot be assumed sorted.
        /// </summary>
        public const int MsgId_PlayerGuildFleetSettingUpdateAck = 2058;
        public const int MsgId_PlayerGuildFleetSettingUpdateReq = 2059;
        public const int MsgId_PlayerGuildFleetSettingAck = 2060;
        public const int MsgId_PlayerGuildFleetSettingReq = 2061;
        public const int MsgId_GuildFlagShipHangarSimpleInfoAck = 2062;
        public const int MsgId_GuildFlagShipHangarSimpleInfoReq = 2063;
        /// <summary>
        /// 2064 and 2065 are skipped before AllianceInviteRemove at 2066-2067.
        /// </summary>
        public const int MsgId_AllianceInviteRemoveAck = 2066;
        public const int MsgId_AllianceInviteRemoveReq = 2067;
        public const int MsgId_FactionWeeklyRefreshNtf = 2068;
        public const int MsgId_PlayerDailyRereshNtf = 2069;
        public const int MsgId_AllianceSimpleInfoGetAck = 2070;
        public const int MsgId_AllianceSimpleInfoGetReq = 2071;
        public const int MsgId_SolarSystemPlayerCountAck = 2072;
        public const int MsgId_SolarSystemPlayerCountReq = 2073;
        /// <summary>
        /// 2074 is skipped before PlayerShipBasicInfoSyncNtf at 2075, and 2076-2077 are skipped
        /// after it.
        /// </summary>
        public const int MsgId_PlayerShipBasicInfoSyncNtf = 2075;
        public const int MsgId_PlayerLoginActivityOpenAck = 2078;
        public const int MsgId_PlayerLoginActivityOpenReq = 2079;
        public const int MsgId_PlayerUserInfoOpenAck = 2080;
        /// <summary>
        /// A new constant can take any number not listed here, such as one inside a hole. Reusing a
        /// listed number gives two names one id, and _idDic can map that id to only one Type.
        /// </summary>
        public const int MsgId_PlayerUserInfoOpenReq = 2081;
        /// <summary>
        /// 2093 is the highest game id. The numbering skips 2082-2091 before this final pair.
        /// </summary>
        // The server's move states of the ships in view (ClientSpaceShip.OnServerSyncMoveState).
        public const int MsgId_SpaceObjectMoveStateSyncNtf = 2082;
        // The server's sync events of the ships in view (ClientSpaceShip.OnServerSyncEvent).
        public const int MsgId_SpaceObjectSyncEventNtf = 2083;
        /// <summary>
        /// 2083 is followed directly by 2092, so 2084 through 2091 hold no constant; the 2093 below
        /// is the highest game id, and any new game id has to stay under the 9001 connection range.
        /// </summary>
        public const int MsgId_PlayerQuestionnaireOpenAck = 2092;
        public const int MsgId_PlayerQuestionnaireOpenReq = 2093;

        /// <summary>
        /// Maps a message id to its Type; a Dictionary holds at most one value per key, so each id
        /// resolves to a single Type.
        /// </summary>
        private Dictionary<int, Type> _idDic;
        /// <summary>
        /// Must hold the reverse of every pair in _idDic: if 1002 maps to some Type there, that
        /// Type has to map back to 1002 here, or looking up a Type's id and then that id's Type
        /// would not return to the starting Type.
        /// </summary>
        private Dictionary<Type, int> _typeDic;
        /// <summary>
        /// These four fields are static, so each holds one value shared by every
        /// LibClientProtoProvider instance; their names end in ctor, GetTypeById, GetIdByType and
        /// GetTypeIDMap.
        /// </summary>
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_GetTypeById;
        private static DelegateBridge __Hotfix_GetIdByType;
        private static DelegateBridge __Hotfix_GetTypeIDMap;
    }
}
