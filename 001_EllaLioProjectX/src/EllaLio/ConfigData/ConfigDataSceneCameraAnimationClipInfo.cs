/*
 * Describes a scene camera animation clip row as a protobuf-net contract: a required ID, a clip
 * resource string, a scene-light flag and two filter lists. FilterStringList and FilterTypeList
 * are separate lists, and nothing in this class ties their lengths or positions together. Both
 * lists start out empty rather than null, so a row saved without filters still yields usable empty
 * lists.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSceneCameraAnimationClipInfo")]
    [Serializable]
    public class ConfigDataSceneCameraAnimationClipInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _ClipResString;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ClipResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ClipResString
        {
            get { return _ClipResString; }
            set { _ClipResString = value; }
        }

        private bool _DisableSceneLight;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DisableSceneLight", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool DisableSceneLight
        {
            get { return _DisableSceneLight; }
            set { _DisableSceneLight = value; }
        }

        /// <summary>
        /// The initializer matters: protobuf-net adds loaded items to the existing list, so without
        /// it a row with no entries would leave the property null.
        /// </summary>
        private List<string> _FilterStringList = new List<string>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FilterStringList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<string> FilterStringList
        {
            get { return _FilterStringList; }
            set { _FilterStringList = value; }
        }

        /// <summary>
        /// Each enum value in this list is written as a varint of its underlying number under tag
        /// 5; renumbering the enum would change what stored rows mean.
        /// </summary>
        private List<SceneCameraAnimationClipFilterType> _FilterTypeList = new List<SceneCameraAnimationClipFilterType>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"FilterTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<SceneCameraAnimationClipFilterType> FilterTypeList
        {
            get { return _FilterTypeList; }
            set { _FilterTypeList = value; }
        }
    }
}
