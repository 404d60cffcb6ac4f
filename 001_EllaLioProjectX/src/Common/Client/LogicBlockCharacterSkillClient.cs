/*
 * Client-side passive skill logic keeps two indexes of learnt skills: one by skill type, and one
 * by the property category that the type's config assigns. The add and remove overrides keep both
 * indexes in step. LearnSkill relies on the base LearnSkillImpl and then charges the learnt
 * level's bind money cost. The lookups hand back the stored list when one exists.
 * GetAllPassiveSkillBySkillType reads config data only and ignores what has been learnt.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCharacterSkillClient : LogicBlockCharacterSkillBase
    {
        /// <summary>
        /// Keyed by the category cast to int; every learnt skill sits here and also in the
        /// skill-type index.
        /// </summary>
        private Dictionary<int, List<LBPassiveSkill>> m_category2LearntSkillDict;

        private Dictionary<int, List<LBPassiveSkill>> m_skillType2LearntSkillDict;

        public LogicBlockCharacterSkillClient()
        {
            m_category2LearntSkillDict = new Dictionary<int, List<LBPassiveSkill>>();

            m_skillType2LearntSkillDict = new Dictionary<int, List<LBPassiveSkill>>();
        }

        public void LearnSkill(int skillId, int level)
        {
            // The cost comes from the level config of the skill that LearnSkillImpl returns.
            LBPassiveSkill learntSkill = LearnSkillImpl(skillId, level);
            int bindCost = learntSkill.GetConfPassiveSkillLevelConfInfo().BindMoneyCost;
            // The cost is negated before the call, so a cost of 50 is passed as -50.
            m_lbCharacterBase.ModifyBindMoney(-1 * bindCost, OperatieLogMoneyChangeType.None, null);
        }

        public List<LBPassiveSkill> GetLearntPassiveSkillsByCategory(PropertyCategory category)
        {
            List<LBPassiveSkill> result;
            // A missing key gives a new empty list that is not stored, so adding to it does not
            // change the index. A found list is the stored one, so callers see later learns and
            // removals.
            if (!m_category2LearntSkillDict.TryGetValue((int)category, out result))
            {
                result = new List<LBPassiveSkill>();
            }

            return result;
        }

        public List<LBPassiveSkill> GetLearntPassiveSkillsBySkillType(int skillType)
        {
            List<LBPassiveSkill> result;
            // A missing key gives a new empty list that is not stored; a found list is the live
            // stored one.
            if (!m_skillType2LearntSkillDict.TryGetValue(skillType, out result))
            {
                result = new List<LBPassiveSkill>();
            }

            return result;
        }

        /// <summary>
        /// 获取该被动技能类型下的所有ConfigDataPassiveSkill
        /// </summary>
        public List<ConfigDataPassiveSkillInfo> GetAllPassiveSkillBySkillType(int skillType)
        {
            List<ConfigDataPassiveSkillInfo> skillList = new List<ConfigDataPassiveSkillInfo>();
            var skilltypedict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo();

            // Every config entry is scanned and only the one whose key equals skillType
            // contributes. Ids with no passive skill config are skipped.
            foreach (var kvp in skilltypedict)
            {
                if (kvp.Key == skillType)
                {
                    foreach (var skillid in kvp.Value.SkillIdListForSkillTree)
                    {
                        ConfigDataPassiveSkillInfo skillinfo =
                            ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillid);

                        if (skillinfo != null)
                            skillList.Add(skillinfo);
                    }
                }
            }

            return skillList;
        }

        protected override void OnAddNewSkillToPassiveSkillList(LBPassiveSkill newSkill)
        {
            List<LBPassiveSkill> list;
            int skillType = newSkill.GetConfPassiveSkill().SkillType;
            // The first learnt skill of a type creates that type's list.
            if (!m_skillType2LearntSkillDict.TryGetValue(skillType, out list))
            {
                list = new List<LBPassiveSkill>();
                m_skillType2LearntSkillDict.Add(skillType, list);
            }

            list.Add(newSkill);
            // The category comes from the skill type's config, not from the skill itself. The list
            // variable is then reused for the category index.
            var typeConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillTypeInfo(skillType);
            PropertyCategory category = typeConf.Category;
            if (!m_category2LearntSkillDict.TryGetValue((int)category, out list))
            {
                list = new List<LBPassiveSkill>();
                m_category2LearntSkillDict.Add((int)category, list);
            }

            list.Add(newSkill);
        }

        protected override void OnRemoveSkillFromPassiveSkillList(LBPassiveSkill skill)
        {
            int skillType = skill.GetConfPassiveSkill().SkillType;
            // The indexer throws KeyNotFoundException unless a list for this type already exists.
            // Emptied lists stay in both dictionaries.
            m_skillType2LearntSkillDict[skillType].Remove(skill);
            var typeConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillTypeInfo(skillType);
            PropertyCategory category = typeConf.Category;
            m_category2LearntSkillDict[(int)category].Remove(skill);
        }
    }
}
