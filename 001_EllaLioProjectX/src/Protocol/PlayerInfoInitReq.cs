/*
 * Protobuf-net message of thirty-six fields. Tags 1 to 35 hold thirty int DS version numbers and
 * five int lists of versions, for hired captains, item stores, kill records, mail and mothership
 * hangars. An OnlyCheckDSVerion flag closes it at tag 36.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerInfoInitReq
    {
        /// <summary>
        /// Tags follow the case-insensitive alphabetical order of the property names. A new field
        /// still needs the next unused tag, because peers decode by tag and renumbering existing
        /// ones breaks them. Under protobuf-net's default handling, a version of 0 is left off the
        /// wire and reads back as 0, so 0 and an omitted field look the same.
        /// </summary>
        [ProtoMember(1)]
        public int DSActivityVersion { get; set; }

        [ProtoMember(2)]
        public int DSBattlePassVersion { get; set; }

        [ProtoMember(3)]
        public int DSChatVersion { get; set; }

        [ProtoMember(4)]
        public int DSChipSlotVersion { get; set; }

        [ProtoMember(5)]
        public int DSCrackVersion { get; set; }

        [ProtoMember(6)]
        public int DSDelegateMissionVersion { get; set; }

        [ProtoMember(7)]
        public int DSDiplomacyVersion { get; set; }

        [ProtoMember(8)]
        public int DSDrivingLicenseVersion { get; set; }

        [ProtoMember(9)]
        public int DSFactionVersion { get; set; }

        [ProtoMember(10)]
        public int DSFleetVersion { get; set; }

        [ProtoMember(11)]
        public int DSFunctionOpenStateVersion { get; set; }

        /// <summary>
        /// Each list field starts as an empty list, so an absent or empty field reads back as an
        /// empty list, never null.
        /// </summary>
        [ProtoMember(12)]
        public List<int> DSHiredCaptainVersionList { get; set; } = new List<int>();

        [ProtoMember(13)]
        public List<int> DSItemStoreVersionList { get; set; } = new List<int>();

        [ProtoMember(14)]
        public List<int> DSKillRecordVersionList { get; set; } = new List<int>();

        [ProtoMember(15)]
        public int DSLevelMiscVersion { get; set; }

        [ProtoMember(16)]
        public List<int> DSMailVersionList { get; set; } = new List<int>();

        [ProtoMember(17)]
        public int DSMotherShipBasicVersion { get; set; }

        [ProtoMember(18)]
        public List<int> DSMotherShipHangarVersionList { get; set; } = new List<int>();

        [ProtoMember(19)]
        public int DSNpcShopVersion { get; set; }

        [ProtoMember(20)]
        public int DSProduceVersion { get; set; }

        [ProtoMember(21)]
        public int DSPropertiesBasicVersion { get; set; }

        [ProtoMember(22)]
        public int DSPVPInvadeRescueVersion { get; set; }

        [ProtoMember(23)]
        public int DSPVPVersion { get; set; }

        [ProtoMember(24)]
        public int DSQuestVersion { get; set; }

        [ProtoMember(25)]
        public int DSRechargeGiftPackageVersion { get; set; }

        [ProtoMember(26)]
        public int DSRechargeItemVersion { get; set; }

        [ProtoMember(27)]
        public int DSRechargeMonthlyCardVersion { get; set; }

        [ProtoMember(28)]
        public int DSRechargeOrderVersion { get; set; }

        [ProtoMember(29)]
        public int DSShipCustomTemplateVersion { get; set; }

        [ProtoMember(30)]
        public int DSShipSalvageVersion { get; set; }

        [ProtoMember(31)]
        public int DSSignalVersion { get; set; }

        [ProtoMember(32)]
        public int DSSkillVersion { get; set; }

        [ProtoMember(33)]
        public int DSSpaceBasicVersion { get; set; }

        [ProtoMember(34)]
        public int DSTechVersion { get; set; }

        [ProtoMember(35)]
        public int DSUserGuideVersion { get; set; }

        /// <summary>
        /// Only true is written on the wire by default, so false and a missing field read the same.
        /// </summary>
        [ProtoMember(36)]
        public bool OnlyCheckDSVerion { get; set; }
    }
}
