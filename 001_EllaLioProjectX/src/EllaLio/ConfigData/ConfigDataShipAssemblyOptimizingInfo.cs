using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipAssemblyOptimizingInfo")]
    [Serializable]
    public class ConfigDataShipAssemblyOptimizingInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _EquipStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EquipStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string EquipStrKey
        {
            get { return _EquipStrKey; }
            set { _EquipStrKey = value; }
        }

        private List<int> _RationalEquipSizeList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"RationalEquipSizeList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> RationalEquipSizeList
        {
            get { return _RationalEquipSizeList; }
            set { _RationalEquipSizeList = value; }
        }

        private List<RationalEquipType> _RationalEquipTypeList = new List<RationalEquipType>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"RationalEquipTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<RationalEquipType> RationalEquipTypeList
        {
            get { return _RationalEquipTypeList; }
            set { _RationalEquipTypeList = value; }
        }

        private ShipSizeType _RationalWeaponSize;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"RationalWeaponSize", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipSizeType RationalWeaponSize
        {
            get { return _RationalWeaponSize; }
            set { _RationalWeaponSize = value; }
        }

        private string _WeaponStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"WeaponStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string WeaponStrKey
        {
            get { return _WeaponStrKey; }
            set { _WeaponStrKey = value; }
        }
    }
}
