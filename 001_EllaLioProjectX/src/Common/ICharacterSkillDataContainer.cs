/*
 * Character skills: a free skill point count and passive skills as id-and-level pairs, removable
 * singly or all.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ICharacterSkillDataContainer
    {
        int GetFreeSkillPoint();
        void UpdateFreeSkillPoint(int value);

        List<IdLevelInfo> GetPassiveSkillList();
        void UpdatePassiveSkill(int skillId, int level);
        void RemovePassiveSkill(int skillId);
        void RemoveAllSkill();
    }
}
