/*
 * Holds one configuration row keyed by ID as a protobuf-net contract with seven tagged members,
 * each a private backing field behind a plain get/set property. Values arrive only through
 * deserialization or the setters. Nothing here validates them or checks that ParentFaction or
 * CreditRelativeModifyID match any other row.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFactionInfo")]
    [Serializable]
    public class ConfigDataFactionInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes protobuf-net write ID even when it is 0. The other members lack it, so
        /// they are left out of the stream when they hold 0, false or null, and they read back as
        /// those defaults.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _CreditRelativeModifyID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CreditRelativeModifyID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CreditRelativeModifyID
        {
            get { return _CreditRelativeModifyID; }
            set { _CreditRelativeModifyID = value; }
        }

        private int _FactionCredit2PlayerDefault;
        /// <summary>
        /// Tags 2 to 7 follow the alphabetical order of the member names. The wire format depends
        /// only on the numbers, so renaming a property keeps old data readable, while renumbering a
        /// member breaks it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FactionCredit2PlayerDefault", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FactionCredit2PlayerDefault
        {
            get { return _FactionCredit2PlayerDefault; }
            set { _FactionCredit2PlayerDefault = value; }
        }

        private bool _FactionCreditStatic;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FactionCreditStatic", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool FactionCreditStatic
        {
            get { return _FactionCreditStatic; }
            set { _FactionCreditStatic = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _ParentFaction;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ParentFaction", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ParentFaction
        {
            get { return _ParentFaction; }
            set { _ParentFaction = value; }
        }
    }
}
