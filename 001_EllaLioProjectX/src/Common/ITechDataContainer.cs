/*
 * Declares storage for technologies: learned techs are returned as id and level pairs, and
 * in-progress upgrades are read, updated or removed one by one by tech id.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ITechDataContainer
    {
        // 已经学习的tech
        List<IdLevelInfo> GetTechList();
        void AddTech(Int32 techId, Int32 level);
        void RemoveTech(Int32 id);

        // 正在进行升级的tech
        List<TechUpgradeInfo> GetTechUpgradeList();
        TechUpgradeInfo GetTechUpgradeInfo(Int32 id);
        void UpdateTechUpgradeInfo(TechUpgradeInfo info);
        void RemoveTechUpgradeInfo(Int32 id);
    }
}
