using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDroneInfo")]
    [Serializable]
    public class ConfigDataDroneInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _AttackCD;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AttackCD", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AttackCD
        {
            get { return _AttackCD; }
            set { _AttackCD = value; }
        }

        private float _AttackRange;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"AttackRange", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AttackRange
        {
            get { return _AttackRange; }
            set { _AttackRange = value; }
        }

        private int _BindMoneyBuyPrice;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"BindMoneyBuyPrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BindMoneyBuyPrice
        {
            get { return _BindMoneyBuyPrice; }
            set { _BindMoneyBuyPrice = value; }
        }

        private float _DamageBasic;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DamageBasic", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float DamageBasic
        {
            get { return _DamageBasic; }
            set { _DamageBasic = value; }
        }

        private List<float> _DamageComposeList = new List<float>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DamageComposeList", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public List<float> DamageComposeList
        {
            get { return _DamageComposeList; }
            set { _DamageComposeList = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private int _DroneArmor;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"DroneArmor", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DroneArmor
        {
            get { return _DroneArmor; }
            set { _DroneArmor = value; }
        }

        private float _DroneSpeed;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"DroneSpeed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float DroneSpeed
        {
            get { return _DroneSpeed; }
            set { _DroneSpeed = value; }
        }

        private uint _FightTime;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"FightTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint FightTime
        {
            get { return _FightTime; }
            set { _FightTime = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private bool _IsBindOnPick;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private float _PackedSize;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        private List<CommonPropertyInfo> _PropertiesList = new List<CommonPropertyInfo>();
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"PropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> PropertiesList
        {
            get { return _PropertiesList; }
            set { _PropertiesList = value; }
        }

        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private ShipSizeType _SizeType;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"SizeType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipSizeType SizeType
        {
            get { return _SizeType; }
            set { _SizeType = value; }
        }

        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private DroneType _Type;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public DroneType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
