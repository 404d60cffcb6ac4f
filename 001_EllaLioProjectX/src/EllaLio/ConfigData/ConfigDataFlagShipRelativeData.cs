/*
 * Bundles scalar settings and three integer lists under one ID for protobuf-net, using tags 1
 * through 10. The lists start as empty instances, so a row whose data lacks a repeated field still
 * yields an empty list rather than null. Deserialization adds the stored elements into those
 * lists.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFlagShipRelativeData")]
    [Serializable]
    public class ConfigDataFlagShipRelativeData
    {
        private int _ID;
        /// <summary>
        /// ID alone is marked required, so it is always written, even as 0. The other scalars are
        /// skipped on write when they are zero or null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _EnergyPackageItemId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EnergyPackageItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EnergyPackageItemId
        {
            get { return _EnergyPackageItemId; }
            set { _EnergyPackageItemId = value; }
        }

        private int _EnergyPackageStoreSize;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"EnergyPackageStoreSize", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EnergyPackageStoreSize
        {
            get { return _EnergyPackageStoreSize; }
            set { _EnergyPackageStoreSize = value; }
        }

        /// <summary>
        /// Each list field is created empty at construction, and protobuf-net appends decoded items
        /// to the existing list. Deserializing into an object that already holds items, for example
        /// items put there through a setter, therefore ends with both sets of values.
        /// </summary>
        private List<int> _HighSlotWeaponInfo = new List<int>();
        /// <summary>
        /// Packing is not enabled, so every element of this List&lt;int&gt; is written as its own
        /// tag-plus-varint pair. A list of three values costs three tags on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"HighSlotWeaponInfo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> HighSlotWeaponInfo
        {
            get { return _HighSlotWeaponInfo; }
            set { _HighSlotWeaponInfo = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private double _InterstellarTeleportCDParam;
        /// <summary>
        /// The double is stored FixedSize as eight bytes and the float below it as four, so the
        /// stored precision matches their C# types.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"InterstellarTeleportCDParam", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double InterstellarTeleportCDParam
        {
            get { return _InterstellarTeleportCDParam; }
            set { _InterstellarTeleportCDParam = value; }
        }

        private float _InterstellarTeleportRadius;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"InterstellarTeleportRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InterstellarTeleportRadius
        {
            get { return _InterstellarTeleportRadius; }
            set { _InterstellarTeleportRadius = value; }
        }

        private List<int> _MiddleSlotEquipInfo = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"MiddleSlotEquipInfo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> MiddleSlotEquipInfo
        {
            get { return _MiddleSlotEquipInfo; }
            set { _MiddleSlotEquipInfo = value; }
        }

        private List<int> _TeleportFatigueBufId = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"TeleportFatigueBufId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> TeleportFatigueBufId
        {
            get { return _TeleportFatigueBufId; }
            set { _TeleportFatigueBufId = value; }
        }

        private int _UnpackPrepareTime;
        /// <summary>
        /// Like the other optional ints, a value of 0 is not written and comes back as 0 after a
        /// round trip.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"UnpackPrepareTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int UnpackPrepareTime
        {
            get { return _UnpackPrepareTime; }
            set { _UnpackPrepareTime = value; }
        }
    }
}
