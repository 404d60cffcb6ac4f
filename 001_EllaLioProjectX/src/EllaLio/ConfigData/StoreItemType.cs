/*
 * Numbers the kinds of stored item from 0 to 20, with the same value in C# and on the wire.
 * QuestGrandFactionRewardInfoRewardList, RecommendItemInfo and SignalInfoMonsterDropInfo each hold
 * one as their item type. In each of them an unset type holds 0, StoreItemType_Ship. Several names
 * appear twice under different values, so a check must name the exact member it means.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"StoreItemType")]
    public enum StoreItemType
    {
        /// <summary>
        /// Ship is 0, so every StoreItemType field that is never set reads as a ship.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Ship", Value = 0)]
        StoreItemType_Ship = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Weapon", Value = 1)]
        StoreItemType_Weapon = 1,
        /// <summary>
        /// Equip (2) and Equipment (17) are different values, as are Ship (0) and SpaceShip (18).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Equip", Value = 2)]
        StoreItemType_Equip = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_NormalAmmo", Value = 3)]
        StoreItemType_NormalAmmo = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_MissileAmmo", Value = 4)]
        StoreItemType_MissileAmmo = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_DroneAmmo", Value = 5)]
        StoreItemType_DroneAmmo = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Chip", Value = 6)]
        StoreItemType_Chip = 6,
        /// <summary>
        /// ProduceBlueprint (7) and GuildProduceTemplete (15) are separate values.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_ProduceBlueprint", Value = 7)]
        StoreItemType_ProduceBlueprint = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Normal", Value = 8)]
        StoreItemType_Normal = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_FeatsBook", Value = 9)]
        StoreItemType_FeatsBook = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_CrackBox", Value = 10)]
        StoreItemType_CrackBox = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_QuestItem", Value = 11)]
        StoreItemType_QuestItem = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Mineral", Value = 12)]
        StoreItemType_Mineral = 12,
        /// <summary>
        /// StoreItemType_Currency is 13 and the unprefixed Currency is 19. The two never compare
        /// equal, so code testing for currency must use the one it stores.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Currency", Value = 13)]
        StoreItemType_Currency = 13,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_PlayerHeadIcon", Value = 14)]
        StoreItemType_PlayerHeadIcon = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_GuildProduceTemplete", Value = 15)]
        StoreItemType_GuildProduceTemplete = 15,
        /// <summary>
        /// StoreItemType_Item (16) is distinct from StoreItemType_Normal (8).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Item", Value = 16)]
        StoreItemType_Item = 16,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Equipment", Value = 17)]
        StoreItemType_Equipment = 17,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_SpaceShip", Value = 18)]
        StoreItemType_SpaceShip = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = @"Currency", Value = 19)]
        Currency = 19,
        /// <summary>
        /// Max is 20, one above the largest other value, Currency (19). Values 0 to 19 are all
        /// used, so a new member must come after 19, and Max moves if it is to stay the top value.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StoreItemType_Max", Value = 20)]
        StoreItemType_Max = 20,
    }
}
