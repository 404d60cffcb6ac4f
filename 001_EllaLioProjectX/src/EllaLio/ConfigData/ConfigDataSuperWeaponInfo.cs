/*
 * Describes one weapon entry as a flat protobuf-net contract of 28 members under tags 1 through
 * 28. The members mix signed ints, unsigned ints, floats, string keys, a WeaponCategory value and
 * a list of floats. The class holds data only: it has no logic and checks no ranges, so negative
 * counts or distances pass through unchanged. Only the ID at tag 1 is required; every other member
 * is omitted on write while it holds its default. The [Serializable] attribute also lets
 * field-based serializers copy the private backing fields directly.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSuperWeaponInfo")]
    [Serializable]
    public class ConfigDataSuperWeaponInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _AddEnergyOnEnergyUse;
        /// <summary>
        /// Every float in this class uses FixedSize, costing four bytes on the wire whatever the
        /// value and round-tripping bit for bit.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AddEnergyOnEnergyUse", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AddEnergyOnEnergyUse
        {
            get { return _AddEnergyOnEnergyUse; }
            set { _AddEnergyOnEnergyUse = value; }
        }

        private float _AddEnergyOnHitByEnemy;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"AddEnergyOnHitByEnemy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AddEnergyOnHitByEnemy
        {
            get { return _AddEnergyOnHitByEnemy; }
            set { _AddEnergyOnHitByEnemy = value; }
        }

        private int _AmmoId;
        /// <summary>
        /// The signed ints here use TwosComplement, a plain varint: a small positive value such as
        /// 5 takes one byte, but a negative value such as -1 takes ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"AmmoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AmmoId
        {
            get { return _AmmoId; }
            set { _AmmoId = value; }
        }

        private int _CD4NextTurret;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"CD4NextTurret", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CD4NextTurret
        {
            get { return _CD4NextTurret; }
            set { _CD4NextTurret = value; }
        }

        private int _CD4NextUnit;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"CD4NextUnit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CD4NextUnit
        {
            get { return _CD4NextUnit; }
            set { _CD4NextUnit = value; }
        }

        private float _CD4NextWave;
        /// <summary>
        /// CD4NextWave is a float while CD4NextTurret and CD4NextUnit are ints, so they use
        /// different wire types; changing the type of any of them breaks data already stored under
        /// its tag.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"CD4NextWave", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float CD4NextWave
        {
            get { return _CD4NextWave; }
            set { _CD4NextWave = value; }
        }

        private WeaponCategory _Category;
        /// <summary>
        /// The members of WeaponCategory are not shown here; its value travels under tag 8, and
        /// that tag must stay fixed for stored data to map back.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public WeaponCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private float _ChargeAndChannelBreakFactor;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"ChargeAndChannelBreakFactor", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float ChargeAndChannelBreakFactor
        {
            get { return _ChargeAndChannelBreakFactor; }
            set { _ChargeAndChannelBreakFactor = value; }
        }

        private uint _ChargeTime;
        /// <summary>
        /// ChargeTime, MWEnergyGrow, MWEnergyNeed and WaveCount are uint, so they cannot hold
        /// negative values; as varints, 127 fits in one byte and 128 needs two.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"ChargeTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint ChargeTime
        {
            get { return _ChargeTime; }
            set { _ChargeTime = value; }
        }

        private int _DamageBasic;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"DamageBasic", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DamageBasic
        {
            get { return _DamageBasic; }
            set { _DamageBasic = value; }
        }

        private string _DescStrKey;
        /// <summary>
        /// DescStrKey, IconResPath and NameStrKey are strings; a null value is not written and
        /// reads back as null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// Because of the initializer, a newly built object starts with an empty list rather than
        /// null. If tag 13 is absent from the data, readers still get an empty list, though the
        /// setter can replace it with null.
        /// </summary>
        private List<float> _DrivingLicenseDamageMulti = new List<float>();
        /// <summary>
        /// protobuf-net appends decoded floats to the list already present, so deserializing into
        /// an object that holds entries adds to them. Each element is four fixed bytes. The member
        /// is not marked packed, so each element carries its own tag when written.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"DrivingLicenseDamageMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public List<float> DrivingLicenseDamageMulti
        {
            get { return _DrivingLicenseDamageMulti; }
            set { _DrivingLicenseDamageMulti = value; }
        }

        private float _FireCtrlAccuracy;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"FireCtrlAccuracy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float FireCtrlAccuracy
        {
            get { return _FireCtrlAccuracy; }
            set { _FireCtrlAccuracy = value; }
        }

        private float _FireRangeMax;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"FireRangeMax", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float FireRangeMax
        {
            get { return _FireRangeMax; }
            set { _FireRangeMax = value; }
        }

        private float _HitBasic;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"HitBasic", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float HitBasic
        {
            get { return _HitBasic; }
            set { _HitBasic = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private int _LaserDamageInfoId;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"LaserDamageInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LaserDamageInfoId
        {
            get { return _LaserDamageInfoId; }
            set { _LaserDamageInfoId = value; }
        }

        private uint _MWEnergyGrow;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"MWEnergyGrow", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint MWEnergyGrow
        {
            get { return _MWEnergyGrow; }
            set { _MWEnergyGrow = value; }
        }

        private uint _MWEnergyNeed;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"MWEnergyNeed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint MWEnergyNeed
        {
            get { return _MWEnergyNeed; }
            set { _MWEnergyNeed = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private float _PropertyCriticalBasic;
        [ProtoBuf.ProtoMemberAttribute(22, Name = @"PropertyCriticalBasic", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PropertyCriticalBasic
        {
            get { return _PropertyCriticalBasic; }
            set { _PropertyCriticalBasic = value; }
        }

        private float _PropertyCriticalDamageMulti;
        [ProtoBuf.ProtoMemberAttribute(23, Name = @"PropertyCriticalDamageMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PropertyCriticalDamageMulti
        {
            get { return _PropertyCriticalDamageMulti; }
            set { _PropertyCriticalDamageMulti = value; }
        }

        private float _TransverseVelocity;
        [ProtoBuf.ProtoMemberAttribute(24, Name = @"TransverseVelocity", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float TransverseVelocity
        {
            get { return _TransverseVelocity; }
            set { _TransverseVelocity = value; }
        }

        private int _TurretCount;
        /// <summary>
        /// TurretCount and UnitCount are signed ints, unlike WaveCount, so they can hold a negative
        /// value and this class does not reject one.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(25, Name = @"TurretCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TurretCount
        {
            get { return _TurretCount; }
            set { _TurretCount = value; }
        }

        private int _UnitCount;
        [ProtoBuf.ProtoMemberAttribute(26, Name = @"UnitCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int UnitCount
        {
            get { return _UnitCount; }
            set { _UnitCount = value; }
        }

        private uint _WaveCount;
        [ProtoBuf.ProtoMemberAttribute(27, Name = @"WaveCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint WaveCount
        {
            get { return _WaveCount; }
            set { _WaveCount = value; }
        }

        private float _BulletFlySpeed;
        /// <summary>
        /// Tag 28 comes last although BulletFlySpeed does not follow the others alphabetically.
        /// Tags, not declaration order or names, identify fields, so a new member needs an unused
        /// number such as 29.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(28, Name = @"BulletFlySpeed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float BulletFlySpeed
        {
            get { return _BulletFlySpeed; }
            set { _BulletFlySpeed = value; }
        }
    }
}
