using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using GameServer;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// The hangar's requests through the screens' own net tasks against the stand-in server: a
    /// new character logged in and docked, as the login screens leave it.
    /// </summary>
    [Collection("GameManager")]
    public class HangarTests : IDisposable
    {
        private readonly GuildServerWorld m_world;
        private readonly GameServerHost m_server;
        private readonly ProjectXPlayerContext m_ctx;

        public HangarTests()
        {
            // A new character logged in and docked, as the login screens' net tasks leave it.
            m_world = new GuildServerWorld("pilot", "Ada Dock");
            m_server = m_world.Server;
            m_ctx = m_world.Ctx;
        }

        public void Dispose()
        {
            m_world.Dispose();
        }

        [Fact]
        public void TheStarterShipIsTheCurrentShipAndItsAmmoReloadIsAnswered()
        {
            // The space section names the starter ship as the one the character flies, so the
            // station's prepare finds it (SpaceStationUITask.AutoReLoadAmmo).
            var ship = m_ctx.GetLBCharacter().GetCurrShip() as LBStaticPlayerShipClient;
            Assert.NotNull(ship);
            Assert.Equal(0, ship.GetHangarIndex());
            var reload = new AutoReloadAmmoReqNetTask(ship.GetHangarIndex(), false);
            m_world.Run(reload);
            Assert.Equal(0, reload.AckResult);
            // One count a high slot; nothing is fitted, so nothing is loaded.
            Assert.Equal(new[] { 0, 0, 0 }, reload.m_ammoAddList);

            // A hangar that holds no ship is refused with the client's code.
            var refused = new AutoReloadAmmoReqNetTask(5, false);
            m_world.Run(refused);
            Assert.Equal(ErrorCode.ErrCodeAutoReloadAmmoNotValidData, refused.AckResult);
        }

        [Fact]
        public void TheShipFormulasReadTheShipRowAndTheCharacterGainsByTheirIds()
        {
            // ShipShield_Final reads its base (the row's ShieldMax) and the character's defence
            // gain by number; the enum's names must stand on those numbers.
            var ship = m_ctx.GetLBCharacter().GetCurrShip() as LBStaticPlayerShipClient;
            var calc = ship.GetLBPropertiesCalc();
            var row = ship.GetShipConfInfo();
            var defenceGain = calc.CalcPropertiesById(PropertiesId.PropertiesId_CharactorDefenceGain_Final);
            Assert.True(defenceGain > 0);
            Assert.Equal(row.ShieldMax * (1 + defenceGain), calc.CalcPropertiesById(PropertiesId.PropertiesId_ShipShield_Final), 3);
            Assert.Equal(row.CruiseSpeedMax * (1 + calc.CalcPropertiesById(PropertiesId.PropertiesId_CharactorDriveGain_Final)),
                calc.CalcPropertiesById(PropertiesId.PropertiesId_ShipMaxSpeedNoBooster_Final), 3);
            Assert.Equal(row.StoreSize, calc.CalcPropertiesById(PropertiesId.PropertiesId_ShipItemStoreSize_Final));
        }

        [Fact]
        public void TheShipPropertiesPanelShowsEachArmorResistInTheRowOfItsShieldResist()
        {
            // The item detail's ship properties part, its controller bound, filled from the flag
            // ship 34701's item (its resist row is shipped): heat in the fire row, kinetic in the
            // energy row, armour as shield.
            var root = PrefabFileReader.Read(File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath,
                "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/CommonItemDetailInfoShipPropertiesUIPrefab.prefab")));
            var panel = PrefabControllerBase.AddControllerToGameObject(root, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonItemDetailInfoShipUIController"), "CommonItemDetailInfoShipUIController");
            panel.BindFields();
            var row = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(34701);
            var item = new LBStoreItemClient(new StoreItemInfo { m_itemInfo = new ItemInfo { m_type = StoreItemType.StoreItemType_Ship, m_configId = row.ID, m_count = 1 } });
            panel.GetType().GetMethod("UpdateShipDetailInfoUI", new[] { typeof(ILBItem) }).Invoke(panel, new object[] { item });
            var shield = ConfigDataHelper.ConfigDataLoader.GetConfigDataDamageResistInfo(row.ShieldDamageResistInfoId);
            var armor = ConfigDataHelper.ConfigDataLoader.GetConfigDataDamageResistInfo(row.ArmorDamageResistInfoId);
            Assert.NotEqual(armor.Resist2Heat, armor.Resist2Kinetic);
            Func<string, string> shown = path => root.transform.Find("Viewport/Content/DefenseInfo/" + path + "/ValueText").GetComponent<UnityEngine.UI.Text>().text;
            Assert.Equal(StringFormatUtil.ConvertFloatToPercentageString(shield.Resist2Heat), shown("ShieldResistanceInfo/FireDamage"));
            Assert.Equal(StringFormatUtil.ConvertFloatToPercentageString(armor.Resist2Heat), shown("ArmorResistanceInfo/FireDamage"));
            Assert.Equal(StringFormatUtil.ConvertFloatToPercentageString(shield.Resist2Kinetic), shown("ShieldResistanceInfo/EnergyDamage"));
            Assert.Equal(StringFormatUtil.ConvertFloatToPercentageString(armor.Resist2Kinetic), shown("ArmorResistanceInfo/EnergyDamage"));
            UnityEngine.Object.Destroy(root);
        }

        [Fact]
        public void AWeaponFromTheItemStoreIsFittedIntoAnEmptyHighSlotAndTakenOffAgain()
        {
            // Two weapons (ConfigDataWeaponInfo 23001, shop good 23001) and a repair part
            // (good 22001) bought at the station's quartermaster into the item store.
            var character = m_server.Store.ListOnlineCharactersIn(m_ctx.GetLBCharacter().GetSolarSystemId(), null)[0];
            character.BindMoney = 1000;
            var greet = new InStationNpcDialogStartReqNetTask(22001);
            m_world.Run(greet);
            Assert.Equal(0, greet.StartNpcDialogReqResult);
            var buy = new NpcShopBuyItemReqNetTask(new System.Collections.Generic.List<EllaLio.ProjectX.Protocol.ProIdValueInfo>
            {
                new EllaLio.ProjectX.Protocol.ProIdValueInfo { Id = 23001, Value = 2 },
                new EllaLio.ProjectX.Protocol.ProIdValueInfo { Id = 22001, Value = 1 },
            });
            m_world.Run(buy);
            Assert.Equal(0, buy.Result);
            var store = m_ctx.GetLBItemStore();
            var weapon = store.GetMSStoreItemById(StoreItemType.StoreItemType_Weapon, 23001);
            var ship = m_ctx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0) as LBStaticPlayerShipClient;
            var slot = ship.GetLBWeaponEquip().GetHighSlotGroup(0);
            Assert.True(slot.IsGroupEmpty());

            var fit = new HangarShipAddWeaponEquip2SlotReqNetTask(ship.GetHangarIndex(), (int)ShipEquipSlotType.ShipEquipSlotType_High, 0, weapon.GetStoreItemIndex());
            m_world.Run(fit);
            Assert.Equal(0, fit.m_ackResult);
            Assert.False(slot.IsGroupEmpty());
            Assert.Equal(23001, slot.GetItemConfId());
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Weapon, 23001));

            // A high slot takes weapons only: the repair part is refused with the client's code.
            var part = new HangarShipAddWeaponEquip2SlotReqNetTask(ship.GetHangarIndex(), (int)ShipEquipSlotType.ShipEquipSlotType_High, 1,
                store.GetMSStoreItemById(StoreItemType.StoreItemType_Normal, 400101).GetStoreItemIndex());
            m_world.Run(part);
            Assert.Equal(ErrorCode.ErrCodeShipStaticWeaponEquipSlotTypeWrong, part.m_ackResult);

            var off = new HangarShipRemoveWeaponEquip2SlotReqNetTask(ship.GetHangarIndex(), (int)ShipEquipSlotType.ShipEquipSlotType_High, 0, 1);
            m_world.Run(off);
            Assert.Equal(0, off.AckResult);
            Assert.True(slot.IsGroupEmpty());
            Assert.Equal(2, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Weapon, 23001));
        }

        [Fact]
        public void TheFittingPreviewTakesAWeaponInAHighSlotOnlyAsTheClientChecks()
        {
            // The fitting screen previews a chosen item on a copy of the ship
            // (WeaponEquipSetUITask.SetItemToFakeShipSlotGroup); a weapon put into a slot that
            // does not take it (a low slot) is refused there and the slot stays empty.
            var ship = m_ctx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0) as LBStaticPlayerShipClient;
            var fake = ship.CreateFakeStaticShip();
            var setup = fake.GetLBWeaponEquipSetup() as LogicBlockShipCompFakeWeaponEquipSetupClient4PlayerShip;
            var low = fake.GetLBWeaponEquip().GetLowSlotGroup(0);
            Assert.False(setup.SetItem2SlotGroup(low, StoreItemType.StoreItemType_Weapon, 23001));
            Assert.True(low.IsGroupEmpty());
            var high = fake.GetLBWeaponEquip().GetHighSlotGroup(0);
            Assert.True(setup.SetItem2SlotGroup(high, StoreItemType.StoreItemType_Weapon, 23001));
            Assert.Equal(23001, high.GetItemConfId());
            // The real ship is untouched by the preview.
            Assert.True(ship.GetLBWeaponEquip().GetHighSlotGroup(0).IsGroupEmpty());
        }

        [Fact]
        public void AFittedWeaponLoadsItsAmmoFromTheItemStoreUpToItsClip()
        {
            // The GM panel's command gives a weapon and 15 rounds of its ammo (ConfigDataAmmoInfo
            // 300101, in the weapon's AvailableAmmoType; its clip holds 10).
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 1 ConfigId 23001 Count 1"));
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 3 ConfigId 300101 Count 15"));
            var store = m_ctx.GetLBItemStore();
            m_world.Tick(() => store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101) == 15);
            var ship = m_ctx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0) as LBStaticPlayerShipClient;
            var ammo = store.GetMSStoreItemById(StoreItemType.StoreItemType_NormalAmmo, 300101);

            // No weapon in the slot yet: nothing to load.
            var empty = new HangarShipReloadAmmoReqNetTask(0, 0, ammo.GetStoreItemIndex());
            m_world.Run(empty);
            Assert.Equal(ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty, empty.AckResult);

            m_world.Run(new HangarShipAddWeaponEquip2SlotReqNetTask(0, (int)ShipEquipSlotType.ShipEquipSlotType_High, 0,
                store.GetMSStoreItemById(StoreItemType.StoreItemType_Weapon, 23001).GetStoreItemIndex()));
            // The fitting loads a clip (10) of the store's ammo, client and server alike; the clip
            // is full, so a reload takes no more.
            var slot = ship.GetLBWeaponEquip().GetHighSlotGroup(0);
            Assert.Equal(300101, slot.GetAmmoConfId());
            Assert.Equal(10, slot.GetAmmoCount());
            Assert.Equal(5, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101));
            var full = new HangarShipReloadAmmoReqNetTask(0, 0, ammo.GetStoreItemIndex());
            m_world.Run(full);
            Assert.Equal(ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotEnoughClip, full.AckResult);

            // Taken off, the weapon's rounds go back into the store with it.
            var off = new HangarShipRemoveWeaponEquip2SlotReqNetTask(0, (int)ShipEquipSlotType.ShipEquipSlotType_High, 0, 1);
            m_world.Run(off);
            Assert.Equal(0, off.AckResult);
            Assert.Equal(15, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101));
        }

        [Fact]
        public void AShipTemplateIsAppliedWithTheStoresWeaponsOnlyAndNotToAShipFittedSoAlready()
        {
            // The predefined template 23001 (ConfigDataShipPreCustomTemplateInfo) fits railguns
            // into the starter ship's first two high slots; the store holds one.
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 1 ConfigId 23001 Count 1"));
            var store = m_ctx.GetLBItemStore();
            m_world.Tick(() => store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Weapon, 23001) == 1);
            var ship = m_ctx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0) as LBStaticPlayerShipClient;
            var shipInstanceId = ship.GetShipDataContainer().GetInstanceId();
            var lacking = new ShipCustomTemplateApplyReqNetTask(true, 23001, shipInstanceId);
            m_world.Run(lacking);
            Assert.Equal(ErrorCode.ErrCodeShipCustomTemplateApplyBindMoneyError, lacking.Result);
            Assert.True(ship.GetLBWeaponEquip().GetHighSlotGroup(0).IsGroupEmpty());

            // With a second railgun both slots are fitted from the store.
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 1 ConfigId 23001 Count 1"));
            m_world.Tick(() => store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Weapon, 23001) == 2);
            var apply = new ShipCustomTemplateApplyReqNetTask(true, 23001, shipInstanceId);
            m_world.Run(apply);
            Assert.Equal(0, apply.Result);
            Assert.Equal(23001, ship.GetLBWeaponEquip().GetHighSlotGroup(0).GetItemConfId());
            Assert.Equal(23001, ship.GetLBWeaponEquip().GetHighSlotGroup(1).GetItemConfId());
            Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Weapon, 23001));

            // Its fit saved as a template (the rounds loaded with the railguns too): the ship wears
            // it already, as the client's own check says; a template the character has not saved is none.
            var templates = (LogicBlockShipCustomTemplateClient)m_ctx.GetLBShipCustomTemplate();
            var saved = templates.GetCustomTemplateByShip(ship, (name, temp) => name + temp);
            m_world.Run(new ShipCustomTemplateAddReqNetTask(saved));
            Assert.True(templates.IsShipSameWithCustomTemplate(saved, ship));
            var again = new ShipCustomTemplateApplyReqNetTask(false, 0, shipInstanceId);
            m_world.Run(again);
            Assert.Equal(ErrorCode.ErrCodeShipCustomTemplateApplySameWithTemplateError, again.Result);
            // The predefined template names no rounds: to the client's check another fit, applied again.
            Assert.False(templates.IsShipSameWithCustomTemplate(templates.GetPreCustomTemplateInConf(ship.GetShipConfInfo().ID)[0], ship));
            var predefined = new ShipCustomTemplateApplyReqNetTask(true, 23001, shipInstanceId);
            m_world.Run(predefined);
            Assert.Equal(0, predefined.Result);
            var unsaved = new ShipCustomTemplateRemoveReqNetTask(1);
            m_world.Run(unsaved);
            Assert.Equal(ErrorCode.ErrCodeShipCustomTemplateIndexError, unsaved.Result);
        }

        [Fact]
        public void TheAmmoReloadScreensSetCountsTheSlotsRoundsFromTheStoreWithinTheClip()
        {
            // A weapon fitted with 4 rounds of ammo 300101 (its clip holds 10), and 20 more in the store.
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 1 ConfigId 23001 Count 1"));
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 3 ConfigId 300101 Count 4"));
            var store = m_ctx.GetLBItemStore();
            m_world.Tick(() => store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101) == 4);
            m_world.Run(new HangarShipAddWeaponEquip2SlotReqNetTask(0, (int)ShipEquipSlotType.ShipEquipSlotType_High, 0,
                store.GetMSStoreItemById(StoreItemType.StoreItemType_Weapon, 23001).GetStoreItemIndex()));
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 3 ConfigId 300101 Count 20"));
            m_world.Tick(() => store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101) == 20);
            var slot = (m_ctx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0) as LBStaticPlayerShipClient).GetLBWeaponEquip().GetHighSlotGroup(0);
            Assert.Equal(4, slot.GetAmmoCount());

            // Past the clip, and a slot with no weapon: refused, nothing moves.
            var overClip = new HangarShipSetAmmoNetTask(0, new System.Collections.Generic.List<int> { 11, -1, -1 });
            m_world.Run(overClip);
            Assert.Equal(ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotEnoughClip, overClip.AckResult);
            var noWeapon = new HangarShipSetAmmoNetTask(0, new System.Collections.Generic.List<int> { 10, 5, -1 });
            m_world.Run(noWeapon);
            Assert.Equal(ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty, noWeapon.AckResult);
            Assert.Equal(4, slot.GetAmmoCount());

            // Up to the clip from the store, then down to 2: the rounds go back into the store.
            var fill = new HangarShipSetAmmoNetTask(0, new System.Collections.Generic.List<int> { 10, -1, -1 });
            m_world.Run(fill);
            Assert.Equal(0, fill.AckResult);
            Assert.Equal(10, slot.GetAmmoCount());
            Assert.Equal(14, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101));
            var lower = new HangarShipSetAmmoNetTask(0, new System.Collections.Generic.List<int> { 2, -1, -1 });
            m_world.Run(lower);
            Assert.Equal(0, lower.AckResult);
            Assert.Equal(2, slot.GetAmmoCount());
            Assert.Equal(22, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101));

            // The station's auto reload (docked, in its hangar): the server loads the 8 missing
            // rounds from the item store as the client's ack does, so both hold 10 and 14 again
            // and the screen's next fill asks nothing of the store.
            var reload = new AutoReloadAmmoReqNetTask(0, false);
            m_world.Run(reload);
            Assert.Equal(new[] { 8, 0, 0 }, reload.m_ammoAddList);
            Assert.Equal(10, slot.GetAmmoCount());
            Assert.Equal(14, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101));
            var character = m_server.Store.FindCharacter(m_ctx.m_gameUserId);
            Assert.Equal(10, character.SlotAmmo(character.FindShipByIndex(0), 0).Count);
            Assert.Equal(14, character.GetItemCount(StoreItemType.StoreItemType_NormalAmmo, 300101));
        }

        /// <summary>
        /// The hangar screen's weapon slot and replace clicks (the user guide's steps) with no ship
        /// selected in its list (index -1) report false, as with an empty list.
        /// </summary>
        [Fact]
        public void AWeaponSlotClickWithNoShipSelectedReportsFalse()
        {
            var screen = new ShipHangarUITask("ShipHangarUITask");
            typeof(ShipHangarUITask).GetField("m_shipHangarShipInfoCacheList", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(screen, new List<ILBStaticPlayerShip> { m_ctx.GetLBCharacter().GetCurrShip() });
            var selected = typeof(ShipHangarUITask).GetField("m_currSelectShipListIndex", BindingFlags.NonPublic | BindingFlags.Static);
            var before = selected.GetValue(null);
            selected.SetValue(null, -1);
            try
            {
                var results = new List<bool>();
                screen.ClickShipWeaponEquipSlot(ShipEquipSlotType.ShipEquipSlotType_High, 0, results.Add);
                screen.ClickShipWeaponEquipReplaceButton(results.Add);
                Assert.Equal(new[] { false, false }, results);
            }
            finally
            {
                selected.SetValue(null, before);
            }
        }

        /// <summary>
        /// The hangar list's order puts empty entries last and holds two of them equal, so a list
        /// with two empty hangars sorts.
        /// </summary>
        [Fact]
        public void TheHangarListsOrderHoldsTwoEmptyEntriesEqual()
        {
            var compare = typeof(ShipHangarUITask).GetMethod("ShipHangarShipInfoComparer", BindingFlags.NonPublic | BindingFlags.Instance);
            var screen = new ShipHangarUITask("ShipHangarUITask");
            var ship = m_ctx.GetLBCharacter().GetCurrShip();
            Assert.Equal(0, compare.Invoke(screen, new object[] { null, null }));
            Assert.Equal(1, compare.Invoke(screen, new object[] { null, ship }));
            Assert.Equal(-1, compare.Invoke(screen, new object[] { ship, null }));
        }

        [Fact]
        public void AShipItemIsUnpackedIntoAnEmptyHangarOnly()
        {
            // The GM panel's command gives a ship item (ConfigDataSpaceShipInfo 23001).
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 0 ConfigId 23001 Count 1"));
            var store = m_ctx.GetLBItemStore();
            m_world.Tick(() => store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Ship, 23001) == 1);
            var hangars = m_ctx.GetLBShipHangars() as LogicBlockShipHangarsClient;
            var shipItem = store.GetMSStoreItemById(StoreItemType.StoreItemType_Ship, 23001);
            Assert.Equal(1, hangars.GetFirstEmptyShipHangarIndex());

            // The starter ship's hangar is taken.
            var taken = new HangarUnpackShipReqNetTask(0, shipItem.GetInstanceId());
            m_world.Run(taken);
            Assert.Equal(ErrorCode.ErrCodeHangarSlotNotEmpty, taken.Result);

            var unpack = new HangarUnpackShipReqNetTask(1, shipItem.GetInstanceId());
            m_world.Run(unpack);
            Assert.Equal(0, unpack.Result);
            var ship = hangars.GetLBStaticPlayerShipByHangarIndex(1);
            Assert.Equal(23001, ship.GetShipConfInfo().ID);
            Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Ship, 23001));
            // Both hangars hold a ship now.
            var full = new HangarUnpackShipReqNetTask(1, shipItem.GetInstanceId());
            m_world.Run(full);
            Assert.Equal(ErrorCode.ErrCodeHangarNotEnoughSlot, full.Result);
        }
    }
}
