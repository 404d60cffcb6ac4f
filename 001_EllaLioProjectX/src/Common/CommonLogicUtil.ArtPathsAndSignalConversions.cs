/*
 * Converts game model objects to and from their Pro-prefixed protocol counterparts: signals, PVP
 * signals, player summaries, delegate missions with their invasion records, id/level pairs and
 * captain dynamic data. It also builds art-resource paths and string-table keys. Every method
 * first reads its own static DelegateBridge field; when that field is non-null, the method returns
 * the bridge's result and skips its body. Conversions come in mirrored pairs: enums travel as
 * ints, DateTimes travel as Ticks longs, and nested objects and lists go through the matching
 * per-item converter, so each pair must be edited together to keep round trips lossless.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Protocol;
    using System;
    using System.Collections.Generic;

    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// One DelegateBridge field per method below, each read at the top of its method. While a
        /// field is null, the method runs its own body. Once it is assigned, the body is bypassed
        /// entirely and the bridge's result is returned unchanged. That includes the null checks
        /// and defaults shown in the bodies.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_Convert2DelegateMissionInfo;
        private static IL.DelegateBridge __Hotfix_Convert2DelegateMissionInvadeEventInfo;
        private static IL.DelegateBridge __Hotfix_Convert2DelegateMissionInvadeEventInfoList;
        private static IL.DelegateBridge __Hotfix_Convert2DelegateMissionInvadeInfo;
        private static IL.DelegateBridge __Hotfix_Convert2IdLevelInfo;
        private static IL.DelegateBridge __Hotfix_Convert2NpcCaptainSimpleDynamicInfo;
        private static IL.DelegateBridge __Hotfix_Convert2PVPSignalInfo;
        private static IL.DelegateBridge __Hotfix_Convert2PlayerSimpleInfo;
        private static IL.DelegateBridge __Hotfix_Convert2PlayerSimpleInfoList;
        private static IL.DelegateBridge __Hotfix_Convert2ProDelegateMissionInfo;
        private static IL.DelegateBridge __Hotfix_Convert2ProDelegateMissionInvadeEventInfo;
        private static IL.DelegateBridge __Hotfix_Convert2ProDelegateMissionInvadeEventInfoList;
        private static IL.DelegateBridge __Hotfix_Convert2ProDelegateMissionInvadeInfo;
        private static IL.DelegateBridge __Hotfix_Convert2ProHiredCaptainSimpleDynamicInfo;
        private static IL.DelegateBridge __Hotfix_Convert2ProIdLevelInfo;
        private static IL.DelegateBridge __Hotfix_Convert2ProPVPSignalInfo;
        private static IL.DelegateBridge __Hotfix_Convert2ProPlayerSimpleInfo;
        private static IL.DelegateBridge __Hotfix_Convert2ProPlayerSimpleInfoList;
        private static IL.DelegateBridge __Hotfix_Convert2ProSignalInfo;
        private static IL.DelegateBridge __Hotfix_Convert2SignalInfo;
        private static IL.DelegateBridge __Hotfix_GetAmmoArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetAmmoTypeByWeaponConfInfo;
        private static IL.DelegateBridge __Hotfix_GetCrackBoxArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetCutSceneArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetEditorSceneArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetEquipArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetGrandFactionNameForShipWeapon;
        private static IL.DelegateBridge __Hotfix_GetNormalAmmoTypeDescStringKey;
        private static IL.DelegateBridge __Hotfix_GetOtherArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetPlanetArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetShipEffectArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetShipLevelDesc;
        private static IL.DelegateBridge __Hotfix_GetSkillTreeArtResFullPath;
        private static IL.DelegateBridge __Hotfix_GetStringKeyInStringTableWithId;
        /// <summary>
        /// Builds the path by plain concatenation, so resPrefix must already end with its
        /// separator. For example, "Art/Scene/" and "Lab01" give "Art/Scene/Lab01.prefab". A
        /// confResPath that already ends in ".prefab" gets the extension twice, and a null argument
        /// contributes an empty string because interpolation formats null as empty.
        /// </summary>
        public static string GetEditorSceneArtResFullPath(string resPrefix, string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetEditorSceneArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp44(resPrefix, confResPath);
            }
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Same concatenation rule as the editor-scene variant. For example, "Art/Planet/" and
        /// "Earth" give "Art/Planet/Earth.prefab". No separator is inserted, and the extension is
        /// always appended.
        /// </summary>
        public static string GetPlanetArtResFullPath(string resPrefix, string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetPlanetArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp44(resPrefix, confResPath);
            }
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Identical shape to the planet and scene helpers: prefix, then the configured path, then
        /// ".prefab". Callers supply the separator inside resPrefix.
        /// </summary>
        public static string GetSkillTreeArtResFullPath(string resPrefix, string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetSkillTreeArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp44(resPrefix, confResPath);
            }
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Also prefix plus configured path plus ".prefab". Keeping these helpers separate lets
        /// each one get its own bridge field even though the bodies match.
        /// </summary>
        public static string GetCrackBoxArtResFullPath(string resPrefix, string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetCrackBoxArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp44(resPrefix, confResPath);
            }
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Unlike the other prefix helpers, this appends no extension. The configured path must
        /// therefore already carry one: "Art/" and "Icon.png" give "Art/Icon.png".
        /// </summary>
        public static string GetOtherArtResFullPath(string resPrefix, string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetOtherArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp44(resPrefix, confResPath);
            }
            return $"{resPrefix}{confResPath}";
        }

        /// <summary>
        /// Maps each listed GrandFaction to a one-letter code. GrandFaction_USG gives "S" and
        /// GrandFaction_ECD gives "U", so the letter does not always match the enum's initial. Any
        /// faction outside the seven cases falls back to "O", the same result as GrandFaction_OE,
        /// so an unknown faction cannot be told apart from OE by the result.
        /// </summary>
        private static string GetGrandFactionNameForShipWeapon(GrandFaction grandFaction)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetGrandFactionNameForShipWeapon;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1518(grandFaction);
            }
            switch (grandFaction)
            {
                case GrandFaction.GrandFaction_OE:
                    return "O";

                case GrandFaction.GrandFaction_RS:
                    return "R";

                case GrandFaction.GrandFaction_NEF:
                    return "N";

                case GrandFaction.GrandFaction_USG:
                    return "S";

                case GrandFaction.GrandFaction_ECD:
                    return "U";

                case GrandFaction.GrandFaction_CIV:
                    return "C";

                case GrandFaction.GrandFaction_TT:
                    return "T";
            }
            return "O";
        }

        /// <summary>
        /// Returns the configured path unchanged, with no prefix or extension added. The
        /// configuration value must already be a complete resource path.
        /// </summary>
        public static string GetAmmoArtResFullPath(string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetAmmoArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp33(confResPath);
            }
            return confResPath;
        }

        /// <summary>
        /// Pass-through like the ammo variant: the configured string is already the full path and
        /// is returned as given.
        /// </summary>
        public static string GetEquipArtResFullPath(string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetEquipArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp33(confResPath);
            }
            return confResPath;
        }

        /// <summary>
        /// Groups weapon categories into the store item type of the ammo they consume. Railgun,
        /// Plasma, Cannon, Laser and NormalAttack share NormalAmmo; Missile and Drone each get
        /// their own type. Any other category returns StoreItemType_Max, which callers have to
        /// treat as "no ammo type". A null weaponInfo throws when Category is read.
        /// </summary>
        public static EllaLio.ConfigData.StoreItemType GetAmmoTypeByWeaponConfInfo(ConfigDataWeaponInfo weaponInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetAmmoTypeByWeaponConfInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp981(weaponInfo);
            }
            // Worked case: a weapon whose Category is WeaponCategory_Laser falls through the
            // shared case labels and yields StoreItemType_NormalAmmo, the same result as a
            // Railgun.
            switch (weaponInfo.Category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                case WeaponCategory.WeaponCategory_Plasma:
                case WeaponCategory.WeaponCategory_Cannon:
                case WeaponCategory.WeaponCategory_Laser:
                case WeaponCategory.WeaponCategory_NormalAttack:
                    return EllaLio.ConfigData.StoreItemType.StoreItemType_NormalAmmo;

                case WeaponCategory.WeaponCategory_Missile:
                    return EllaLio.ConfigData.StoreItemType.StoreItemType_MissileAmmo;

                case WeaponCategory.WeaponCategory_Drone:
                    return EllaLio.ConfigData.StoreItemType.StoreItemType_DroneAmmo;
            }
            return EllaLio.ConfigData.StoreItemType.StoreItemType_Max;
        }

        /// <summary>
        /// Returns a string-table key, not display text, for the ammo description of a weapon
        /// category. WeaponCategory_NormalAttack has no case here and yields null, even though
        /// GetAmmoTypeByWeaponConfInfo puts it in the NormalAmmo group, so callers must handle a
        /// null key.
        /// </summary>
        public static string GetNormalAmmoTypeDescStringKey(WeaponCategory weaponCat)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetNormalAmmoTypeDescStringKey;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1519(weaponCat);
            }
            // Each case forwards one fixed StringTableId to GetStringKeyInStringTableWithId. The
            // config lookup therefore happens only for the six listed categories.
            switch (weaponCat)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    return GetStringKeyInStringTableWithId(StringTableId.StringTableId_Railgun);

                case WeaponCategory.WeaponCategory_Plasma:
                    return GetStringKeyInStringTableWithId(StringTableId.StringTableId_Plasma);

                case WeaponCategory.WeaponCategory_Laser:
                    return GetStringKeyInStringTableWithId(StringTableId.StringTableId_Laser);

                case WeaponCategory.WeaponCategory_Missile:
                    return GetStringKeyInStringTableWithId(StringTableId.StringTableId_Missile);

                case WeaponCategory.WeaponCategory_Drone:
                    return GetStringKeyInStringTableWithId(StringTableId.StringTableId_Drone);

                case WeaponCategory.WeaponCategory_Cannon:
                    return GetStringKeyInStringTableWithId(StringTableId.StringTableId_Cannon);
            }
            return null;
        }

        /// <summary>
        /// Casts the enum to its int value and uses it as the row id in the loaded string-table
        /// configuration. The result is that row's ValueStrKey, the key used for later text lookup.
        /// What happens when no row has that id depends on GetConfigDataStringTable; nothing here
        /// guards the member access on its result.
        /// </summary>
        public static string GetStringKeyInStringTableWithId(StringTableId id)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetStringKeyInStringTableWithId;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1520(id);
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable((int) id).ValueStrKey;
        }

        /// <summary>
        /// Resolution takes two steps. The first turns the fixed StringTableId into a key through
        /// the config row. The second looks that key up in the default string table to get the text
        /// actually shown.
        /// </summary>
        public static string GetShipLevelDesc()
        {
            IL.DelegateBridge hotfix = __Hotfix_GetShipLevelDesc;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp91();
            }
            string stringKeyInStringTableWithId = GetStringKeyInStringTableWithId(StringTableId.StringTableId_ShipLevelDesc);
            return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(stringKeyInStringTableWithId);
        }

        /// <summary>
        /// Uses a fixed root folder instead of a caller prefix. For example, "Engine_Glow" becomes
        /// "Assets/GameProject/RuntimeAssets/FX/Engine_Glow.prefab". Subfolders inside confResPath
        /// are kept as written.
        /// </summary>
        public static string GetShipEffectArtResFullPath(string confResPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetShipEffectArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp33(confResPath);
            }
            return $"Assets/GameProject/RuntimeAssets/FX/{confResPath}.prefab";
        }

        /// <summary>
        /// Fixed root without the FX folder. For example, "CutScene/Intro" becomes
        /// "Assets/GameProject/RuntimeAssets/CutScene/Intro.prefab", so resPath must carry its own
        /// subfolder.
        /// </summary>
        public static string GetCutSceneArtResFullPath(string resPath)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetCutSceneArtResFullPath;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp33(resPath);
            }
            return $"Assets/GameProject/RuntimeAssets/{resPath}.prefab";
        }

        /// <summary>
        /// Rebuilds a SignalInfo from its protocol form; Convert2ProSignalInfo below is the mirror.
        /// The int Type is cast to SignalType without a range check, so an unknown value becomes an
        /// undefined enum value rather than an error. ExpiryTime ticks outside the DateTime range
        /// make the DateTime constructor throw. proInfo has no null guard, so a null argument
        /// throws.
        /// </summary>
        public static SignalInfo Convert2SignalInfo(ProSignalInfo proInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2SignalInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1521(proInfo);
            }
            // Because DateTime is rebuilt from raw ticks, its Kind comes back as Unspecified
            // whatever it was when Ticks was taken on the other side. Only the tick count survives
            // the round trip.
            SignalInfo info = new SignalInfo { m_type = (SignalType) proInfo.Type, m_configId = proInfo.ConfId, m_expiryTime = new DateTime(proInfo.ExpiryTime), m_instanceId = proInfo.InstanceId, m_location = Convert2MathLibVector(proInfo.Location), m_solarSystemId = proInfo.SolarSystemId };
            // Parameters are appended after construction, not assigned, so their order matches
            // ParamList exactly.
            info.m_params.AddRange(proInfo.ParamList);
            return info;
        }

        /// <summary>
        /// Mirror of Convert2SignalInfo: enum to int, DateTime to Ticks, and the location through
        /// Convert2ProVectorDouble. A DateTime.MinValue expiry travels as 0 ticks and returns as
        /// MinValue.
        /// </summary>
        public static ProSignalInfo Convert2ProSignalInfo(SignalInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProSignalInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1522(info);
            }
            // info is dereferenced without a null check. Callers such as
            // Convert2ProDelegateMissionInfo pass m_sourceSignal straight in, so that field must
            // be non-null there.
            ProSignalInfo proInfo = new ProSignalInfo { Type = (int) info.m_type, InstanceId = info.m_instanceId, ConfId = info.m_configId, SolarSystemId = info.m_solarSystemId, ExpiryTime = info.m_expiryTime.Ticks, Location = Convert2ProVectorDouble(info.m_location) };
            proInfo.ParamList.AddRange(info.m_params);
            return proInfo;
        }

        /// <summary>
        /// Converts element by element in input order, so the output has the same count as the
        /// input. A null element becomes a null entry, because Convert2PlayerSimpleInfo returns
        /// null for null. A null list throws on GetEnumerator. The using block disposes the
        /// enumerator even if a conversion throws partway.
        /// </summary>
        public static List<PlayerSimpleInfo> Convert2PlayerSimpleInfoList(List<ProPlayerSimpleInfo> proInfoList)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2PlayerSimpleInfoList;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1523(proInfoList);
            }
            List<PlayerSimpleInfo> list = new List<PlayerSimpleInfo>();
            using (List<ProPlayerSimpleInfo>.Enumerator enumerator = proInfoList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    list.Add(Convert2PlayerSimpleInfo(enumerator.Current));
                }
            }
            return list;
        }

        /// <summary>
        /// Protocol-direction twin of Convert2PlayerSimpleInfoList, with the same rules: order and
        /// count are kept, null items map to null, and a null list throws.
        /// </summary>
        public static List<ProPlayerSimpleInfo> Convert2ProPlayerSimpleInfoList(List<PlayerSimpleInfo> infoList)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProPlayerSimpleInfoList;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1524(infoList);
            }
            List<ProPlayerSimpleInfo> list = new List<ProPlayerSimpleInfo>();
            using (List<PlayerSimpleInfo>.Enumerator enumerator = infoList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    list.Add(Convert2ProPlayerSimpleInfo(enumerator.Current));
                }
            }
            return list;
        }

        /// <summary>
        /// This is the only converter pair here that tolerates null input: null maps to null. The
        /// PVP and delegate-mission converters rely on this to pass optional player fields through
        /// without guards of their own.
        /// </summary>
        public static PlayerSimpleInfo Convert2PlayerSimpleInfo(ProPlayerSimpleInfo proInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2PlayerSimpleInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1525(proInfo);
            }
            if (proInfo == null)
            {
                return null;
            }
            // Faction, gender and profession arrive as ints and are cast to their enums without
            // validation. Protocol names differ from model names (CharLevel to m_level,
            // CharAvatarId to m_avatarId), and the reverse mapping must keep the same pairing.
            return new PlayerSimpleInfo { m_playerName = proInfo.PlayerName, m_grandFaction = (GrandFaction) proInfo.GrandFaction, m_level = proInfo.CharLevel, m_avatarId = proInfo.CharAvatarId, m_gender = (GenderType) proInfo.CharGender, m_profession = (ProfessionType) proInfo.CharProfession, m_playerGameUserId = proInfo.PlayerGameUserId, m_currSolarSystemId = proInfo.CurrSolarSystemId, m_currShipId = proInfo.CurrShipId, m_isInSpace = proInfo.IsInSpace, m_guildCodeName = proInfo.GuildCodeName, m_guildId = proInfo.GuildId, m_allianceId = proInfo.AllianceId, m_allianceName = proInfo.AllianceName };
        }

        /// <summary>
        /// Null maps to null, so an absent model player leaves the protocol PlayerInfo or
        /// Relative/Killer field null instead of sending an empty record.
        /// </summary>
        public static ProPlayerSimpleInfo Convert2ProPlayerSimpleInfo(PlayerSimpleInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProPlayerSimpleInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1526(info);
            }
            if (info == null)
            {
                return null;
            }
            return new ProPlayerSimpleInfo { PlayerName = info.m_playerName, GrandFaction = (int) info.m_grandFaction, CharLevel = info.m_level, CharAvatarId = info.m_avatarId, CharGender = (int) info.m_gender, CharProfession = (int) info.m_profession, PlayerGameUserId = info.m_playerGameUserId, CurrSolarSystemId = info.m_currSolarSystemId, CurrShipId = info.m_currShipId, IsInSpace = info.m_isInSpace, GuildCodeName = info.m_guildCodeName, GuildId = info.m_guildId, AllianceId = info.m_allianceId, AllianceName = info.m_allianceName };
        }

        /// <summary>
        /// Flattens a PVPSignalInfo into protocol form. Several fields are renamed on the way:
        /// m_captainShipList goes to HiredCaptainShipConfigIdList, m_dynamicSceneRelativeQuestId to
        /// RelativeQuestId, and m_solarSystemId to DestSolarSystemId. Convert2PVPSignalInfo must
        /// use the same pairs. info itself is not null-checked.
        /// </summary>
        public static ProPVPSignalInfo Convert2ProPVPSignalInfo(PVPSignalInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProPVPSignalInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1527(info);
            }
            ProPVPSignalInfo proInfo = new ProPVPSignalInfo();
            proInfo.Type = (int) info.m_type;
            proInfo.HiredCaptainShipConfigIdList.AddRange(info.m_captainShipList);
            proInfo.InstanceId = info.m_instanceId;
            proInfo.RelativeQuestId = info.m_dynamicSceneRelativeQuestId;
            proInfo.DynamicSceneInstanceId = info.m_dynamicSceneInstanceId;
            proInfo.DynamicScenePlayerShipId = info.m_dynamicScenePlayerShipId;
            // The source signal is optional here; Convert2ProSignalInfo would throw on null, so
            // the guard keeps SourceSignal unset when there is none.
            if (info.m_sourceSignal != null)
            {
                proInfo.SourceSignal = Convert2ProSignalInfo(info.m_sourceSignal);
            }
            // Rewards are converted one at a time so RewardList keeps the model order.
            foreach (ItemInfo rewardInfo in info.m_rewardList)
            {
                proInfo.RewardList.Add(Convert2ProItemInfo(rewardInfo));
            }
            proInfo.DestSolarSystemId = info.m_solarSystemId;
            proInfo.Location = Convert2ProVectorDouble(info.m_location);
            // Assigned unconditionally; a null m_srcPlayerInfo gives a null PlayerInfo through
            // Convert2ProPlayerSimpleInfo's null handling.
            proInfo.PlayerInfo = Convert2ProPlayerSimpleInfo(info.m_srcPlayerInfo);
            // Only the fake NPC fields of m_npcInvadeInfo are written. m_fakeNpcInfo is read
            // without its own check, so it must be set whenever m_npcInvadeInfo is non-null. Enum
            // fields go across as ints, as elsewhere.
            if (info.m_npcInvadeInfo != null)
            {
                proInfo.FakeNpcInfo = new ProFakeNpcInfo();
                proInfo.FakeNpcInfo.GrandFaction = (int) info.m_npcInvadeInfo.m_fakeNpcInfo.m_grandFaction;
                proInfo.FakeNpcInfo.CharAvatarId = info.m_npcInvadeInfo.m_fakeNpcInfo.m_avatarId;
                proInfo.FakeNpcInfo.LastNameId = info.m_npcInvadeInfo.m_fakeNpcInfo.m_lastNameId;
                proInfo.FakeNpcInfo.FirstNameId = info.m_npcInvadeInfo.m_fakeNpcInfo.m_firstNameId;
                proInfo.FakeNpcInfo.CharLevel = info.m_npcInvadeInfo.m_fakeNpcInfo.m_level;
                proInfo.FakeNpcInfo.CharGender = (int) info.m_npcInvadeInfo.m_fakeNpcInfo.m_gender;
                proInfo.FakeNpcInfo.CharProfession = (int) info.m_npcInvadeInfo.m_fakeNpcInfo.m_profession;
                proInfo.FakeNpcInfo.GuildNameId = info.m_npcInvadeInfo.m_fakeNpcInfo.m_guildNameId;
            }
            // Expiry is sent as raw Ticks and rebuilt with new DateTime(ticks) on the way back, so
            // only the tick count survives.
            proInfo.ExpiryTime = info.m_expiryTime.Ticks;
            return proInfo;
        }

        /// <summary>
        /// Reverse of Convert2ProPVPSignalInfo, using the same field pairs. PlayerInfo may be null
        /// and yields a null m_srcPlayerInfo.
        /// </summary>
        public static PVPSignalInfo Convert2PVPSignalInfo(ProPVPSignalInfo proInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2PVPSignalInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1528(proInfo);
            }
            PVPSignalInfo info = new PVPSignalInfo {
                m_type = (SignalType) proInfo.Type,
                m_instanceId = proInfo.InstanceId,
                m_dynamicSceneInstanceId = proInfo.DynamicSceneInstanceId,
                m_dynamicScenePlayerShipId = proInfo.DynamicScenePlayerShipId,
                m_dynamicSceneRelativeQuestId = proInfo.RelativeQuestId,
                m_solarSystemId = proInfo.DestSolarSystemId,
                m_location = Convert2MathLibVector(proInfo.Location),
                m_srcPlayerInfo = Convert2PlayerSimpleInfo(proInfo.PlayerInfo),
                m_expiryTime = new DateTime(proInfo.ExpiryTime)
            };
            info.m_captainShipList.AddRange(proInfo.HiredCaptainShipConfigIdList);
            // SourceSignal is null-checked here, whereas Convert2SignalInfo has no null guard of
            // its own.
            if (proInfo.SourceSignal != null)
            {
                info.m_sourceSignal = Convert2SignalInfo(proInfo.SourceSignal);
            }
            foreach (ProItemInfo proRewardInfo in proInfo.RewardList)
            {
                info.m_rewardList.Add(Convert2ItemInfo(proRewardInfo));
            }
            // When FakeNpcInfo is present, a fresh NpcInvadeInfo is built holding only a new
            // FakeNpcInfo, filled field by field from the protocol. Any other member of
            // NpcInvadeInfo is left at whatever its constructor gives. When FakeNpcInfo is absent,
            // m_npcInvadeInfo is not assigned at all.
            if (proInfo.FakeNpcInfo != null)
            {
                info.m_npcInvadeInfo = new NpcInvadeInfo {
                    m_fakeNpcInfo = new FakeNpcInfo()
                };
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_grandFaction = (GrandFaction) proInfo.FakeNpcInfo.GrandFaction;
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_avatarId = proInfo.FakeNpcInfo.CharAvatarId;
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_lastNameId = proInfo.FakeNpcInfo.LastNameId;
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_firstNameId = proInfo.FakeNpcInfo.FirstNameId;
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_level = proInfo.FakeNpcInfo.CharLevel;
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_gender = (GenderType) proInfo.FakeNpcInfo.CharGender;
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_profession = (ProfessionType) proInfo.FakeNpcInfo.CharProfession;
                info.m_npcInvadeInfo.m_fakeNpcInfo.m_guildNameId = proInfo.FakeNpcInfo.GuildNameId;
            }
            return info;
        }

        /// <summary>
        /// Builds one invasion record. Start and end times come from ticks, and the player goes
        /// through the null-tolerant converter. The three lists are appended through their list
        /// converters. Protocol SimpleItemInfoWithCountList becomes m_lostDelegateItemList; only
        /// the name differs. Null protocol lists would throw in those converters.
        /// </summary>
        public static DelegateMissionInvadeInfo Convert2DelegateMissionInvadeInfo(ProDelegateMissionInvadeInfo proInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2DelegateMissionInvadeInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1529(proInfo);
            }
            DelegateMissionInvadeInfo info = new DelegateMissionInvadeInfo {
                m_startTime = new DateTime(proInfo.StartTime),
                m_endTime = new DateTime(proInfo.EndTime),
                m_playerInfo = Convert2PlayerSimpleInfo(proInfo.PlayerInfo)
            };
            info.m_destroyCaptainInstanceIdList.AddRange(proInfo.DestroyCaptainInstanceIdList);
            info.m_lostDelegateItemList.AddRange(Convert2SimpleItemInfoWithCountList(proInfo.SimpleItemInfoWithCountList));
            info.m_eventInfoList.AddRange(Convert2DelegateMissionInvadeEventInfoList(proInfo.EventInfoList));
            return info;
        }

        /// <summary>
        /// Mirror of Convert2DelegateMissionInvadeInfo. Times go out as Ticks, and
        /// m_lostDelegateItemList is sent as SimpleItemInfoWithCountList. List order is kept, since
        /// each list is appended in enumeration order.
        /// </summary>
        public static ProDelegateMissionInvadeInfo Convert2ProDelegateMissionInvadeInfo(DelegateMissionInvadeInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProDelegateMissionInvadeInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1530(info);
            }
            ProDelegateMissionInvadeInfo proInfo = new ProDelegateMissionInvadeInfo {
                StartTime = info.m_startTime.Ticks,
                EndTime = info.m_endTime.Ticks,
                PlayerInfo = Convert2ProPlayerSimpleInfo(info.m_playerInfo)
            };
            proInfo.DestroyCaptainInstanceIdList.AddRange(info.m_destroyCaptainInstanceIdList);
            proInfo.SimpleItemInfoWithCountList.AddRange(Convert2ProSimpleItemInfoWithCountList(info.m_lostDelegateItemList));
            proInfo.EventInfoList.AddRange(Convert2ProDelegateMissionInvadeEventInfoList(info.m_eventInfoList));
            return proInfo;
        }

        /// <summary>
        /// Both the relative party and the killer may be a captain or a player. Each of the four
        /// fields is converted independently, so a record can carry, for example, a player victim
        /// and a captain killer, with the unused fields left as their converters return for null
        /// input.
        /// </summary>
        public static DelegateMissionInvadeEventInfo Convert2DelegateMissionInvadeEventInfo(ProDelegateMissionInvadeEventInfo proInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2DelegateMissionInvadeEventInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1531(proInfo);
            }
            // EventType is an int cast to DelegateMissionInvadeEventType without validation. The
            // event time is rebuilt from raw ticks.
            DelegateMissionInvadeEventInfo info = new DelegateMissionInvadeEventInfo {
                m_eventType = (DelegateMissionInvadeEventType) proInfo.EventType,
                m_relativeCaptain = Convert2NpcCaptainSimpleInfo(proInfo.RelativeCaptain),
                m_relativePlayer = Convert2PlayerSimpleInfo(proInfo.RelativePlayer),
                m_killerCaptainInfo = Convert2NpcCaptainSimpleInfo(proInfo.KillerCaptainInfo),
                m_killerPlayerInfo = Convert2PlayerSimpleInfo(proInfo.KillerPlayerInfo),
                m_time = new DateTime(proInfo.Time)
            };
            return info;
        }

        /// <summary>
        /// Inverse of Convert2DelegateMissionInvadeEventInfo; all six fields map one to one. The
        /// two player fields pass through Convert2ProPlayerSimpleInfo, which returns null for null.
        /// </summary>
        public static ProDelegateMissionInvadeEventInfo Convert2ProDelegateMissionInvadeEventInfo(DelegateMissionInvadeEventInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProDelegateMissionInvadeEventInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1532(info);
            }
            return new ProDelegateMissionInvadeEventInfo { EventType = (int) info.m_eventType, Time = info.m_time.Ticks, RelativeCaptain = Convert2ProNpcCaptainSimpleInfo(info.m_relativeCaptain), RelativePlayer = Convert2ProPlayerSimpleInfo(info.m_relativePlayer), KillerCaptainInfo = Convert2ProNpcCaptainSimpleInfo(info.m_killerCaptainInfo), KillerPlayerInfo = Convert2ProPlayerSimpleInfo(info.m_killerPlayerInfo) };
        }

        /// <summary>
        /// Used by Convert2DelegateMissionInvadeInfo to fill m_eventInfoList. It keeps order and
        /// count and throws on a null list. The using block disposes the enumerator on every exit.
        /// </summary>
        public static List<DelegateMissionInvadeEventInfo> Convert2DelegateMissionInvadeEventInfoList(List<ProDelegateMissionInvadeEventInfo> proInfoList)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2DelegateMissionInvadeEventInfoList;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1533(proInfoList);
            }
            List<DelegateMissionInvadeEventInfo> list = new List<DelegateMissionInvadeEventInfo>();
            using (List<ProDelegateMissionInvadeEventInfo>.Enumerator enumerator = proInfoList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    list.Add(Convert2DelegateMissionInvadeEventInfo(enumerator.Current));
                }
            }
            return list;
        }

        /// <summary>
        /// Protocol-direction twin used by Convert2ProDelegateMissionInvadeInfo, with the same
        /// order, count and null-list behaviour.
        /// </summary>
        public static List<ProDelegateMissionInvadeEventInfo> Convert2ProDelegateMissionInvadeEventInfoList(List<DelegateMissionInvadeEventInfo> infoList)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProDelegateMissionInvadeEventInfoList;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1534(infoList);
            }
            List<ProDelegateMissionInvadeEventInfo> list = new List<ProDelegateMissionInvadeEventInfo>();
            using (List<DelegateMissionInvadeEventInfo>.Enumerator enumerator = infoList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    list.Add(Convert2ProDelegateMissionInvadeEventInfo(enumerator.Current));
                }
            }
            return list;
        }

        /// <summary>
        /// Assembles a full delegate mission. SouceSignal (spelled as in the protocol) goes through
        /// Convert2SignalInfo, which has no null guard, so the protocol must always carry it. The
        /// three timestamps come from ticks, and the reward multipliers and pool count are copied
        /// as is.
        /// </summary>
        public static DelegateMissionInfo Convert2DelegateMissionInfo(ProDelegateMissionInfo proInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2DelegateMissionInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1535(proInfo);
            }
            DelegateMissionInfo info = new DelegateMissionInfo {
                m_state = (DelegateMissionState) proInfo.State,
                m_sourceSignal = Convert2SignalInfo(proInfo.SouceSignal),
                m_startTime = new DateTime(proInfo.StartTime),
                m_completeTime = new DateTime(proInfo.CompleteTime),
                m_invadeStartTime = new DateTime(proInfo.InvadeStartTime),
                m_rewardMulti_ES = proInfo.RewardMultiES,
                m_currDelegateMissionPoolCount = proInfo.CurrDelegateMissionPoolCount,
                m_currGuildRewardMulti = proInfo.CurrGuildRewardMulti
            };
            // Each list is appended in protocol order. Hired captains use Convert2NpcCaptainInfo,
            // rewards use Convert2ItemInfo, and each invasion record uses
            // Convert2DelegateMissionInvadeInfo, which in turn converts its own events and lost
            // items.
            foreach (ProHiredCaptainInfo proCaptainInfo in proInfo.HiredCaptainList)
            {
                info.m_captainList.Add(Convert2NpcCaptainInfo(proCaptainInfo));
            }
            foreach (ProItemInfo proCompleteRewardInfo in proInfo.CompleteRewardList)
            {
                info.m_completeRewardList.Add(Convert2ItemInfo(proCompleteRewardInfo));
            }
            foreach (ProItemInfo proProcessRewardInfo in proInfo.ProcessRewardList)
            {
                info.m_processRewardList.Add(Convert2ItemInfo(proProcessRewardInfo));
            }
            foreach (ProDelegateMissionInvadeInfo proInvadeInfo in proInfo.InvadeInfo)
            {
                info.m_invadeInfoList.Add(Convert2DelegateMissionInvadeInfo(proInvadeInfo));
            }
            info.m_destroyCaptainInstanceIdList.AddRange(proInfo.DestroyCaptainInstanceIdList);
            // The guard leaves m_currInvadingPlayerInfo unassigned when no invader is present; the
            // player converter alone would have written null.
            if (proInfo.CurrInvadingPlayerInfo != null)
            {
                info.m_currInvadingPlayerInfo = Convert2PlayerSimpleInfo(proInfo.CurrInvadingPlayerInfo);
            }
            // Static buff ids are copied as a block after the converted lists; the order of these
            // appends does not affect the result.
            info.m_hiredCaptainStaticBufList.AddRange(proInfo.HiredCaptainStaticBufList);
            return info;
        }

        /// <summary>
        /// Mirror of Convert2DelegateMissionInfo. m_sourceSignal is passed to Convert2ProSignalInfo
        /// without a check, so a mission must always hold a source signal before it is sent.
        /// </summary>
        public static ProDelegateMissionInfo Convert2ProDelegateMissionInfo(DelegateMissionInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProDelegateMissionInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1536(info);
            }
            ProDelegateMissionInfo proInfo = new ProDelegateMissionInfo {
                State = (int) info.m_state,
                SouceSignal = Convert2ProSignalInfo(info.m_sourceSignal),
                StartTime = info.m_startTime.Ticks,
                CompleteTime = info.m_completeTime.Ticks,
                InvadeStartTime = info.m_invadeStartTime.Ticks,
                RewardMultiES = info.m_rewardMulti_ES,
                CurrDelegateMissionPoolCount = info.m_currDelegateMissionPoolCount,
                CurrGuildRewardMulti = info.m_currGuildRewardMulti
            };
            // Model captains are NpcCaptainInfo but are sent as hired-captain protocol entries
            // through Convert2ProHiredCaptainInfo. Each list keeps the model order.
            foreach (NpcCaptainInfo captainInfo in info.m_captainList)
            {
                proInfo.HiredCaptainList.Add(Convert2ProHiredCaptainInfo(captainInfo));
            }
            foreach (ItemInfo completeRewardInfo in info.m_completeRewardList)
            {
                proInfo.CompleteRewardList.Add(Convert2ProItemInfo(completeRewardInfo));
            }
            foreach (ItemInfo processRewardInfo in info.m_processRewardList)
            {
                proInfo.ProcessRewardList.Add(Convert2ProItemInfo(processRewardInfo));
            }
            foreach (DelegateMissionInvadeInfo invadeInfo in info.m_invadeInfoList)
            {
                proInfo.InvadeInfo.Add(Convert2ProDelegateMissionInvadeInfo(invadeInfo));
            }
            proInfo.DestroyCaptainInstanceIdList.AddRange(info.m_destroyCaptainInstanceIdList);
            // Mirrors the inbound guard: no invader means CurrInvadingPlayerInfo stays unset in
            // the message.
            if (info.m_currInvadingPlayerInfo != null)
            {
                proInfo.CurrInvadingPlayerInfo = Convert2ProPlayerSimpleInfo(info.m_currInvadingPlayerInfo);
            }
            proInfo.HiredCaptainStaticBufList.AddRange(info.m_hiredCaptainStaticBufList);
            return proInfo;
        }

        /// <summary>
        /// Plain two-field copy; the model's ID maps to the protocol's Id.
        /// </summary>
        public static ProIdLevelInfo Convert2ProIdLevelInfo(IdLevelInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProIdLevelInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1537(info);
            }
            return new ProIdLevelInfo { Id = info.ID, Level = info.Level };
        }

        /// <summary>
        /// Reverse copy of Convert2ProIdLevelInfo: Id to ID, Level to Level. proInfo is not
        /// null-checked.
        /// </summary>
        public static IdLevelInfo Convert2IdLevelInfo(ProIdLevelInfo proInfo)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2IdLevelInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1538(proInfo);
            }
            return new IdLevelInfo { ID = proInfo.Id, Level = proInfo.Level };
        }

        /// <summary>
        /// Only the level and current ship are carried. The protocol's CurrShip becomes
        /// m_currShipId, and the protocol type is named for hired captains while the model type is
        /// named for NPC captains.
        /// </summary>
        public static NpcCaptainSimpleDynamicInfo Convert2NpcCaptainSimpleDynamicInfo(ProHiredCaptainSimpleDynamicInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2NpcCaptainSimpleDynamicInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1539(info);
            }
            return new NpcCaptainSimpleDynamicInfo { m_level = info.Level, m_currShipId = info.CurrShip };
        }

        /// <summary>
        /// Inverse of Convert2NpcCaptainSimpleDynamicInfo with the same two-field pairing; a null
        /// info throws on the first member read.
        /// </summary>
        public static ProHiredCaptainSimpleDynamicInfo Convert2ProHiredCaptainSimpleDynamicInfo(NpcCaptainSimpleDynamicInfo info)
        {
            IL.DelegateBridge hotfix = __Hotfix_Convert2ProHiredCaptainSimpleDynamicInfo;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1540(info);
            }
            return new ProHiredCaptainSimpleDynamicInfo { Level = info.m_level, CurrShip = info.m_currShipId };
        }
    }
}
