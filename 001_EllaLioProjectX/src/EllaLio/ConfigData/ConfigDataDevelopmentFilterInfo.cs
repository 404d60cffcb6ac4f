/*
 * A protobuf-net row describing a filter: a required ID and eight enum-typed fields on tags 2 to
 * 9. There is one field per category: chip category, chip type, equip, grand faction, ship size,
 * ship type, store item and weapon. Each field holds a single enum value rather than a set, and
 * nothing here combines them or says which ones apply.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDevelopmentFilterInfo")]
    [Serializable]
    public class ConfigDataDevelopmentFilterInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private PropertyCategory _ChipCategoryFilter;
        /// <summary>
        /// A row without a given tag leaves that field at its enum's zero value. Readers therefore
        /// can't tell an unset filter from one set to that value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ChipCategoryFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyCategory ChipCategoryFilter
        {
            get { return _ChipCategoryFilter; }
            set { _ChipCategoryFilter = value; }
        }

        private ChipType _ChipTypeFilter;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ChipTypeFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public ChipType ChipTypeFilter
        {
            get { return _ChipTypeFilter; }
            set { _ChipTypeFilter = value; }
        }

        private EquipCategory _EquipCategoryFilter;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"EquipCategoryFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipCategory EquipCategoryFilter
        {
            get { return _EquipCategoryFilter; }
            set { _EquipCategoryFilter = value; }
        }

        private GrandFaction _GrandFactionFilter;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"GrandFactionFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFactionFilter
        {
            get { return _GrandFactionFilter; }
            set { _GrandFactionFilter = value; }
        }

        private ShipSizeType _ShipSizeTypeFilter;
        /// <summary>
        /// Tags follow the alphabetical order of the property names, so a new filter must take a
        /// fresh tag above 9 rather than a slot by name.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ShipSizeTypeFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipSizeType ShipSizeTypeFilter
        {
            get { return _ShipSizeTypeFilter; }
            set { _ShipSizeTypeFilter = value; }
        }

        private ShipType _ShipTypeFilter;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ShipTypeFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipType ShipTypeFilter
        {
            get { return _ShipTypeFilter; }
            set { _ShipTypeFilter = value; }
        }

        private StoreItemType _StoreItemTypeFilter;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"StoreItemTypeFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType StoreItemTypeFilter
        {
            get { return _StoreItemTypeFilter; }
            set { _StoreItemTypeFilter = value; }
        }

        private WeaponCategory _WeaponCategoryFilter;
        /// <summary>
        /// The setters accept any value, including numbers with no named member, since C# enums are
        /// not range-checked.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"WeaponCategoryFilter", DataFormat = ProtoBuf.DataFormat.Default)]
        public WeaponCategory WeaponCategoryFilter
        {
            get { return _WeaponCategoryFilter; }
            set { _WeaponCategoryFilter = value; }
        }
    }
}
