/*
 * Presents a character's static properties as one ship-captain property source by merging three
 * logic blocks: basic properties, the skill block's buff container and the chip block's buff
 * container. Each property query asks those sources and combines their answers by sum, minimum,
 * maximum or product. Each query returns true only if at least one source supplied a value.
 * Dirty-group notifications from all three sources are passed on through one event, so subscribers
 * here hear about changes in any of them. Driving license levels come from the skill block's
 * passive skills.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
using EllaLio.ProjectX.Protocol;
using System;

namespace EllaLio.ProjectX.Common
{
    public class LBCharacterStaticShipCaptain : ILBShipCaptain, IPropertiesProvider
    {
        /// <summary>
        /// All three blocks are dereferenced to subscribe, so none may be null. From here on, a
        /// dirty group in any of them reaches EventOnPropertiesGroupDirty.
        /// </summary>
        public LBCharacterStaticShipCaptain(LogicBlockCharacterBasicPropertiesBase lbCharBasicProperties, LogicBlockCharacterSkillBase lbCharSkill, LogicBlockCharacterChipBase lbCharChip)
        {
            m_lbCharBasicProperties = lbCharBasicProperties;
            m_lbCharSkill = lbCharSkill;
            m_lbCharChip = lbCharChip;

            m_lbCharBasicProperties.RegEventOnPropertiesGroupDirty(OnEventOnPropertiesGroupDirty);
            m_lbCharSkill.GetBufContainer().RegEventOnPropertiesGroupDirty(OnEventOnPropertiesGroupDirty);
            lbCharChip.GetBufContainer().RegEventOnPropertiesGroupDirty(OnEventOnPropertiesGroupDirty);
        }

        /// <summary>
        /// Id 0 means no license and yields null. Otherwise passive skills are scanned in list
        /// order and the first one whose license info carries this ID gives its level. Skills
        /// without license info are skipped, and no match gives null.
        /// </summary>
        public int? GetDrivingLicenseLevelById(int drivingLicenseId)
        {
            if (drivingLicenseId == 0)
            {
                return null;
            }
            foreach (var skill in m_lbCharSkill.GetPassiveSkillList())
            {
                var DrivingLicenseInfo = skill.GetDrivingLicenseInfo();
                if (DrivingLicenseInfo != null && DrivingLicenseInfo.ID == drivingLicenseId)
                {
                    return skill.GetLevel();
                }
            }
            return null;
        }

        /// <summary>
        /// Group 0 is always reported present. Any other group is present if either buff container
        /// has it. The basic-properties block is not consulted.
        /// </summary>
        public bool HasPropertiesGroup(int cacheGroup)
        {
            if (cacheGroup == 0)
            {
                return true;
            }

            return m_lbCharSkill.GetBufContainer().HasPropertiesGroup(cacheGroup) || m_lbCharChip.GetBufContainer().HasPropertiesGroup(cacheGroup);
        }

        public bool HasProperty(int propertiesId)
        {
            // These four capacity properties are reported present whatever the containers hold.
            // GetPropertiesByIdAdd can still read their values from the basic-properties block.
            if (propertiesId == (int)PropertiesId.MaxWeaponEquipSpace ||
                propertiesId == (int)PropertiesId.MaxPassiveSkillSpace ||
                propertiesId == (int)PropertiesId.MaxChipSpace ||
                propertiesId == (int)PropertiesId.MaxChipBagSpace)
            {
                return true;
            }

            return m_lbCharSkill.GetBufContainer().HasProperty(propertiesId) || m_lbCharChip.GetBufContainer().HasProperty(propertiesId);
        }

        public uint GetPropertiesGroupMask()
        {
            // A group bit set in either container's mask is set in the result.
            return m_lbCharSkill.GetBufContainer().GetPropertiesGroupMask() | m_lbCharChip.GetBufContainer().GetPropertiesGroupMask();
        }

        /// <summary>
        /// Sums each source that answers, in order: basic properties, skill buffs, chip buffs.
        /// basicValue is reused as the out slot for each. Example: basic 100, skill 20, chip absent
        /// gives 120 and true. If none answer, the result is 0 and false.
        /// </summary>
        public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            float basicValue = 0.0f;
            bool hasValue = false;
            result = 0.0f;
            if (m_lbCharBasicProperties.GetBasicPropertiesById((PropertiesId)propertiesId, out basicValue))
            {
                result += basicValue;
                hasValue = true;
            }

            if (m_lbCharSkill.GetBufContainer().GetPropertiesByIdAdd(propertiesId, out basicValue, ctx))
            {
                result += basicValue;
                hasValue = true;
            }
            if (m_lbCharChip.GetBufContainer().GetPropertiesByIdAdd(propertiesId, out basicValue, ctx))
            {
                result += basicValue;
                hasValue = true;
            }
            return hasValue;
        }

        public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            bool hasValue = false;

            // The float.MaxValue seed loses to any reported value. Only the two buff containers
            // take part here. Example: skill 5 and chip 3 give 3.
            result = float.MaxValue;
            float basicValue = 0.0f;
            if (m_lbCharSkill.GetBufContainer().GetPropertiesByIdMin(propertiesId, out basicValue, ctx))
            {
                result = Math.Min(result, basicValue);
                hasValue = true;
            }
            if (m_lbCharChip.GetBufContainer().GetPropertiesByIdMin(propertiesId, out basicValue, ctx))
            {
                result = Math.Min(result, basicValue);
                hasValue = true;
            }

            // With no source answering, the seed is replaced by 0 so callers never see the
            // sentinel.
            result = hasValue ? result : 0;

            return hasValue;
        }

        public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            bool hasValue = false;

            // Mirror of the minimum: the float.MinValue seed is replaced by 0 below when neither
            // container answers.
            result = float.MinValue;
            float basicValue = 0.0f;
            if (m_lbCharSkill.GetBufContainer().GetPropertiesByIdMax(propertiesId, out basicValue, ctx))
            {
                result = Math.Max(result, basicValue);
                hasValue = true;
            }
            if (m_lbCharChip.GetBufContainer().GetPropertiesByIdMax(propertiesId, out basicValue, ctx))
            {
                result = Math.Max(result, basicValue);
                hasValue = true;
            }

            result = hasValue ? result : 0;

            return hasValue;
        }
        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            bool hasValue = false;

            // Factors from both containers multiply together, e.g. 1.2 and 1.1 give 1.32. If
            // neither answers, the result stays 1 and false is returned.
            result = 1.0f;
            float multValue = 1.0f;
            if (m_lbCharSkill.GetBufContainer().GetPropertiesByIdOneAddMulti(propertiesId, out multValue, ctx))
            {
                result *= multValue;
                hasValue = true;
            }
            if (m_lbCharChip.GetBufContainer().GetPropertiesByIdOneAddMulti(propertiesId, out multValue, ctx))
            {
                result *= multValue;
                hasValue = true;
            }
            return hasValue;
        }
        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            bool hasValue = false;

            result = 1.0f;
            float multValue = 1.0f;
            if (m_lbCharSkill.GetBufContainer().GetPropertiesByIdOneSubMulti(propertiesId, out multValue, ctx))
            {
                result *= multValue;
                hasValue = true;
            }
            if (m_lbCharChip.GetBufContainer().GetPropertiesByIdOneSubMulti(propertiesId, out multValue, ctx))
            {
                result *= multValue;
                hasValue = true;
            }
            return hasValue;
        }

        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty += action;
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty -= action;
        }

        private void OnEventOnPropertiesGroupDirty(int groupId)
        {
            // The null check avoids invoking an event that has no subscribers. The group id is
            // passed on unchanged.
            if (EventOnPropertiesGroupDirty != null)
            {
                EventOnPropertiesGroupDirty(groupId);
            }
        }

        public event Action<int> EventOnPropertiesGroupDirty;

        LogicBlockCharacterBasicPropertiesBase m_lbCharBasicProperties;
        LogicBlockCharacterSkillBase m_lbCharSkill;
        LogicBlockCharacterChipBase m_lbCharChip;
    }
}
