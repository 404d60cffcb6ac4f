/*
 * Collects version numbers under field names that mirror the DS notification messages: mostly one
 * int for each, and lists for item store, mother ship hangar, hired captain, kill record and mail.
 * Those five messages have no Version field of their own. No field here is named for chat,
 * customized parameters, ship salvage, development, space signals or recharge.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSVersionNtf
    {
        [ProtoMember(1)]
        public int DSActivityVersion { get; set; }

        [ProtoMember(2)]
        public int DSBattlePassVersion { get; set; }

        [ProtoMember(3)]
        public int DSChipSlotVersion { get; set; }

        [ProtoMember(4)]
        public int DSCrackVersion { get; set; }

        [ProtoMember(5)]
        public int DSDelegateMissionVersion { get; set; }

        [ProtoMember(6)]
        public int DSDiplomacyVersion { get; set; }

        [ProtoMember(7)]
        public int DSDrivingLicenseVersion { get; set; }

        [ProtoMember(8)]
        public int DSFactionVersion { get; set; }

        /// <summary>
        /// DSFleetListNtf, the message matching this name, has no members at all.
        /// </summary>
        [ProtoMember(9)]
        public int DSFleetVersion { get; set; }

        [ProtoMember(10)]
        public int DSFunctionOpenStateVersion { get; set; }

        [ProtoMember(11)]
        public int DSItemFreezingTimeVersion { get; set; }

        /// <summary>
        /// A List&lt;int&gt;, while the hired captain, kill record and mail lists at tags 28 to 30
        /// hold uint.
        /// </summary>
        [ProtoMember(12)]
        public List<int> DSItemStoreVersionList { get; set; } = new List<int>();

        [ProtoMember(13)]
        public int DSLevelMiscVersion { get; set; }

        [ProtoMember(14)]
        public int DSMotherShipBasicVersion { get; set; }

        [ProtoMember(15)]
        public List<int> DSMotherShipHangarVersionList { get; set; } = new List<int>();

        [ProtoMember(16)]
        public int DSNpcShopVersion { get; set; }

        [ProtoMember(17)]
        public int DSProduceVersion { get; set; }

        [ProtoMember(18)]
        public int DSPropertiesBasicVersion { get; set; }

        [ProtoMember(19)]
        public int DSPVPInvadeRescueVersion { get; set; }

        [ProtoMember(20)]
        public int DSPVPVersion { get; set; }

        [ProtoMember(21)]
        public int DSQuestVersion { get; set; }

        [ProtoMember(22)]
        public int DSShipCustomTemplateVersion { get; set; }

        [ProtoMember(23)]
        public int DSSignalVersion { get; set; }

        [ProtoMember(24)]
        public int DSSkillVersion { get; set; }

        [ProtoMember(25)]
        public int DSSpaceBasicVersion { get; set; }

        [ProtoMember(26)]
        public int DSTechVersion { get; set; }

        [ProtoMember(27)]
        public int DSUserGuideVersion { get; set; }

        /// <summary>
        /// Tags here run from 1 to 30 without gaps; a new field needs an unused number, because
        /// reusing one would misread data written with the old field.
        /// </summary>
        [ProtoMember(28)]
        public List<uint> DSHiredCaptainVersionList { get; set; } = new List<uint>();

        [ProtoMember(29)]
        public List<uint> DSKillRecordVersionList { get; set; } = new List<uint>();

        [ProtoMember(30)]
        public List<uint> DSMailVersionList { get; set; } = new List<uint>();
    }
}
