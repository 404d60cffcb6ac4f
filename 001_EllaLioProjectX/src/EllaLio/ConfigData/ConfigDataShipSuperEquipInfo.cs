/*
 * Describes one super-equipment configuration row for protobuf-net. It holds charge time, base
 * damage with a float composition list, a default running ID and an int list named for running
 * info, accuracy and range, energy growth and need, and effect and sound settings, along with icon
 * and name keys. Its 24 members use tags 1 to 24, and only ID is required. All properties are
 * plain accessors, so damage, energy and range values are never computed or validated here.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipSuperEquipInfo")]
    [Serializable]
    public class ConfigDataShipSuperEquipInfo
    {
        /// <summary>
        /// The only required member; tag 1 is written even when ID is 0.
        /// </summary>
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// A signed int here, while ChargeTime on the equip and tactical rows is uint; both encode
        /// as varints, but a negative value here takes 10 bytes.
        /// </summary>
        private int _ChargeTime;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ChargeTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ChargeTime
        {
            get { return _ChargeTime; }
            set { _ChargeTime = value; }
        }

        private int _DamageBasic;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DamageBasic", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DamageBasic
        {
            get { return _DamageBasic; }
            set { _DamageBasic = value; }
        }

        /// <summary>
        /// Each float is stored in 4 fixed bytes as its own tag-4 field; the list's order and
        /// length are preserved, and nothing here relates the entries to DamageBasic or requires
        /// them to sum to any total.
        /// </summary>
        private List<float> _DamageComposeList = new List<float>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DamageComposeList", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public List<float> DamageComposeList
        {
            get { return _DamageComposeList; }
            set { _DamageComposeList = value; }
        }

        /// <summary>
        /// A single int alongside the int list at tag 6; the class does not check that this default
        /// appears in that list.
        /// </summary>
        private int _DefaultSuperEquipRunningId;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DefaultSuperEquipRunningId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultSuperEquipRunningId
        {
            get { return _DefaultSuperEquipRunningId; }
            set { _DefaultSuperEquipRunningId = value; }
        }

        private List<int> _DrivingLicenseSuperEquipRunningInfoList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DrivingLicenseSuperEquipRunningInfoList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> DrivingLicenseSuperEquipRunningInfoList
        {
            get { return _DrivingLicenseSuperEquipRunningInfoList; }
            set { _DrivingLicenseSuperEquipRunningInfoList = value; }
        }

        /// <summary>
        /// A float in 4 fixed bytes; any value, including a negative one, is stored unchanged.
        /// </summary>
        private float _FireCtrlAccuracy;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"FireCtrlAccuracy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float FireCtrlAccuracy
        {
            get { return _FireCtrlAccuracy; }
            set { _FireCtrlAccuracy = value; }
        }

        /// <summary>
        /// SuperEquipFunctionType is a different enum from the EquipFunctionType on
        /// ConfigDataShipEquipInfo, so values are not interchangeable between the two rows.
        /// </summary>
        private SuperEquipFunctionType _FunctionType;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"FunctionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public SuperEquipFunctionType FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        /// <summary>
        /// The same element type as PropertiesList on the equip and tactical rows, but this row has
        /// no LocalPropertiesCount int beside it.
        /// </summary>
        private List<CommonPropertyInfo> _LocalPropertiesList = new List<CommonPropertyInfo>();
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"LocalPropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> LocalPropertiesList
        {
            get { return _LocalPropertiesList; }
            set { _LocalPropertiesList = value; }
        }

        /// <summary>
        /// MWEnergyGrow and MWEnergyNeed are unsigned varints; 0 in either is left out when written
        /// and read back as 0, and their ratio is not computed here.
        /// </summary>
        private uint _MWEnergyGrow;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"MWEnergyGrow", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint MWEnergyGrow
        {
            get { return _MWEnergyGrow; }
            set { _MWEnergyGrow = value; }
        }

        private uint _MWEnergyNeed;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"MWEnergyNeed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint MWEnergyNeed
        {
            get { return _MWEnergyNeed; }
            set { _MWEnergyNeed = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Spelled RangMax, as on the tactical row, while the equip row uses RangeMax;
        /// serialization matches by tag number, not by this name.
        /// </summary>
        private float _RangMax;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"RangMax", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float RangMax
        {
            get { return _RangMax; }
            set { _RangMax = value; }
        }

        /// <summary>
        /// Nested ShipSuperEquipInfoSoundEffect messages under tag 15, kept in list order; the
        /// initializer makes an absent field read back as an empty list rather than null.
        /// </summary>
        private List<ShipSuperEquipInfoSoundEffect> _SoundEffect = new List<ShipSuperEquipInfoSoundEffect>();
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"SoundEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipSuperEquipInfoSoundEffect> SoundEffect
        {
            get { return _SoundEffect; }
            set { _SoundEffect = value; }
        }

        /// <summary>
        /// AddEnergyOnEnergyUse and AddEnergyOnHitByEnemy are independent fixed 4-byte floats; no
        /// caps or sums are applied in this class.
        /// </summary>
        private float _AddEnergyOnEnergyUse;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"AddEnergyOnEnergyUse", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AddEnergyOnEnergyUse
        {
            get { return _AddEnergyOnEnergyUse; }
            set { _AddEnergyOnEnergyUse = value; }
        }

        private float _AddEnergyOnHitByEnemy;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"AddEnergyOnHitByEnemy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AddEnergyOnHitByEnemy
        {
            get { return _AddEnergyOnHitByEnemy; }
            set { _AddEnergyOnHitByEnemy = value; }
        }

        private string _ChargeEffect;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"ChargeEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ChargeEffect
        {
            get { return _ChargeEffect; }
            set { _ChargeEffect = value; }
        }

        /// <summary>
        /// Four separate string slots rather than a list, so an empty slot is simply null and is
        /// not written; a fifth slot would need a new property and tag.
        /// </summary>
        private string _ExtraEffect1;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"ExtraEffect1", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ExtraEffect1
        {
            get { return _ExtraEffect1; }
            set { _ExtraEffect1 = value; }
        }

        private string _ExtraEffect2;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"ExtraEffect2", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ExtraEffect2
        {
            get { return _ExtraEffect2; }
            set { _ExtraEffect2 = value; }
        }

        private string _ExtraEffect3;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"ExtraEffect3", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ExtraEffect3
        {
            get { return _ExtraEffect3; }
            set { _ExtraEffect3 = value; }
        }

        private string _ExtraEffect4;
        [ProtoBuf.ProtoMemberAttribute(22, Name = @"ExtraEffect4", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ExtraEffect4
        {
            get { return _ExtraEffect4; }
            set { _ExtraEffect4 = value; }
        }

        /// <summary>
        /// The same EquipType enum as Type on ConfigDataShipEquipInfo, stored as a varint of its
        /// underlying value.
        /// </summary>
        private EquipType _GroupByEquipType;
        [ProtoBuf.ProtoMemberAttribute(23, Name = @"GroupByEquipType", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipType GroupByEquipType
        {
            get { return _GroupByEquipType; }
            set { _GroupByEquipType = value; }
        }

        private string _LaunchEffect;
        [ProtoBuf.ProtoMemberAttribute(24, Name = @"LaunchEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LaunchEffect
        {
            get { return _LaunchEffect; }
            set { _LaunchEffect = value; }
        }
    }
}
