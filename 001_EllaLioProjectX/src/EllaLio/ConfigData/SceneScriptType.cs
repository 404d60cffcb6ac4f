/*
 * Defines the scene script kinds as a protobuf-net contract enum. ProtoEnum attributes give each
 * member a wire name and a wire value. The numbers run without gaps from 0 to 276 in declaration
 * order, so a member's value is its place in the list, not anything read from the digits in its
 * name. None holds zero, the default, and MAX holds 276, the highest value. Protobuf carries only
 * the integer in encoded messages, so stored or sent data depends on these exact numbers staying
 * where they are.
 */
using ProtoBuf;

namespace EllaLio.ConfigData {
    /// <summary>
    /// The explicit Name sets the enum's schema-facing name through the attribute rather than
    /// through the C# identifier. The integers below are what an encoded message actually carries
    /// for a field of this type.
    /// </summary>
    [ProtoContract(Name = @"SceneScriptType")]
    public enum SceneScriptType {
        /// <summary>
        /// Zero is default(SceneScriptType) in C#. A new field, array slot or unassigned struct
        /// member of this type therefore reads as None until something else is stored in it.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_None", Value = 0)]
        SceneScriptType_None = 0,
        /// <summary>
        /// Each ProtoEnum repeats its member's identifier as Name and its constant as Value. Value
        /// sets the wire number, so changing it away from the C# constant would make the in-memory
        /// number and the encoded number of that member differ. The Name strings carry the enum's
        /// own prefix, which keeps them distinct where protobuf enum value names share the
        /// enclosing scope.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_StarGateStatic", Value = 1)]
        SceneScriptType_StarGateStatic = 1,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGate", Value = 2)]
        SceneScriptType_WormholeGate = 2,
        /// <summary>
        /// Values 3 through 9 are single entries, not a numbered run. From 4 to 9 the member names
        /// repeat the SceneScript prefix inside themselves, as in
        /// SceneScriptType_SceneScriptKillWaveOneByOne. These identifiers are used exactly as
        /// written.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_ManualFight001", Value = 3)]
        SceneScriptType_ManualFight001 = 3,
        [ProtoEnum(Name = @"SceneScriptType_SceneScriptKillWaveOneByOne", Value = 4)]
        SceneScriptType_SceneScriptKillWaveOneByOne = 4,
        [ProtoEnum(Name = @"SceneScriptType_SceneScriptKillLeaderOneByOne", Value = 5)]
        SceneScriptType_SceneScriptKillLeaderOneByOne = 5,
        [ProtoEnum(Name = @"SceneScriptType_SceneScriptSummonMultiwave", Value = 6)]
        SceneScriptType_SceneScriptSummonMultiwave = 6,
        [ProtoEnum(Name = @"SceneScriptType_SceneScriptSummonByBossArmor", Value = 7)]
        SceneScriptType_SceneScriptSummonByBossArmor = 7,
        [ProtoEnum(Name = @"SceneScriptType_SceneScriptSummonMultiwavePlus", Value = 8)]
        SceneScriptType_SceneScriptSummonMultiwavePlus = 8,
        [ProtoEnum(Name = @"SceneScriptType_SceneScriptSummonByBossArmorAndShield", Value = 9)]
        SceneScriptType_SceneScriptSummonByBossArmorAndShield = 9,
        /// <summary>
        /// The two PrologueQuest entries take 10 and 11, directly before the MainQuest run begins
        /// at 12.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_PrologueQuest01", Value = 10)]
        SceneScriptType_PrologueQuest01 = 10,
        [ProtoEnum(Name = @"SceneScriptType_PrologueQuest02", Value = 11)]
        SceneScriptType_PrologueQuest02 = 11,
        /// <summary>
        /// The MainQuest run fills values 12 through 60, which is 49 values. It has 47 entries
        /// named 1001 to 1047 and two five-digit entries, 10070 and 10450, placed inside it. As a
        /// result, name digit 1001 maps to value 12, but 1008 maps to 20 rather than 19.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1001", Value = 12)]
        SceneScriptType_MainQuest1001 = 12,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1002", Value = 13)]
        SceneScriptType_MainQuest1002 = 13,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1003", Value = 14)]
        SceneScriptType_MainQuest1003 = 14,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1004", Value = 15)]
        SceneScriptType_MainQuest1004 = 15,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1005", Value = 16)]
        SceneScriptType_MainQuest1005 = 16,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1006", Value = 17)]
        SceneScriptType_MainQuest1006 = 17,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1007", Value = 18)]
        SceneScriptType_MainQuest1007 = 18,
        /// <summary>
        /// MainQuest10070 gets 19, between MainQuest1007 at 18 and MainQuest1008 at 20. Its place
        /// in the list decides its value. Sorting members by the number in their names would put it
        /// after 1047 and would not match numeric order.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_MainQuest10070", Value = 19)]
        SceneScriptType_MainQuest10070 = 19,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1008", Value = 20)]
        SceneScriptType_MainQuest1008 = 20,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1009", Value = 21)]
        SceneScriptType_MainQuest1009 = 21,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1010", Value = 22)]
        SceneScriptType_MainQuest1010 = 22,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1011", Value = 23)]
        SceneScriptType_MainQuest1011 = 23,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1012", Value = 24)]
        SceneScriptType_MainQuest1012 = 24,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1013", Value = 25)]
        SceneScriptType_MainQuest1013 = 25,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1014", Value = 26)]
        SceneScriptType_MainQuest1014 = 26,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1015", Value = 27)]
        SceneScriptType_MainQuest1015 = 27,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1016", Value = 28)]
        SceneScriptType_MainQuest1016 = 28,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1017", Value = 29)]
        SceneScriptType_MainQuest1017 = 29,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1018", Value = 30)]
        SceneScriptType_MainQuest1018 = 30,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1019", Value = 31)]
        SceneScriptType_MainQuest1019 = 31,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1020", Value = 32)]
        SceneScriptType_MainQuest1020 = 32,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1021", Value = 33)]
        SceneScriptType_MainQuest1021 = 33,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1022", Value = 34)]
        SceneScriptType_MainQuest1022 = 34,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1023", Value = 35)]
        SceneScriptType_MainQuest1023 = 35,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1024", Value = 36)]
        SceneScriptType_MainQuest1024 = 36,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1025", Value = 37)]
        SceneScriptType_MainQuest1025 = 37,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1026", Value = 38)]
        SceneScriptType_MainQuest1026 = 38,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1027", Value = 39)]
        SceneScriptType_MainQuest1027 = 39,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1028", Value = 40)]
        SceneScriptType_MainQuest1028 = 40,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1029", Value = 41)]
        SceneScriptType_MainQuest1029 = 41,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1030", Value = 42)]
        SceneScriptType_MainQuest1030 = 42,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1031", Value = 43)]
        SceneScriptType_MainQuest1031 = 43,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1032", Value = 44)]
        SceneScriptType_MainQuest1032 = 44,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1033", Value = 45)]
        SceneScriptType_MainQuest1033 = 45,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1034", Value = 46)]
        SceneScriptType_MainQuest1034 = 46,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1035", Value = 47)]
        SceneScriptType_MainQuest1035 = 47,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1036", Value = 48)]
        SceneScriptType_MainQuest1036 = 48,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1037", Value = 49)]
        SceneScriptType_MainQuest1037 = 49,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1038", Value = 50)]
        SceneScriptType_MainQuest1038 = 50,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1039", Value = 51)]
        SceneScriptType_MainQuest1039 = 51,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1040", Value = 52)]
        SceneScriptType_MainQuest1040 = 52,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1041", Value = 53)]
        SceneScriptType_MainQuest1041 = 53,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1042", Value = 54)]
        SceneScriptType_MainQuest1042 = 54,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1043", Value = 55)]
        SceneScriptType_MainQuest1043 = 55,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1044", Value = 56)]
        SceneScriptType_MainQuest1044 = 56,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1045", Value = 57)]
        SceneScriptType_MainQuest1045 = 57,
        /// <summary>
        /// MainQuest10450 gets 58, between 1045 at 57 and 1046 at 59. It is the second place in
        /// this run where a longer name sits in the middle, and it is why MainQuest1046 is 59 and
        /// not 58.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_MainQuest10450", Value = 58)]
        SceneScriptType_MainQuest10450 = 58,
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1046", Value = 59)]
        SceneScriptType_MainQuest1046 = 59,
        /// <summary>
        /// MainQuest1047 at 60 closes the MainQuest run. The next value, 61, starts the
        /// WormholeGamePlay entries.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_MainQuest1047", Value = 60)]
        SceneScriptType_MainQuest1047 = 60,
        /// <summary>
        /// WormholeGamePlay fills 61 through 94, which is 34 entries. The name digits step through
        /// groups such as 10101, 10102, 10201, while the values rise by one each time. No
        /// arithmetic turns a name's digits into its value, so code must go through the member
        /// itself.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10101", Value = 61)]
        SceneScriptType_WormholeGamePlay10101 = 61,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10102", Value = 62)]
        SceneScriptType_WormholeGamePlay10102 = 62,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10201", Value = 63)]
        SceneScriptType_WormholeGamePlay10201 = 63,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10202", Value = 64)]
        SceneScriptType_WormholeGamePlay10202 = 64,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10203", Value = 65)]
        SceneScriptType_WormholeGamePlay10203 = 65,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10204", Value = 66)]
        SceneScriptType_WormholeGamePlay10204 = 66,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10301", Value = 67)]
        SceneScriptType_WormholeGamePlay10301 = 67,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10302", Value = 68)]
        SceneScriptType_WormholeGamePlay10302 = 68,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10303", Value = 69)]
        SceneScriptType_WormholeGamePlay10303 = 69,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10304", Value = 70)]
        SceneScriptType_WormholeGamePlay10304 = 70,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10305", Value = 71)]
        SceneScriptType_WormholeGamePlay10305 = 71,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10306", Value = 72)]
        SceneScriptType_WormholeGamePlay10306 = 72,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10401", Value = 73)]
        SceneScriptType_WormholeGamePlay10401 = 73,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10402", Value = 74)]
        SceneScriptType_WormholeGamePlay10402 = 74,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10403", Value = 75)]
        SceneScriptType_WormholeGamePlay10403 = 75,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10404", Value = 76)]
        SceneScriptType_WormholeGamePlay10404 = 76,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10405", Value = 77)]
        SceneScriptType_WormholeGamePlay10405 = 77,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10501", Value = 78)]
        SceneScriptType_WormholeGamePlay10501 = 78,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10502", Value = 79)]
        SceneScriptType_WormholeGamePlay10502 = 79,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10503", Value = 80)]
        SceneScriptType_WormholeGamePlay10503 = 80,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10504", Value = 81)]
        SceneScriptType_WormholeGamePlay10504 = 81,
        /// <summary>
        /// WormholeGamePlay10510 gets 82, directly after 10504 at 81. The name jumps from 10504 to
        /// 10510, but the value does not skip.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10510", Value = 82)]
        SceneScriptType_WormholeGamePlay10510 = 82,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10511", Value = 83)]
        SceneScriptType_WormholeGamePlay10511 = 83,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10512", Value = 84)]
        SceneScriptType_WormholeGamePlay10512 = 84,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10601", Value = 85)]
        SceneScriptType_WormholeGamePlay10601 = 85,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10602", Value = 86)]
        SceneScriptType_WormholeGamePlay10602 = 86,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10603", Value = 87)]
        SceneScriptType_WormholeGamePlay10603 = 87,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10604", Value = 88)]
        SceneScriptType_WormholeGamePlay10604 = 88,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10605", Value = 89)]
        SceneScriptType_WormholeGamePlay10605 = 89,
        /// <summary>
        /// WormholeGamePlay10701 is the only entry in its 107 group and takes 90. The 108 and 109
        /// groups follow at 91 to 94.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10701", Value = 90)]
        SceneScriptType_WormholeGamePlay10701 = 90,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10801", Value = 91)]
        SceneScriptType_WormholeGamePlay10801 = 91,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10802", Value = 92)]
        SceneScriptType_WormholeGamePlay10802 = 92,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10901", Value = 93)]
        SceneScriptType_WormholeGamePlay10901 = 93,
        [ProtoEnum(Name = @"SceneScriptType_WormholeGamePlay10902", Value = 94)]
        SceneScriptType_WormholeGamePlay10902 = 94,
        /// <summary>
        /// The first RandomQuest run fills 95 through 110 in four blocks of four: 3101–3104 at
        /// 95–98, 3201–3204 at 99–102, 3301–3304 at 103–106 and 3401–3404 at 107–110. A second
        /// RandomQuest run with six-digit names starts much later at 152.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3101", Value = 95)]
        SceneScriptType_RandomQuest3101 = 95,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3102", Value = 96)]
        SceneScriptType_RandomQuest3102 = 96,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3103", Value = 97)]
        SceneScriptType_RandomQuest3103 = 97,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3104", Value = 98)]
        SceneScriptType_RandomQuest3104 = 98,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3201", Value = 99)]
        SceneScriptType_RandomQuest3201 = 99,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3202", Value = 100)]
        SceneScriptType_RandomQuest3202 = 100,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3203", Value = 101)]
        SceneScriptType_RandomQuest3203 = 101,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3204", Value = 102)]
        SceneScriptType_RandomQuest3204 = 102,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3301", Value = 103)]
        SceneScriptType_RandomQuest3301 = 103,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3302", Value = 104)]
        SceneScriptType_RandomQuest3302 = 104,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3303", Value = 105)]
        SceneScriptType_RandomQuest3303 = 105,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3304", Value = 106)]
        SceneScriptType_RandomQuest3304 = 106,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3401", Value = 107)]
        SceneScriptType_RandomQuest3401 = 107,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3402", Value = 108)]
        SceneScriptType_RandomQuest3402 = 108,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3403", Value = 109)]
        SceneScriptType_RandomQuest3403 = 109,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest3404", Value = 110)]
        SceneScriptType_RandomQuest3404 = 110,
        /// <summary>
        /// Members that share a word are not grouped by value. WormholeGate is 2, the
        /// WormholeGamePlay run is 61–94, and these two are 111 and 112. A single range check on
        /// the integer cannot pick out every Wormhole-named member.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_WormholeTunnel", Value = 111)]
        SceneScriptType_WormholeTunnel = 111,
        [ProtoEnum(Name = @"SceneScriptType_WormholeBackPoint", Value = 112)]
        SceneScriptType_WormholeBackPoint = 112,
        /// <summary>
        /// InfectFinalBattle at 113 stands apart from the InfectQuest run, which fills 139 through
        /// 150. Infect-named members therefore sit in two separate value ranges.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_InfectFinalBattle", Value = 113)]
        SceneScriptType_InfectFinalBattle = 113,
        /// <summary>
        /// DrivingLicenseQuest fills 114 through 138, which is 25 entries. Here the name digits do
        /// run without gaps, so value equals the name number minus 5887: 6001 gives 114 and 6025
        /// gives 138. That relation holds only inside this run.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6001", Value = 114)]
        SceneScriptType_DrivingLicenseQuest6001 = 114,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6002", Value = 115)]
        SceneScriptType_DrivingLicenseQuest6002 = 115,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6003", Value = 116)]
        SceneScriptType_DrivingLicenseQuest6003 = 116,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6004", Value = 117)]
        SceneScriptType_DrivingLicenseQuest6004 = 117,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6005", Value = 118)]
        SceneScriptType_DrivingLicenseQuest6005 = 118,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6006", Value = 119)]
        SceneScriptType_DrivingLicenseQuest6006 = 119,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6007", Value = 120)]
        SceneScriptType_DrivingLicenseQuest6007 = 120,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6008", Value = 121)]
        SceneScriptType_DrivingLicenseQuest6008 = 121,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6009", Value = 122)]
        SceneScriptType_DrivingLicenseQuest6009 = 122,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6010", Value = 123)]
        SceneScriptType_DrivingLicenseQuest6010 = 123,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6011", Value = 124)]
        SceneScriptType_DrivingLicenseQuest6011 = 124,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6012", Value = 125)]
        SceneScriptType_DrivingLicenseQuest6012 = 125,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6013", Value = 126)]
        SceneScriptType_DrivingLicenseQuest6013 = 126,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6014", Value = 127)]
        SceneScriptType_DrivingLicenseQuest6014 = 127,
        /// <summary>
        /// DrivingLicenseQuest6015 holds 128, the first value needing two bytes as a protobuf
        /// varint. Values 0 to 127 fit in one byte and 128 to 16383 take two. From this member on,
        /// each encoded value of the enum costs one extra byte.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6015", Value = 128)]
        SceneScriptType_DrivingLicenseQuest6015 = 128,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6016", Value = 129)]
        SceneScriptType_DrivingLicenseQuest6016 = 129,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6017", Value = 130)]
        SceneScriptType_DrivingLicenseQuest6017 = 130,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6018", Value = 131)]
        SceneScriptType_DrivingLicenseQuest6018 = 131,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6019", Value = 132)]
        SceneScriptType_DrivingLicenseQuest6019 = 132,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6020", Value = 133)]
        SceneScriptType_DrivingLicenseQuest6020 = 133,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6021", Value = 134)]
        SceneScriptType_DrivingLicenseQuest6021 = 134,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6022", Value = 135)]
        SceneScriptType_DrivingLicenseQuest6022 = 135,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6023", Value = 136)]
        SceneScriptType_DrivingLicenseQuest6023 = 136,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6024", Value = 137)]
        SceneScriptType_DrivingLicenseQuest6024 = 137,
        [ProtoEnum(Name = @"SceneScriptType_DrivingLicenseQuest6025", Value = 138)]
        SceneScriptType_DrivingLicenseQuest6025 = 138,
        /// <summary>
        /// InfectQuest fills 139 through 150 with twelve entries in four groups of three: 411–413,
        /// 421–423, 431–433 and 441–443. The values rise by one across each change of group.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest411", Value = 139)]
        SceneScriptType_InfectQuest411 = 139,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest412", Value = 140)]
        SceneScriptType_InfectQuest412 = 140,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest413", Value = 141)]
        SceneScriptType_InfectQuest413 = 141,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest421", Value = 142)]
        SceneScriptType_InfectQuest421 = 142,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest422", Value = 143)]
        SceneScriptType_InfectQuest422 = 143,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest423", Value = 144)]
        SceneScriptType_InfectQuest423 = 144,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest431", Value = 145)]
        SceneScriptType_InfectQuest431 = 145,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest432", Value = 146)]
        SceneScriptType_InfectQuest432 = 146,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest433", Value = 147)]
        SceneScriptType_InfectQuest433 = 147,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest441", Value = 148)]
        SceneScriptType_InfectQuest441 = 148,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest442", Value = 149)]
        SceneScriptType_InfectQuest442 = 149,
        [ProtoEnum(Name = @"SceneScriptType_InfectQuest443", Value = 150)]
        SceneScriptType_InfectQuest443 = 150,
        /// <summary>
        /// BattleTest at 151 is a lone entry between the InfectQuest run and the second RandomQuest
        /// run.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_BattleTest", Value = 151)]
        SceneScriptType_BattleTest = 151,
        /// <summary>
        /// The second RandomQuest run starts here at 152. For 100001 through 100036 the value
        /// equals the name number minus 99849, so 100001 gives 152 and 100036 gives 187. This
        /// relation stops at the next entry.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100001", Value = 152)]
        SceneScriptType_RandomQuest100001 = 152,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100002", Value = 153)]
        SceneScriptType_RandomQuest100002 = 153,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100003", Value = 154)]
        SceneScriptType_RandomQuest100003 = 154,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100004", Value = 155)]
        SceneScriptType_RandomQuest100004 = 155,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100005", Value = 156)]
        SceneScriptType_RandomQuest100005 = 156,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100006", Value = 157)]
        SceneScriptType_RandomQuest100006 = 157,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100007", Value = 158)]
        SceneScriptType_RandomQuest100007 = 158,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100008", Value = 159)]
        SceneScriptType_RandomQuest100008 = 159,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100009", Value = 160)]
        SceneScriptType_RandomQuest100009 = 160,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100010", Value = 161)]
        SceneScriptType_RandomQuest100010 = 161,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100011", Value = 162)]
        SceneScriptType_RandomQuest100011 = 162,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100012", Value = 163)]
        SceneScriptType_RandomQuest100012 = 163,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100013", Value = 164)]
        SceneScriptType_RandomQuest100013 = 164,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100014", Value = 165)]
        SceneScriptType_RandomQuest100014 = 165,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100015", Value = 166)]
        SceneScriptType_RandomQuest100015 = 166,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100016", Value = 167)]
        SceneScriptType_RandomQuest100016 = 167,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100017", Value = 168)]
        SceneScriptType_RandomQuest100017 = 168,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100018", Value = 169)]
        SceneScriptType_RandomQuest100018 = 169,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100019", Value = 170)]
        SceneScriptType_RandomQuest100019 = 170,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100020", Value = 171)]
        SceneScriptType_RandomQuest100020 = 171,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100021", Value = 172)]
        SceneScriptType_RandomQuest100021 = 172,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100022", Value = 173)]
        SceneScriptType_RandomQuest100022 = 173,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100023", Value = 174)]
        SceneScriptType_RandomQuest100023 = 174,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100024", Value = 175)]
        SceneScriptType_RandomQuest100024 = 175,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100025", Value = 176)]
        SceneScriptType_RandomQuest100025 = 176,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100026", Value = 177)]
        SceneScriptType_RandomQuest100026 = 177,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100027", Value = 178)]
        SceneScriptType_RandomQuest100027 = 178,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100028", Value = 179)]
        SceneScriptType_RandomQuest100028 = 179,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100029", Value = 180)]
        SceneScriptType_RandomQuest100029 = 180,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100030", Value = 181)]
        SceneScriptType_RandomQuest100030 = 181,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100031", Value = 182)]
        SceneScriptType_RandomQuest100031 = 182,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100032", Value = 183)]
        SceneScriptType_RandomQuest100032 = 183,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100033", Value = 184)]
        SceneScriptType_RandomQuest100033 = 184,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100034", Value = 185)]
        SceneScriptType_RandomQuest100034 = 185,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100035", Value = 186)]
        SceneScriptType_RandomQuest100035 = 186,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100036", Value = 187)]
        SceneScriptType_RandomQuest100036 = 187,
        /// <summary>
        /// After 100036 the names jump to 100041, 100043, 100045 and 100047, but the values go on
        /// at 188 to 191. Applying the earlier subtraction to 100041 would give 192, which is the
        /// value of ScienceExplore600001.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100041", Value = 188)]
        SceneScriptType_RandomQuest100041 = 188,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100043", Value = 189)]
        SceneScriptType_RandomQuest100043 = 189,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100045", Value = 190)]
        SceneScriptType_RandomQuest100045 = 190,
        [ProtoEnum(Name = @"SceneScriptType_RandomQuest100047", Value = 191)]
        SceneScriptType_RandomQuest100047 = 191,
        /// <summary>
        /// ScienceExplore600001 through 600006 fill 192 to 197. Their last digit matches the step
        /// from 192, so 600006 lands on 197.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_ScienceExplore600001", Value = 192)]
        SceneScriptType_ScienceExplore600001 = 192,
        [ProtoEnum(Name = @"SceneScriptType_ScienceExplore600002", Value = 193)]
        SceneScriptType_ScienceExplore600002 = 193,
        [ProtoEnum(Name = @"SceneScriptType_ScienceExplore600003", Value = 194)]
        SceneScriptType_ScienceExplore600003 = 194,
        [ProtoEnum(Name = @"SceneScriptType_ScienceExplore600004", Value = 195)]
        SceneScriptType_ScienceExplore600004 = 195,
        [ProtoEnum(Name = @"SceneScriptType_ScienceExplore600005", Value = 196)]
        SceneScriptType_ScienceExplore600005 = 196,
        [ProtoEnum(Name = @"SceneScriptType_ScienceExplore600006", Value = 197)]
        SceneScriptType_ScienceExplore600006 = 197,
        /// <summary>
        /// GuildAction entries fill 198 through 204. Two short names, 001 and 002, come first, then
        /// 10101, 10102, 10103, 10201 and 10301, still one value apart each.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_GuildAction001", Value = 198)]
        SceneScriptType_GuildAction001 = 198,
        [ProtoEnum(Name = @"SceneScriptType_GuildAction002", Value = 199)]
        SceneScriptType_GuildAction002 = 199,
        [ProtoEnum(Name = @"SceneScriptType_GuildAction10101", Value = 200)]
        SceneScriptType_GuildAction10101 = 200,
        [ProtoEnum(Name = @"SceneScriptType_GuildAction10102", Value = 201)]
        SceneScriptType_GuildAction10102 = 201,
        [ProtoEnum(Name = @"SceneScriptType_GuildAction10103", Value = 202)]
        SceneScriptType_GuildAction10103 = 202,
        [ProtoEnum(Name = @"SceneScriptType_GuildAction10201", Value = 203)]
        SceneScriptType_GuildAction10201 = 203,
        [ProtoEnum(Name = @"SceneScriptType_GuildAction10301", Value = 204)]
        SceneScriptType_GuildAction10301 = 204,
        /// <summary>
        /// GuildBuilding entries for HQ through FlagShipHangar fill 205 to 211. Guild-named members
        /// also appear again from 266 to 275, so guild values are split into two ranges with other
        /// kinds between them.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingHQ", Value = 205)]
        SceneScriptType_GuildBuildingHQ = 205,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingMiningStation", Value = 206)]
        SceneScriptType_GuildBuildingMiningStation = 206,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingFactory", Value = 207)]
        SceneScriptType_GuildBuildingFactory = 207,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingSentry", Value = 208)]
        SceneScriptType_GuildBuildingSentry = 208,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingShieldDestabiliser", Value = 209)]
        SceneScriptType_GuildBuildingShieldDestabiliser = 209,
        /// <summary>
        /// The unsuffixed ControllShieldStabiliser is 210. Six numbered variants, 01 to 06, are
        /// separate members at 268 through 273, so comparing against this one value does not match
        /// them.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingControllShieldStabiliser", Value = 210)]
        SceneScriptType_GuildBuildingControllShieldStabiliser = 210,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingFlagShipHangar", Value = 211)]
        SceneScriptType_GuildBuildingFlagShipHangar = 211,
        /// <summary>
        /// FactionCreditQuest fills 212 through 218, which is seven entries. The names run 700001
        /// to 700003 and then 700005 to 700008.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_FactionCreditQuest700001", Value = 212)]
        SceneScriptType_FactionCreditQuest700001 = 212,
        [ProtoEnum(Name = @"SceneScriptType_FactionCreditQuest700002", Value = 213)]
        SceneScriptType_FactionCreditQuest700002 = 213,
        [ProtoEnum(Name = @"SceneScriptType_FactionCreditQuest700003", Value = 214)]
        SceneScriptType_FactionCreditQuest700003 = 214,
        /// <summary>
        /// No 700004 member exists, so FactionCreditQuest700005 takes 215 directly after 700003 at
        /// 214. The value gap closes even though the name skips one.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_FactionCreditQuest700005", Value = 215)]
        SceneScriptType_FactionCreditQuest700005 = 215,
        [ProtoEnum(Name = @"SceneScriptType_FactionCreditQuest700006", Value = 216)]
        SceneScriptType_FactionCreditQuest700006 = 216,
        [ProtoEnum(Name = @"SceneScriptType_FactionCreditQuest700007", Value = 217)]
        SceneScriptType_FactionCreditQuest700007 = 217,
        [ProtoEnum(Name = @"SceneScriptType_FactionCreditQuest700008", Value = 218)]
        SceneScriptType_FactionCreditQuest700008 = 218,
        /// <summary>
        /// The first BranchStoryQuest run fills 219 through 251, which is 33 entries with scattered
        /// name digits from 50102 to 51906. More BranchStoryQuest members come after Invade and the
        /// SpaceSignal entries, at 257 to 265.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50102", Value = 219)]
        SceneScriptType_BranchStoryQuest50102 = 219,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50104", Value = 220)]
        SceneScriptType_BranchStoryQuest50104 = 220,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50202", Value = 221)]
        SceneScriptType_BranchStoryQuest50202 = 221,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50203", Value = 222)]
        SceneScriptType_BranchStoryQuest50203 = 222,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50302", Value = 223)]
        SceneScriptType_BranchStoryQuest50302 = 223,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50304", Value = 224)]
        SceneScriptType_BranchStoryQuest50304 = 224,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50402", Value = 225)]
        SceneScriptType_BranchStoryQuest50402 = 225,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50404", Value = 226)]
        SceneScriptType_BranchStoryQuest50404 = 226,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50405", Value = 227)]
        SceneScriptType_BranchStoryQuest50405 = 227,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50505", Value = 228)]
        SceneScriptType_BranchStoryQuest50505 = 228,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50702", Value = 229)]
        SceneScriptType_BranchStoryQuest50702 = 229,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50802", Value = 230)]
        SceneScriptType_BranchStoryQuest50802 = 230,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50805", Value = 231)]
        SceneScriptType_BranchStoryQuest50805 = 231,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50806", Value = 232)]
        SceneScriptType_BranchStoryQuest50806 = 232,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50902", Value = 233)]
        SceneScriptType_BranchStoryQuest50902 = 233,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50904", Value = 234)]
        SceneScriptType_BranchStoryQuest50904 = 234,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51002", Value = 235)]
        SceneScriptType_BranchStoryQuest51002 = 235,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51004", Value = 236)]
        SceneScriptType_BranchStoryQuest51004 = 236,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51006", Value = 237)]
        SceneScriptType_BranchStoryQuest51006 = 237,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51203", Value = 238)]
        SceneScriptType_BranchStoryQuest51203 = 238,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51402", Value = 239)]
        SceneScriptType_BranchStoryQuest51402 = 239,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51404", Value = 240)]
        SceneScriptType_BranchStoryQuest51404 = 240,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51501", Value = 241)]
        SceneScriptType_BranchStoryQuest51501 = 241,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51502", Value = 242)]
        SceneScriptType_BranchStoryQuest51502 = 242,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51503", Value = 243)]
        SceneScriptType_BranchStoryQuest51503 = 243,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51602", Value = 244)]
        SceneScriptType_BranchStoryQuest51602 = 244,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51604", Value = 245)]
        SceneScriptType_BranchStoryQuest51604 = 245,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51605", Value = 246)]
        SceneScriptType_BranchStoryQuest51605 = 246,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51802", Value = 247)]
        SceneScriptType_BranchStoryQuest51802 = 247,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51804", Value = 248)]
        SceneScriptType_BranchStoryQuest51804 = 248,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51806", Value = 249)]
        SceneScriptType_BranchStoryQuest51806 = 249,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51904", Value = 250)]
        SceneScriptType_BranchStoryQuest51904 = 250,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51906", Value = 251)]
        SceneScriptType_BranchStoryQuest51906 = 251,
        /// <summary>
        /// Invade at 252 is a lone entry that separates the two groups of BranchStoryQuest values.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_Invade", Value = 252)]
        SceneScriptType_Invade = 252,
        /// <summary>
        /// Four SpaceSignal entries fill 253 through 256. They differ both in the word after
        /// SpaceSignal and in the digits 41000 to 41003. Gravity takes both 253 and 254.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_SpaceSignalGravity41000", Value = 253)]
        SceneScriptType_SpaceSignalGravity41000 = 253,
        [ProtoEnum(Name = @"SceneScriptType_SpaceSignalGravity41001", Value = 254)]
        SceneScriptType_SpaceSignalGravity41001 = 254,
        [ProtoEnum(Name = @"SceneScriptType_SpaceSignalMicroWave41002", Value = 255)]
        SceneScriptType_SpaceSignalMicroWave41002 = 255,
        [ProtoEnum(Name = @"SceneScriptType_SpaceSignalRadiation41003", Value = 256)]
        SceneScriptType_SpaceSignalRadiation41003 = 256,
        /// <summary>
        /// BranchStoryQuest50604 and 50605 take 257 and 258. By name they would fall between 50505
        /// and 50702 in the first run, but their values come after it. Value order does not follow
        /// name order for these members.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50604", Value = 257)]
        SceneScriptType_BranchStoryQuest50604 = 257,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest50605", Value = 258)]
        SceneScriptType_BranchStoryQuest50605 = 258,
        /// <summary>
        /// BranchStoryQuest52002, 52003, 52004 and 52006 fill 259 to 262. The name skips 52005,
        /// while the values stay consecutive.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest52002", Value = 259)]
        SceneScriptType_BranchStoryQuest52002 = 259,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest52003", Value = 260)]
        SceneScriptType_BranchStoryQuest52003 = 260,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest52004", Value = 261)]
        SceneScriptType_BranchStoryQuest52004 = 261,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest52006", Value = 262)]
        SceneScriptType_BranchStoryQuest52006 = 262,
        /// <summary>
        /// BranchStoryQuest51702 and 51704 take 263 and 264. They follow 52006 even though their
        /// name digits are lower, another place where the list order rather than the name decides
        /// the number.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51702", Value = 263)]
        SceneScriptType_BranchStoryQuest51702 = 263,
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest51704", Value = 264)]
        SceneScriptType_BranchStoryQuest51704 = 264,
        /// <summary>
        /// BranchStoryQuest52101 at 265 is the last BranchStoryQuest member. The guild entries
        /// resume at 266.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_BranchStoryQuest52101", Value = 265)]
        SceneScriptType_BranchStoryQuest52101 = 265,
        /// <summary>
        /// GuildTeleportStation at 266 and GuildAntiTeleportStation at 267 begin the second guild
        /// range, which runs to 275.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_GuildTeleportStation", Value = 266)]
        SceneScriptType_GuildTeleportStation = 266,
        [ProtoEnum(Name = @"SceneScriptType_GuildAntiTeleportStation", Value = 267)]
        SceneScriptType_GuildAntiTeleportStation = 267,
        /// <summary>
        /// ControllShieldStabiliser01 through 06 fill 268 to 273, suffix n landing on 267 + n. For
        /// example, 03 gives 270. They are distinct from the unsuffixed member at 210.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingControllShieldStabiliser01", Value = 268)]
        SceneScriptType_GuildBuildingControllShieldStabiliser01 = 268,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingControllShieldStabiliser02", Value = 269)]
        SceneScriptType_GuildBuildingControllShieldStabiliser02 = 269,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingControllShieldStabiliser03", Value = 270)]
        SceneScriptType_GuildBuildingControllShieldStabiliser03 = 270,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingControllShieldStabiliser04", Value = 271)]
        SceneScriptType_GuildBuildingControllShieldStabiliser04 = 271,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingControllShieldStabiliser05", Value = 272)]
        SceneScriptType_GuildBuildingControllShieldStabiliser05 = 272,
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingControllShieldStabiliser06", Value = 273)]
        SceneScriptType_GuildBuildingControllShieldStabiliser06 = 273,
        /// <summary>
        /// GuildBuildingTradePort at 274 belongs to the GuildBuilding family by name but lies far
        /// from the 205–211 block.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_GuildBuildingTradePort", Value = 274)]
        SceneScriptType_GuildBuildingTradePort = 274,
        /// <summary>
        /// GuildFlagShipTeleportFoothold at 275 has the highest value of any member before MAX.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_GuildFlagShipTeleportFoothold", Value = 275)]
        SceneScriptType_GuildFlagShipTeleportFoothold = 275,
        /// <summary>
        /// MAX at 276 is one above the highest value before it, 275. It also equals the number of
        /// members before it, 276 counting None. A member placed before MAX with the next value,
        /// 276, would share MAX's number unless MAX moved up. C# accepts duplicate enum values, so
        /// the compiler would not report the clash.
        /// </summary>
        [ProtoEnum(Name = @"SceneScriptType_MAX", Value = 276)]
        SceneScriptType_MAX = 276,
    }
}
