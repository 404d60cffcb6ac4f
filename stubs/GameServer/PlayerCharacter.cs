// Stand-in for the game server: one account's character and the data sections the client is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// A character as the server keeps it, with the version of each data section it sends. A
    /// section goes to the client at PlayerInfoInit when the version the client holds differs.
    /// </summary>
    public partial class PlayerCharacter
    {
        /// <summary>
        /// A ship in one of the character's hangars, with its own data section version.
        /// </summary>
        public class HangarShip
        {
            public int Index;
            public ulong InstanceId;
            public int ConfigId;
            public string Name = string.Empty;
            public int Version = NewFirstVersion();
            // The item store slot of its unpacked ship item.
            public int StoreIndex = -1;
            // PVEDestroy once it is destroyed in space, until it is salvaged.
            public EllaLio.ProjectX.Common.ShipDestroyState DestroyState;
        }

        /// <summary>
        /// An item in the character's item store, at its index there.
        /// </summary>
        public class StoreItem
        {
            public int Index;
            public int ItemType;
            public int ConfigId;
            public long Count;
            public bool IsBind;
            public uint Version = 1;
            // ItemSuspendReason bits: EquipOnShip (1) for an item fitted in a ship's slot.
            public uint Flag;
            // A ship item's own id (the hangar unpacks it by this id); 0 for other items.
            public ulong InstanceId;

            public ProStoreItemInfo ToProto()
            {
                return new ProStoreItemInfo
                {
                    Index = Index,
                    Version = Version,
                    Deleted = Count <= 0,
                    Flag = Flag,
                    ItemInfo = new ProItemInfo { ItemType = ItemType, ConfigId = ConfigId, Count = (int)Count, IsBind = IsBind, InstanceId = InstanceId },
                };
            }
        }

        // The client's ship instance holds three high slots and two middle slots.
        public const int HighSlotCount = 3;
        public const int MiddleSlotCount = 2;

        public string GameUserId;
        public string PlatformAuthId;
        public string Name;
        public int GrandFaction;
        public int Profession;
        public int Gender;
        public int AvatarId;
        public DateTime CreateTime;

        public int SolarSystemId;
        public int SpaceStationId;
        public bool IsInSpace;
        public int Level = 1;
        public uint ExpCurr;
        public ulong BindMoney;
        public ulong TradeMoney;
        public ulong RealMoney;
        public int FreeBasicProperties;

        // A section's first version is one no other character or earlier server run has used:
        // the client keeps its sections by login user across servers and takes a held version
        // that matches as up to date. The client holds a version in 16 bits (DataSection.Version),
        // so first versions stay below 61000, a thousand apart, leaving room for a run's changes.
        private static int s_lastFirstVersion = Environment.TickCount & 0x3fffffff;

        public int LevelMiscVersion = NewFirstVersion();
        public int SpaceBasicVersion = NewFirstVersion();
        public int PropertiesBasicVersion = NewFirstVersion();
        public int MotherShipBasicVersion = NewFirstVersion();
        public int QuestVersion = NewFirstVersion();
        public int FunctionOpenStateVersion = NewFirstVersion();

        public static int NewFirstVersion()
        {
            return 1000 + (System.Threading.Interlocked.Add(ref s_lastFirstVersion, 1000) & 0x3fffffff) % 60000;
        }
        // The item store's one block (start index 0); sent once the store holds an item.
        public int ItemStoreVersion = NewFirstVersion();

        // The item store by index; an emptied slot stays, with no count, until an item takes it.
        public readonly List<StoreItem> StoreItems = new List<StoreItem>();

        // Quests: the ids the character has completed (one bit each, 64 a word, as the client's
        // completion set reads them) and today's completed free quests. A new character has
        // none and no quest in progress.
        public readonly List<ulong> QuestCompletionSet = new List<ulong>();
        public int DailyFreeQuestCompleteCount;

        // By hangar index.
        public readonly List<HangarShip> Ships = new List<HangarShip>();

        // The system functions whose open animation the client has shown.
        public readonly HashSet<int> FunctionOpenAnimationsShown = new HashSet<int>();

        // 0 while the character is in no team.
        public uint TeamInstanceId;

        // Set by the first WorldEnterReq; a later one resumes.
        public bool HasEnteredWorld;

        public ProPlayerBasicStaticInfo BuildBasicStaticInfo(DateTime now, long disconnectTimeoutMilliseconds)
        {
            return new ProPlayerBasicStaticInfo
            {
                GameUserId = GameUserId,
                PlatformAuthId = PlatformAuthId,
                CharactorPlayerName = Name,
                Gender = Gender,
                MotherLand = GrandFaction,
                Profession = Profession,
                AvatarId = AvatarId,
                CreateTime = CreateTime.Ticks,
                NextDailyRefreshTime = NextDailyRefreshTime(now).Ticks,
                NextWeeklyRefreshTime = NextWeeklyRefreshTime(now).Ticks,
                DisconnectTimeoutTime = disconnectTimeoutMilliseconds,
            };
        }

        /// <summary>
        /// The versions of every section the server holds for this character; sections it does
        /// not keep stay at 0, as the client's empty ones do.
        /// </summary>
        public DSVersionNtf BuildDSVersion()
        {
            return new DSVersionNtf
            {
                DSLevelMiscVersion = LevelMiscVersion,
                DSSpaceBasicVersion = SpaceBasicVersion,
                DSPropertiesBasicVersion = PropertiesBasicVersion,
                DSMotherShipBasicVersion = MotherShipBasicVersion,
                DSQuestVersion = QuestVersion,
                DSUserGuideVersion = UserGuideVersion,
                DSChipSlotVersion = ChipSlotVersion,
                DSSkillVersion = SkillVersion,
                DSProduceVersion = ProduceVersion,
                DSTechVersion = TechVersion,
                DSFactionVersion = FactionVersion,
                DSSignalVersion = SignalVersion,
                DSDelegateMissionVersion = DelegateMissionVersion,
                DSActivityVersion = ActivityVersion,
                DSShipCustomTemplateVersion = ShipTemplateVersion,
                DSItemStoreVersionList = DSItemStoreVersionCount > 0 ? new List<int> { ItemStoreVersion } : new List<int>(),
                DSKillRecordVersionList = DSKillRecordCount > 0 ? new List<uint> { (uint)KillRecordVersion } : new List<uint>(),
                DSMotherShipHangarVersionList = Ships.ConvertAll(ship => ship.Version),
                DSHiredCaptainVersionList = HiredCaptains.ConvertAll(captain => (uint)captain.Version),
            };
        }

        // The item store's sections: none while the store has never held an item.
        public int DSItemStoreVersionCount
        {
            get { return StoreItems.Count > 0 ? 1 : 0; }
        }

        public DSItemStoreNtf BuildItemStoreNtf()
        {
            var info = new ProDSItemStoreInfo { StartIndex = 0, Version = ItemStoreVersion };
            info.ItemList.AddRange(StoreItems.ConvertAll(item => item.ToProto()));
            return new DSItemStoreNtf { DSItemStoreInfo = info };
        }

        /// <summary>
        /// Adds count (a negative count takes) of an item to the store: to the slot that holds the
        /// same item, else to the first empty slot, else to a new one; the changed slot.
        /// </summary>
        public StoreItem ChangeStoreItem(int itemType, int configId, bool isBind, long count)
        {
            var item = StoreItems.Find(i => i.Count > 0 && i.Flag == 0 && i.ItemType == itemType && i.ConfigId == configId && i.IsBind == isBind)
                ?? StoreItems.Find(i => i.Count <= 0);
            if (item == null)
            {
                item = new StoreItem { Index = StoreItems.Count };
                StoreItems.Add(item);
            }
            else if (item.Count <= 0)
            {
                item.Count = 0;
                item.Flag = 0;
            }
            // A slot filled anew holds a new item: the server's instance id (the client's own ids
            // are only for what it adds alone, and would meet the server's).
            if (item.Count <= 0)
            {
                item.InstanceId = ++LastItemInstanceId;
            }
            item.ItemType = itemType;
            item.ConfigId = configId;
            item.IsBind = isBind;
            item.Count += count;
            item.Version++;
            ItemStoreVersion++;
            return item;
        }

        /// <summary>
        /// The amount of a currency (EllaLio.ConfigData.CurrencyType) the character holds.
        /// </summary>
        public ulong GetCurrency(CurrencyType type)
        {
            switch (type)
            {
                case CurrencyType.CurrencyType_BindMoney: return BindMoney;
                case CurrencyType.CurrencyType_TradeMoney: return TradeMoney;
                case CurrencyType.CurrencyType_RealMoney: return RealMoney;
            }
            ulong credit;
            return CreditCurrencies.TryGetValue(type, out credit) ? credit : 0;
        }

        /// <summary>
        /// Changes a currency by change (it never goes below 0); the new amount.
        /// </summary>
        public ulong ChangeCurrency(CurrencyType type, long change)
        {
            var amount = (ulong)Math.Max(0, (long)GetCurrency(type) + change);
            switch (type)
            {
                case CurrencyType.CurrencyType_BindMoney: BindMoney = amount; break;
                case CurrencyType.CurrencyType_TradeMoney: TradeMoney = amount; break;
                case CurrencyType.CurrencyType_RealMoney: RealMoney = amount; break;
                case CurrencyType.CurrencyType_CreditCurrency_One:
                case CurrencyType.CurrencyType_CreditCurrency_ECD:
                case CurrencyType.CurrencyType_CreditCurrency_NEF:
                case CurrencyType.CurrencyType_CreditCurrency_RS:
                case CurrencyType.CurrencyType_CreditCurrency_OE:
                case CurrencyType.CurrencyType_CreditCurrency_USG:
                case CurrencyType.CurrencyType_CreditCurrency_CIV:
                    CreditCurrencies[type] = amount;
                    break;
            }
            LevelMiscVersion++;
            return amount;
        }

        public DSPlayerLevelMiscNtf BuildLevelMiscNtf()
        {
            return new DSPlayerLevelMiscNtf
            {
                Level = Level,
                ExpCurr = ExpCurr,
                BindMoney = BindMoney,
                TradeMoney = TradeMoney,
                RealMoney = RealMoney,
                CreditCurrencyList = CreditCurrencies.Select(pair => new ProCreditCurrencyInfo { Id = (int)pair.Key, Value = pair.Value }).ToList(),
                Version = LevelMiscVersion,
            };
        }

        public DSPlayerSpaceBasicNtf BuildSpaceBasicNtf()
        {
            return new DSPlayerSpaceBasicNtf
            {
                BasedSpaceStationId = SpaceStationId,
                SolarSystemId = SolarSystemId,
                IsInSpace = IsInSpace,
                ShipInstanceId = CurrShipInstanceId,
                Version = SpaceBasicVersion,
            };
        }

        public DSPlayerPropertiesNtf BuildPropertiesNtf()
        {
            return new DSPlayerPropertiesNtf
            {
                FreeBasicProperties = FreeBasicProperties,
                Version = PropertiesBasicVersion,
                PropertiesBasicAttack = (int)GetBasicPropertiesById(EllaLio.ConfigData.PropertiesId.PropertiesId_CharactorAttack_Base),
                PropertiesBasicDefence = (int)GetBasicPropertiesById(EllaLio.ConfigData.PropertiesId.PropertiesId_CharactorDefence_Base),
                PropertiesBasicDrive = (int)GetBasicPropertiesById(EllaLio.ConfigData.PropertiesId.PropertiesId_CharactorDrive_Base),
                PropertiesBasicElectron = (int)GetBasicPropertiesById(EllaLio.ConfigData.PropertiesId.PropertiesId_CharactorElectron_Base),
            };
        }

        public DSMotherShipBasicNtf BuildMotherShipBasicNtf()
        {
            return new DSMotherShipBasicNtf
            {
                BasedSpaceStationId = BaseStationId,
                SolarSystemId = BaseSolarSystemId,
                MSRedeployInfo = EllaLio.ProjectX.Common.CommonLogicUtil.Convert2ProMSRedeployInfo(Redeploy),
                Version = MotherShipBasicVersion,
            };
        }

        /// <summary>
        /// The hangar's section: the ship docked (state 0, in the hangar), its store item, its
        /// fitted slots (-1 for none), each high slot's clip as the server holds it (an empty
        /// entry for none) and the item store slots of its hold.
        /// </summary>
        public DSMotherShipHangarNtf BuildHangarNtf(HangarShip ship)
        {
            var data = new ProShipInstanceData
            {
                InstanceId = ship.InstanceId,
                ShipConfigId = ship.ConfigId,
                ShipName = ship.Name,
                State = (int)ShipStateOf(ship),
                DestroyState = (int)ship.DestroyState,
            };
            for (var i = 0; i < HighSlotCount; i++)
            {
                data.HighSlotList.Add(FittedStoreIndex(ship, i));
                data.HighSlotAmmoList.Add(SlotAmmo(ship, i) ?? new ProAmmoStoreItemInfo());
            }
            for (var i = 0; i < MiddleSlotCount; i++)
            {
                data.MiddleSlotList.Add(FittedStoreIndex(ship, i, ShipEquipSlotType.ShipEquipSlotType_Middle));
            }
            data.StoreItemList.AddRange(ShipStore(ship));
            return new DSMotherShipHangarNtf
            {
                HangarInfo = new ProDSShipHangarInfo
                {
                    Index = ship.Index,
                    StoreIndex = ship.StoreIndex,
                    Version = ship.Version,
                    ShipInfo = data,
                },
            };
        }

        public DSQuestInfoNtf BuildQuestInfoNtf()
        {
            var ntf = new DSQuestInfoNtf
            {
                DailyFreeQuestCompleteCount = DailyFreeQuestCompleteCount,
                Version = QuestVersion,
            };
            ntf.QuestCompletionSet.AddRange(QuestCompletionSet);
            ntf.ProcessingList.AddRange(QuestProcessingList);
            ntf.WaitForAcceptList.AddRange(QuestWaitForAcceptList);
            return ntf;
        }

        /// <summary>
        /// How the team's other members see this one.
        /// </summary>
        public ProTeamMemberInfo BuildTeamMemberInfo()
        {
            return new ProTeamMemberInfo
            {
                PlayerName = Name,
                CharLevel = Level,
                CharAvatarId = AvatarId,
                PlayerGameUserId = GameUserId,
                CurrSolarSystemId = SolarSystemId,
                IsInSpace = IsInSpace,
                CurrSpaceStationId = IsInSpace ? 0 : SpaceStationId,
            };
        }

        /// <summary>
        /// How other players see this one (the station's player list).
        /// </summary>
        public ProPlayerSimplestInfo BuildSimplestInfo()
        {
            return new ProPlayerSimplestInfo
            {
                PlayerGameUserId = GameUserId,
                Name = Name,
                Level = Level,
                AvatarId = AvatarId,
                Profession = Profession,
            };
        }

        /// <summary>
        /// The client's rule (ProjectXPlayerContext.CalcNextDailyRefreshTime): tomorrow at 04:00.
        /// </summary>
        public static DateTime NextDailyRefreshTime(DateTime now)
        {
            return now.Date.AddDays(1).AddHours(4);
        }

        /// <summary>
        /// The client's rule (CalcNextWeeklyRefreshTime): the Monday after this week, at 02:00.
        /// </summary>
        public static DateTime NextWeeklyRefreshTime(DateTime now)
        {
            return now.Date.AddDays(7 - (int)now.DayOfWeek + 1).AddHours(2);
        }
    }
}
