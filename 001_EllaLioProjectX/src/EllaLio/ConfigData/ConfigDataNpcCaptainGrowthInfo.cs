/*
 * Holds one row of NPC captain growth settings as a plain data object that protobuf-net reads and
 * writes by the tag number on each property. Every property is a bare get/set over a private field
 * with no checks, so any int, including zero or a negative value, is stored exactly as given. ID
 * carries tag 1 and is marked required, while the other fifteen properties take tags 2 to 16 in
 * alphabetical order of their names. The class computes nothing from these values; it only carries
 * them.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The contract Name matches the class name, but the wire format identifies fields only by tag
    /// number, so renaming a property leaves stored data readable while changing a tag number does
    /// not.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainGrowthInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainGrowthInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes protobuf-net write ID even when it is 0, whereas the other ints are
        /// left out of the output when they hold 0 and simply stay 0 when read back. TwosComplement
        /// encodes the value as a plain varint, so a negative ID costs ten bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _BasicAttack4LevelUp;
        /// <summary>
        /// The four 4LevelUp fields at tags 2 to 5 cover Attack, Defence, Drive and Electron side
        /// by side; no bound or relation between them is enforced here.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BasicAttack4LevelUp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BasicAttack4LevelUp
        {
            get { return _BasicAttack4LevelUp; }
            set { _BasicAttack4LevelUp = value; }
        }

        private int _BasicDefence4LevelUp;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BasicDefence4LevelUp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BasicDefence4LevelUp
        {
            get { return _BasicDefence4LevelUp; }
            set { _BasicDefence4LevelUp = value; }
        }

        private int _BasicDrive4LevelUp;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"BasicDrive4LevelUp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BasicDrive4LevelUp
        {
            get { return _BasicDrive4LevelUp; }
            set { _BasicDrive4LevelUp = value; }
        }

        private int _BasicElectron4LevelUp;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"BasicElectron4LevelUp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BasicElectron4LevelUp
        {
            get { return _BasicElectron4LevelUp; }
            set { _BasicElectron4LevelUp = value; }
        }

        private int _InitPropertyBasicAttack;
        /// <summary>
        /// The InitPropertyBasic fields at tags 6 to 9 repeat the same four attributes; a row
        /// missing any of them reads back with 0 for that attribute.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"InitPropertyBasicAttack", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int InitPropertyBasicAttack
        {
            get { return _InitPropertyBasicAttack; }
            set { _InitPropertyBasicAttack = value; }
        }

        private int _InitPropertyBasicDefence;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"InitPropertyBasicDefence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int InitPropertyBasicDefence
        {
            get { return _InitPropertyBasicDefence; }
            set { _InitPropertyBasicDefence = value; }
        }

        private int _InitPropertyBasicDrive;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"InitPropertyBasicDrive", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int InitPropertyBasicDrive
        {
            get { return _InitPropertyBasicDrive; }
            set { _InitPropertyBasicDrive = value; }
        }

        private int _InitPropertyBasicElectron;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"InitPropertyBasicElectron", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int InitPropertyBasicElectron
        {
            get { return _InitPropertyBasicElectron; }
            set { _InitPropertyBasicElectron = value; }
        }

        private ProfessionType _Profession;
        /// <summary>
        /// Profession is an enum written with DataFormat.Default, which protobuf-net stores as its
        /// numeric value, so renumbering ProfessionType members would change what stored rows mean.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"Profession", DataFormat = ProtoBuf.DataFormat.Default)]
        public ProfessionType Profession
        {
            get { return _Profession; }
            set { _Profession = value; }
        }

        private int _RandomProperty4LevelUp;
        /// <summary>
        /// A single int for the whole row, unlike the per-attribute groups around it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"RandomProperty4LevelUp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RandomProperty4LevelUp
        {
            get { return _RandomProperty4LevelUp; }
            set { _RandomProperty4LevelUp = value; }
        }

        private SubRankType _SubRank;
        /// <summary>
        /// Stored like Profession, as the numeric value of SubRankType.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private int _WeightAttack;
        /// <summary>
        /// The Weight fields at tags 13 to 16 close the same Attack, Defence, Drive and Electron
        /// pattern; a row that sets none of them reads back with all four at 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"WeightAttack", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int WeightAttack
        {
            get { return _WeightAttack; }
            set { _WeightAttack = value; }
        }

        private int _WeightDefence;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"WeightDefence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int WeightDefence
        {
            get { return _WeightDefence; }
            set { _WeightDefence = value; }
        }

        private int _WeightDrive;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"WeightDrive", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int WeightDrive
        {
            get { return _WeightDrive; }
            set { _WeightDrive = value; }
        }

        private int _WeightElectron;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"WeightElectron", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int WeightElectron
        {
            get { return _WeightElectron; }
            set { _WeightElectron = value; }
        }
    }
}
