using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Marks a building of the station's 3D scene: which building it is, and the parts that show
    /// whether it is unlocked and whether its NPC has quests to hand out or take back.
    /// </summary>
    public class SpaceStationUI3DSceneObjectDesc : MonoBehaviour
    {
        public enum SpaceStatonBuildingType
        {
            None,
            Exit,
            Billboard,
            Shop,
            Ranking,
            HeadQuarter,
            TradingCenter,
            BlackMarket,
            Bar,
        }

        /// <summary>
        /// Compares building types without boxing them, for dictionaries keyed by building.
        /// </summary>
        public class SpaceStatonBuildingTypeComparer : IEqualityComparer<SpaceStatonBuildingType>
        {
            public bool Equals(SpaceStatonBuildingType x, SpaceStatonBuildingType y)
            {
                return x == y;
            }

            public int GetHashCode(SpaceStatonBuildingType obj)
            {
                return (int)obj;
            }
        }

        public SpaceStatonBuildingType m_buildingType;

        // Shown while the building's function is still locked; optional.
        public GameObject m_lockedStateObj;

        // The marks over the building for a quest to accept and a quest to hand in; optional.
        public GameObject m_questToAcceptMarkObj;
        public GameObject m_questToCompleteMarkObj;

        public bool IsUnlocked { get; private set; } = true;

        /// <summary>
        /// A locked building shows its lock and takes no clicks.
        /// </summary>
        public void SetUnlock(bool isUnlock)
        {
            IsUnlocked = isUnlock;
            if (m_lockedStateObj != null)
            {
                m_lockedStateObj.SetActive(!isUnlock);
            }
        }

        /// <summary>
        /// A quest to hand in is the more urgent mark: with both, only it shows.
        /// </summary>
        public void SetQuestState(bool hasQuest2Accept, bool hasQuest2Complete)
        {
            if (m_questToCompleteMarkObj != null)
            {
                m_questToCompleteMarkObj.SetActive(hasQuest2Complete);
            }
            if (m_questToAcceptMarkObj != null)
            {
                m_questToAcceptMarkObj.SetActive(hasQuest2Accept && !hasQuest2Complete);
            }
        }
    }
}
