/*
 * Holds the star map task's per-starfield data requests. Each request pairs a check that reports
 * whether a starfield already has its data with a coroutine that fetches data for a set of
 * starfields through one multi-starfield net task. The file also holds a cache record, a comparer
 * that sorts solar systems, and the steps of two user guides. RequestStarMapData4BrushTypeImp
 * picks the request that matches the active brush and waits on it for the starfields in the
 * viewport. It calls the start and end callbacks around that wait.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ProjectX.Common.Client;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine.Rendering;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class StarMapForStarfieldUITask : UITaskBase
    {
        public partial class StarfieldDataRequest4WormholeGate : StarfieldDataRequestBase
        {
        }

        /// <summary>
        /// IsDataExpire always returns false, so this request never counts its held data as
        /// expired.
        /// </summary>
        public class StarfieldDataRequest4GuildOccpyInfo : StarfieldDataRequestBase
        {
            protected override bool IsDataExpire()
            {
                return false;
            }

            /// <summary>
            /// A version of zero means no static occupation info has arrived for this starfield
            /// yet.
            /// </summary>
            protected override bool IsData4StarfieldViald(int starfieldId)
            {
                LogicBlockStarMapGuildOccupyClient lbStarMapGuild = PlayerCtx.GetLBStarMapGuildOccupy();
                uint infoVersion = lbStarMapGuild.GetStarFieldGuildOccupyStaticInfoVersion(starfieldId);
                if (infoVersion == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            /// <summary>
            /// The coroutine yields once per frame until the net task raises its stop event. Only
            /// the handler sets the flag, and it ignores the task, so any stop ends the wait,
            /// whatever the result.
            /// </summary>
            protected override IEnumerator RequestData4Starfield(HashSet<int> starfieldIdSet)
            {
                bool? isFinish = null;
                var task = new StarMapGuildOccupyInfoMultiReqNetTask(starfieldIdSet, false);
                task.EventOnStop += (t) => isFinish = true;
                task.Start();
                while (!isFinish.HasValue)
                {
                    yield return null;
                }
            }
        }

        public class StarfieldDataRequest4Infect : StarfieldDataRequestBase
        {
            protected override bool IsData4StarfieldViald(int starfieldId)
            {
                LogicBlockCompInfectClient lbInfect = PlayerCtx.GetLBInfect();
                // As with guild occupation, a version of zero means no infection data is held for
                // this starfield.
                uint infectInfoVersion = lbInfect.GetInfectInfoDataVersion(starfieldId);
                if (infectInfoVersion == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            protected override IEnumerator RequestData4Starfield(HashSet<int> starfieldIdSet)
            {
                bool? isFinish = null;
                var task = new StarFieldInfectInfoReqMultiNetTask(starfieldIdSet, false);
                task.EventOnStop += (t) => isFinish = true;
                task.Start();
                while (!isFinish.HasValue)
                {
                    yield return null;
                }
            }
        }

        public class StarfiledDataRequest4QuestPoolInfo : StarfieldDataRequestBase
        {
            protected override bool IsData4StarfieldViald(int starfieldId)
            {
                LogicBlockSolarSystemPoolCountInfoClient lbPoolInfo = PlayerCtx.GetLBSolarSystemPoolInfo();
                // Only null counts as missing, so an empty dictionary is still valid data.
                Dictionary<int, int> starfieldPoolInfo = lbPoolInfo.GetStarfieldPoolInfo(starfieldId);
                if (starfieldPoolInfo == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            protected override IEnumerator RequestData4Starfield(HashSet<int> starfieldIdSet)
            {
                bool? isFinish = null;
                var task = new StarFieldPoolCountInfoReqMultiNetTask(starfieldIdSet, false);
                task.EventOnStop += (t) => isFinish = true;
                task.Start();
                while (!isFinish.HasValue)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Holds a brush type with its end callback, the same pair that
        /// RequestStarMapData4BrushTypeImp takes.
        /// </summary>
        public class StarfieldDataRequestCacheItem
        {
            public GEBrushType m_brushType;
            public Action m_onEnd;
        }

        /// <summary>
        /// Sorts solar system ids in ascending order by the quest level derived from each system's
        /// difficulty, and breaks ties by name. For example, if A maps to quest level 2 and B to
        /// level 3, the result is negative and A comes first.
        /// </summary>
        public class SolarSystemSimpleInfoCompare : IComparer<int>
        {
            public int Compare(int indexA, int indexB)
            {
                int diffLevelA = CommonLogicUtil.GetSolarSystemDifficultLevel(indexA);
                int questLevelA = CommonLogicUtil.GetQuestLevelBySignalDifficult(diffLevelA);

                int diffLevelB = CommonLogicUtil.GetSolarSystemDifficultLevel(indexB);
                int questLevelB = CommonLogicUtil.GetQuestLevelBySignalDifficult(diffLevelB);

                if (questLevelA == questLevelB)
                {
                    // The name table is read only on a tie. An id that is missing from it throws.
                    var simpleInfoDict = ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo();
                    var infoA = simpleInfoDict[indexA];
                    var infoB = simpleInfoDict[indexB];
                    return infoA.Name.CompareTo(infoB.Name);
                }
                else
                {
                    return questLevelA.CompareTo(questLevelB);
                }
            }
        }

        /// <summary>
        /// The guide steps, in order from Start to End.
        /// </summary>
        internal enum InfectUserGuideState
        {
            Start,
            FocusOnNearestInfectSolarSystem,
            FocusOnJumpToButton,
            End
        }

        internal enum WormholeUserGuideState
        {
            Start,
            FocusOnNearestWormholeSolarSystem,
            FocusOnEnterSolarSystemStarMapButton,
            End
        }

        private IEnumerator RequestStarMapData4BrushTypeImp(GEBrushType brushType, Action onEnd)
        {
            Debug.Log("StarMapForStarfieldUITask:: RequestStarMapData4BrushTypeImp: " + brushType);
            // The start callback always runs before any request, and the end callback at the
            // bottom always runs after it.
            this.OnRequestStarMapDataStart();
            switch (brushType)
            {
                case GEBrushType.GEBrushType_Sovereign:
                case GEBrushType.GEBrushType_AllianceSovereign:
                    // Yielding the nested enumerator makes the coroutine wait until that request
                    // finishes before it goes on.
                    yield return m_dataRequest4GuildOccupy.RequestData4StarfieldSet(this.m_starfieldIdSet4Viewport);
                    break;

                case GEBrushType.GEBrushType_WormHoleDistribution:
                case GEBrushType.GEBrushType_RareWormHoleDistribution:
                    yield return m_dataRequest4Wormhole.RequestData4StarfieldSet(this.m_starfieldIdSet4Viewport);
                    break;

                case GEBrushType.GEBrushType_InfectProgress:
                    yield return m_dataRequest4Infect.RequestData4StarfieldSet(this.m_starfieldIdSet4Viewport);
                    break;

                case GEBrushType.GEBrushType_QuestPoolCount:
                    yield return m_dataRequest4QuestPoolInfo.RequestData4StarfieldSet(this.m_starfieldIdSet4Viewport);
                    break;

                case GEBrushType.GEBrushType_GuildBattleState:
                    yield return m_dataRequest4GuildBattleState.RequestData4StarfieldSet(this.m_starfieldIdSet4Viewport);
                    break;
            }
            this.OnRequestStarMapDataEnd(brushType, onEnd);
        }
    }
}
