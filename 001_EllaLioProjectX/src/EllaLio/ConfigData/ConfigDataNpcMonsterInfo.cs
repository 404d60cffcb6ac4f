/*
 * Holds one NPC monster row for protobuf-net, with twenty-one properties under tags 1 to 21 in
 * alphabetical order after ID. It mixes int references, counts, a per-level int list, a double,
 * three floats, flags, enums and a string key, each exposed as a plain get/set with no checks.
 * Numbers left at zero and bools left false are omitted when written and come back as zero or
 * false, so a row only needs to carry the fields it sets.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcMonsterInfo")]
    [Serializable]
    public class ConfigDataNpcMonsterInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// AIId, FactionID and NpcShipID are bare int references; nothing here resolves or checks
        /// them, and an unset one reads as 0.
        /// </summary>
        private int _AIId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AIId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AIId
        {
            get { return _AIId; }
            set { _AIId = value; }
        }

        /// <summary>
        /// Stored as given; a negative count is not rejected here.
        /// </summary>
        private int _BasicMiningCount;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BasicMiningCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BasicMiningCount
        {
            get { return _BasicMiningCount; }
            set { _BasicMiningCount = value; }
        }

        /// <summary>
        /// One int per entry in stored order; the list starts empty, so a monster with no entries
        /// reads back with an empty list rather than null. This class does not tie list positions
        /// to level numbers.
        /// </summary>
        private List<int> _BufIdForEveryLevel = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"BufIdForEveryLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> BufIdForEveryLevel
        {
            get { return _BufIdForEveryLevel; }
            set { _BufIdForEveryLevel = value; }
        }

        /// <summary>
        /// protobuf always stores a double as a fixed 8 bytes, so FixedSize here matches the only
        /// encoding a double has.
        /// </summary>
        private double _DelegateFightTime;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DelegateFightTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double DelegateFightTime
        {
            get { return _DelegateFightTime; }
            set { _DelegateFightTime = value; }
        }

        private int _FactionID;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"FactionID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FactionID
        {
            get { return _FactionID; }
            set { _FactionID = value; }
        }

        /// <summary>
        /// A plain int with no range applied here.
        /// </summary>
        private int _FixMinLODLevel;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"FixMinLODLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FixMinLODLevel
        {
            get { return _FixMinLODLevel; }
            set { _FixMinLODLevel = value; }
        }

        /// <summary>
        /// Each bool is written only when true; HideOnTargetList, IsNameAlwaysVisibleOnHUD and
        /// IsNotAttackable are independent, so nothing here stops a row from setting any
        /// combination of them.
        /// </summary>
        private bool _HideOnTargetList;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"HideOnTargetList", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool HideOnTargetList
        {
            get { return _HideOnTargetList; }
            set { _HideOnTargetList = value; }
        }

        /// <summary>
        /// HudDisplayStatus and NpcShipFunctionType are enums that protobuf-net stores by numeric
        /// value, so renumbering members of those enum types changes the meaning of existing rows.
        /// </summary>
        private HudDisplayStatus _HudDisplayStatus;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"HudDisplayStatus", DataFormat = ProtoBuf.DataFormat.Default)]
        public HudDisplayStatus HudDisplayStatus
        {
            get { return _HudDisplayStatus; }
            set { _HudDisplayStatus = value; }
        }

        /// <summary>
        /// The three Init floats use FixedSize, so each takes 4 bytes on the wire whatever its
        /// value; float precision means a value such as 0.1 is stored only approximately.
        /// </summary>
        private float _InitArmor;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"InitArmor", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InitArmor
        {
            get { return _InitArmor; }
            set { _InitArmor = value; }
        }

        private float _InitEnergy;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"InitEnergy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InitEnergy
        {
            get { return _InitEnergy; }
            set { _InitEnergy = value; }
        }

        private float _InitShield;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"InitShield", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InitShield
        {
            get { return _InitShield; }
            set { _InitShield = value; }
        }

        private bool _IsNameAlwaysVisibleOnHUD;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"IsNameAlwaysVisibleOnHUD", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNameAlwaysVisibleOnHUD
        {
            get { return _IsNameAlwaysVisibleOnHUD; }
            set { _IsNameAlwaysVisibleOnHUD = value; }
        }

        private bool _IsNotAttackable;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"IsNotAttackable", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNotAttackable
        {
            get { return _IsNotAttackable; }
            set { _IsNotAttackable = value; }
        }

        /// <summary>
        /// MonsterLevelBufInfoId and MonsterLevelDropInfoId are separate int IDs; this class does
        /// not check them against any level buf or level drop row.
        /// </summary>
        private int _MonsterLevelBufInfoId;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"MonsterLevelBufInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MonsterLevelBufInfoId
        {
            get { return _MonsterLevelBufInfoId; }
            set { _MonsterLevelBufInfoId = value; }
        }

        private int _MonsterLevelDropInfoId;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"MonsterLevelDropInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MonsterLevelDropInfoId
        {
            get { return _MonsterLevelDropInfoId; }
            set { _MonsterLevelDropInfoId = value; }
        }

        /// <summary>
        /// Null when the data leaves it out.
        /// </summary>
        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Uses TwosComplement like the other ints, so a negative value is written as a ten-byte
        /// varint rather than being zigzag-encoded.
        /// </summary>
        private int _NpcDeadFactionCreditValue;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"NpcDeadFactionCreditValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcDeadFactionCreditValue
        {
            get { return _NpcDeadFactionCreditValue; }
            set { _NpcDeadFactionCreditValue = value; }
        }

        private NpcShipFunctionType _NpcShipFunctionType;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"NpcShipFunctionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public NpcShipFunctionType NpcShipFunctionType
        {
            get { return _NpcShipFunctionType; }
            set { _NpcShipFunctionType = value; }
        }

        private int _NpcShipID;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"NpcShipID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcShipID
        {
            get { return _NpcShipID; }
            set { _NpcShipID = value; }
        }

        /// <summary>
        /// TargetPriority holds the last tag, 21; any new property needs a fresh tag number rather
        /// than reusing or shifting existing ones, or stored rows would map onto the wrong fields.
        /// </summary>
        private int _TargetPriority;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"TargetPriority", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TargetPriority
        {
            get { return _TargetPriority; }
            set { _TargetPriority = value; }
        }
    }
}
