using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataUserGuideStepInfo")]
    [Serializable]
    public class ConfigDataUserGuideStepInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _AutoStopTime;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AutoStopTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AutoStopTime
        {
            get { return _AutoStopTime; }
            set { _AutoStopTime = value; }
        }

        private List<UserGuideConditionInfo> _ConditionList = new List<UserGuideConditionInfo>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ConditionList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<UserGuideConditionInfo> ConditionList
        {
            get { return _ConditionList; }
            set { _ConditionList = value; }
        }

        private string _CustomLayerAssetPath;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CustomLayerAssetPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string CustomLayerAssetPath
        {
            get { return _CustomLayerAssetPath; }
            set { _CustomLayerAssetPath = value; }
        }

        private List<string> _CustomLayerCopyPathList = new List<string>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"CustomLayerCopyPathList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<string> CustomLayerCopyPathList
        {
            get { return _CustomLayerCopyPathList; }
            set { _CustomLayerCopyPathList = value; }
        }

        private int _DelayTime;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DelayTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DelayTime
        {
            get { return _DelayTime; }
            set { _DelayTime = value; }
        }

        private bool _EndStepWithOperatorAreaClick;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"EndStepWithOperatorAreaClick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool EndStepWithOperatorAreaClick
        {
            get { return _EndStepWithOperatorAreaClick; }
            set { _EndStepWithOperatorAreaClick = value; }
        }

        private List<ExtraUserGuideConditionInfo> _ExtraConditionList = new List<ExtraUserGuideConditionInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ExtraConditionList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ExtraUserGuideConditionInfo> ExtraConditionList
        {
            get { return _ExtraConditionList; }
            set { _ExtraConditionList = value; }
        }

        private int _GroupId;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"GroupId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int GroupId
        {
            get { return _GroupId; }
            set { _GroupId = value; }
        }

        private bool _IsSavePoint;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"IsSavePoint", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsSavePoint
        {
            get { return _IsSavePoint; }
            set { _IsSavePoint = value; }
        }

        private bool _IsTrigerPoint;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"IsTrigerPoint", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsTrigerPoint
        {
            get { return _IsTrigerPoint; }
            set { _IsTrigerPoint = value; }
        }

        private int _NPCChatDummyIndex;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"NPCChatDummyIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NPCChatDummyIndex
        {
            get { return _NPCChatDummyIndex; }
            set { _NPCChatDummyIndex = value; }
        }

        private int _NextStepId;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"NextStepId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NextStepId
        {
            get { return _NextStepId; }
            set { _NextStepId = value; }
        }

        private int _NpcChatOffsetX;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"NpcChatOffsetX", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcChatOffsetX
        {
            get { return _NpcChatOffsetX; }
            set { _NpcChatOffsetX = value; }
        }

        private int _NpcChatOffsetY;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"NpcChatOffsetY", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcChatOffsetY
        {
            get { return _NpcChatOffsetY; }
            set { _NpcChatOffsetY = value; }
        }

        private string _OpAreaHierarchyPath;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"OpAreaHierarchyPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string OpAreaHierarchyPath
        {
            get { return _OpAreaHierarchyPath; }
            set { _OpAreaHierarchyPath = value; }
        }

        private string _OpreationAreaEffectMode;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"OpreationAreaEffectMode", DataFormat = ProtoBuf.DataFormat.Default)]
        public string OpreationAreaEffectMode
        {
            get { return _OpreationAreaEffectMode; }
            set { _OpreationAreaEffectMode = value; }
        }

        private List<int> _PageList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"PageList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> PageList
        {
            get { return _PageList; }
            set { _PageList = value; }
        }

        private bool _ShowMaskPanel;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"ShowMaskPanel", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool ShowMaskPanel
        {
            get { return _ShowMaskPanel; }
            set { _ShowMaskPanel = value; }
        }

        private bool _ShowOpreationAreaEffect;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"ShowOpreationAreaEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool ShowOpreationAreaEffect
        {
            get { return _ShowOpreationAreaEffect; }
            set { _ShowOpreationAreaEffect = value; }
        }

        private bool _ShowOpreationNoticeEffect;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"ShowOpreationNoticeEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool ShowOpreationNoticeEffect
        {
            get { return _ShowOpreationNoticeEffect; }
            set { _ShowOpreationNoticeEffect = value; }
        }

        private List<UserGuideConditionInfo> _SkipConditionList = new List<UserGuideConditionInfo>();
        [ProtoBuf.ProtoMemberAttribute(22, Name = @"SkipConditionList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<UserGuideConditionInfo> SkipConditionList
        {
            get { return _SkipConditionList; }
            set { _SkipConditionList = value; }
        }

        private bool _UseNPCChat;
        [ProtoBuf.ProtoMemberAttribute(23, Name = @"UseNPCChat", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool UseNPCChat
        {
            get { return _UseNPCChat; }
            set { _UseNPCChat = value; }
        }

        private string _UserGuideStepName;
        [ProtoBuf.ProtoMemberAttribute(24, Name = @"UserGuideStepName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string UserGuideStepName
        {
            get { return _UserGuideStepName; }
            set { _UserGuideStepName = value; }
        }
    }
}
