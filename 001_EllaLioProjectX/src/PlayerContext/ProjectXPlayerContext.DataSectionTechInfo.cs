/*
 * Holds the player's learned techs as id and level entries, plus the tech upgrade records, in two
 * lists. InitTechInfo rebuilds both lists from a server notification and takes its version. After
 * that, the add, update and remove methods edit the lists in place and report changes through
 * SetDirty or SetDirtyWhen. The two list getters return the live lists rather than copies, so a
 * caller that edits them changes the section directly without going through those calls.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The techs the player has learned (id and level) and the upgrades under way.
        /// </summary>
        [Serializable]
        public class DataSectionTechInfo : DataSection, ITechDataContainer
        {
            /// <summary>
            /// AddTech keeps at most one entry per tech id, because it looks the id up before
            /// adding; InitTechInfo copies the server's entries exactly as they arrive.
            /// </summary>
            private readonly List<IdLevelInfo> m_techList;
            private readonly List<TechUpgradeInfo> m_techUpgradeList;

            public DataSectionTechInfo()
            {
                m_techList = new List<IdLevelInfo>();
                m_techUpgradeList = new List<TechUpgradeInfo>();
            }

            /// <summary>
            /// The learned techs and the upgrades under way as the server holds them.
            /// </summary>
            public void InitTechInfo(DSPlayerTechNtf msg)
            {
                SetVersion((ushort)msg.Version);
                // Clearing before filling makes a repeated notification replace the lists rather
                // than append to them; the version is taken first.
                m_techList.Clear();
                foreach (var info in msg.TechList)
                {
                    m_techList.Add(CommonLogicUtil.Convert2IdLevelInfo(info));
                }
                m_techUpgradeList.Clear();
                foreach (var info in msg.TechUpgradeList)
                {
                    m_techUpgradeList.Add(CommonLogicUtil.Convert2TechUpgradeInfo(info));
                }
            }

            public List<IdLevelInfo> GetTechList()
            {
                return m_techList;
            }

            /// <summary>
            /// A tech already learned takes the new level.
            /// </summary>
            public void AddTech(int techId, int level)
            {
                // Example: AddTech(7, 3) on an empty list adds {7, 3}; a later AddTech(7, 5) finds
                // that entry and only changes its level to 5.
                IdLevelInfo tech = m_techList.Find(t => t.ID == techId);
                if (tech == null)
                {
                    tech = new IdLevelInfo();
                    tech.ID = techId;
                    m_techList.Add(tech);
                }
                tech.Level = level;
                // This runs even when the level is unchanged.
                SetDirty();
            }

            public void RemoveTech(int id)
            {
                // RemoveAll drops every entry with this id; SetDirtyWhen gets true only if at
                // least one was removed, so an unknown id passes false.
                SetDirtyWhen(m_techList.RemoveAll(t => t.ID == id) > 0);
            }

            public List<TechUpgradeInfo> GetTechUpgradeList()
            {
                return m_techUpgradeList;
            }

            public TechUpgradeInfo GetTechUpgradeInfo(int id)
            {
                // Returns the first record with this id, or null if there is none.
                return m_techUpgradeList.Find(u => u.m_id == id);
            }

            /// <summary>
            /// Replaces the upgrade of the same tech, or adds it.
            /// </summary>
            public void UpdateTechUpgradeInfo(TechUpgradeInfo info)
            {
                // A null record is ignored and nothing is flagged.
                if (info == null)
                {
                    return;
                }
                // Removing before adding keeps one record per tech id; the replacing record goes
                // to the end of the list.
                m_techUpgradeList.RemoveAll(u => u.m_id == info.m_id);
                m_techUpgradeList.Add(info);
                SetDirty();
            }

            public void RemoveTechUpgradeInfo(int id)
            {
                SetDirtyWhen(m_techUpgradeList.RemoveAll(u => u.m_id == id) > 0);
            }
        }
    }
}
