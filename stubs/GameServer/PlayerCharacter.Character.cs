// Stand-in for the game server: the character screen's state of one character (base properties, free points, passive skills, chip schemes).
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter : ICharacterPropertiesDataContainer
    {
        // The client's chip schemes: three, the first unlocked, eight slots each (slot config ids 1-8).
        public const int ChipSchemeCount = 3;
        public const int ChipSlotCount = 8;

        // The four base properties, by the PropertiesId the client's logic block reads.
        public readonly Dictionary<PropertiesId, float> BasicProperties = new Dictionary<PropertiesId, float>();

        // The passive skills learnt (skill id -> level) and their section's version.
        public readonly Dictionary<int, int> PassiveSkills = new Dictionary<int, int>();
        // The driving licence exams taken, by their quest instance: the licence skill and level.
        public readonly Dictionary<int, KeyValuePair<int, int>> DrivingExams = new Dictionary<int, KeyValuePair<int, int>>();
        public int SkillVersion = NewFirstVersion();

        public int ChipSlotVersion = NewFirstVersion();

        // The kill records of the ships the character's fights destroyed, its own among them, and
        // their section's version.
        public readonly List<ProKillRecordInfo> KillRecords = new List<ProKillRecordInfo>();
        public int KillRecordVersion = NewFirstVersion();
        public int CurrChipSchemeIndex;
        public readonly List<ProCharChipSchemeInfo> ChipSchemes = new List<ProCharChipSchemeInfo>();

        /// <summary>
        /// A new character's properties (ResetBasicProperties) and its empty chip schemes.
        /// </summary>
        public void InitCharacterProperties(ConfigDataCharProfessionInfo profession, int autoAddLevel)
        {
            ResetBasicProperties(profession, autoAddLevel);
            ChipSchemes.Clear();
            for (var i = 0; i < ChipSchemeCount; i++)
            {
                var scheme = new ProCharChipSchemeInfo { Index = i, UnLock = i == 0 };
                for (var slot = 0; slot < ChipSlotCount; slot++)
                {
                    scheme.ChipSlotList.Add(new ProCharChipSlotInfo { Index = slot });
                }
                ChipSchemes.Add(scheme);
            }
            ChipSlotVersion++;
        }

        /// <summary>
        /// The properties as the profession gives them, as a new character has them and the
        /// client's ClearBasicProperties sets them: the start values of InitPropertiesBasic (0 for
        /// the others) and the free points a character of its level holds (the client's
        /// CalcAllFreeBasicPropertiesAfterClearProperties: LeveUpPropertiesFree4Add for each level
        /// from the auto-add level on, the auto-added points of the levels below it).
        /// </summary>
        public void ResetBasicProperties(ConfigDataCharProfessionInfo profession, int autoAddLevel)
        {
            BasicProperties.Clear();
            FreeBasicProperties = 0;
            if (profession != null)
            {
                foreach (var item in profession.InitPropertiesBasic)
                {
                    BasicProperties[BasicPropertiesId(item.ProtertyId)] = item.Point;
                }
                if (Level >= autoAddLevel)
                {
                    var autoAdd = 0;
                    profession.AutoAddProperties.ForEach(item => autoAdd += item.Point);
                    FreeBasicProperties = (Level - autoAddLevel + 1) * profession.LeveUpPropertiesFree4Add + autoAdd * (autoAddLevel - 1);
                }
            }
            PropertiesBasicVersion++;
        }

        public static PropertiesId BasicPropertiesId(PropertyCategory category)
        {
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    return PropertiesId.PropertiesId_CharactorAttack_Base;
                case PropertyCategory.PropertyCategory_Defence:
                    return PropertiesId.PropertiesId_CharactorDefence_Base;
                case PropertyCategory.PropertyCategory_Electron:
                    return PropertiesId.PropertiesId_CharactorElectron_Base;
                default:
                    return PropertiesId.PropertiesId_CharactorDrive_Base;
            }
        }

        public DSPlayerSkillNtf BuildSkillNtf()
        {
            var ntf = new DSPlayerSkillNtf { Version = SkillVersion };
            foreach (var skill in PassiveSkills)
            {
                ntf.PassiveSkillList.Add(new ProIdLevelInfo { Id = skill.Key, Level = skill.Value });
            }
            return ntf;
        }

        public DSPlayerChipNtf BuildChipNtf()
        {
            var ntf = new DSPlayerChipNtf { CurrSchemeIndex = CurrChipSchemeIndex, Version = ChipSlotVersion };
            ntf.ChipSchemeList.AddRange(ChipSchemes);
            return ntf;
        }

        public int GetFreeBasicProperties()
        {
            return FreeBasicProperties;
        }

        public void UpdateFreeBasicProperties(int value)
        {
            FreeBasicProperties = value;
        }

        public float GetBasicPropertiesById(PropertiesId propertiesId)
        {
            float value;
            return BasicProperties.TryGetValue(propertiesId, out value) ? value : 0f;
        }

        public void UpdateBasicPropertiesById(PropertiesId propertiesId, float value)
        {
            BasicProperties[propertiesId] = value;
        }

        // The kill records' sections: none while the character has no record.
        public int DSKillRecordCount
        {
            get { return KillRecords.Count > 0 ? 1 : 0; }
        }

        public DSKillRecordInfoNtf BuildKillRecordNtf()
        {
            var info = new ProDSKillRecordInfo { StartIndex = 0, Version = KillRecordVersion };
            info.KillRecordList.AddRange(KillRecords);
            return new DSKillRecordInfoNtf { DSKillRecordInfo = info };
        }
    }
}
