/*
 * Holds a config record made of a required ID, a PropertyCategory and a GrandFaction enum, and
 * IconRes and NameStrKey strings. It also has a SkillIdListForSkillTree of ints and a
 * SkillTreeTemplateResPath string. The ConfigDataPassiveSkillType enum names ids 5 and 6 among
 * these rows. All fields after the ID are optional protobuf-net members numbered 2 to 7 in name
 * order.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPassiveSkillTypeInfo")]
    [Serializable]
    public class ConfigDataPassiveSkillTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Enum fields are written by integer value. A record without tag 2 or 3 reads back with
        /// the enum's 0 value.
        /// </summary>
        private PropertyCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        private string _IconRes;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IconRes", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconRes
        {
            get { return _IconRes; }
            set { _IconRes = value; }
        }

        /// <summary>
        /// Null when tag 5 is absent, since string members get no default here.
        /// </summary>
        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Ints kept in stored order with duplicates intact. The list is empty on a newly built
        /// record and is not written when empty.
        /// </summary>
        private List<int> _SkillIdListForSkillTree = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"SkillIdListForSkillTree", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> SkillIdListForSkillTree
        {
            get { return _SkillIdListForSkillTree; }
            set { _SkillIdListForSkillTree = value; }
        }

        /// <summary>
        /// A path string under tag 7, null when absent because no default is set.
        /// </summary>
        private string _SkillTreeTemplateResPath;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"SkillTreeTemplateResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SkillTreeTemplateResPath
        {
            get { return _SkillTreeTemplateResPath; }
            set { _SkillTreeTemplateResPath = value; }
        }
    }
}
