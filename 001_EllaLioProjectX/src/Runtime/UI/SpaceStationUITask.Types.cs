/*
 * Holds the shared keys and enums for the partial SpaceStationUITask class: static string keys for
 * parameters and a queue name, the panel states, the pipeline state mask members and the player
 * list sort orders.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;
using UnityEngine.Profiling;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SpaceStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Both parameter keys are plain, non-readonly static strings, so a lookup only succeeds if
        /// the spelling matches exactly as written here.
        /// </summary>
        public static string m_paramKeyResetToOrginalState = "ResetToOrginalState";
        public static string m_paramKeyEnterType = "SpaceStationEnterType";
        protected static string RecommendItemSotreUIQueueName = "RecommendItemSotreUIQueue";
        /// <summary>
        /// Normal is declared first, so it has value 0 and is this enum's default value.
        /// </summary>
        protected enum PanelState
        {
            /// <summary>
            /// 默认收缩状态
            /// </summary>
            Normal,

            /// <summary>
            /// 玩家名单状态
            /// </summary>
            PlayerListOpen,

            /// <summary>
            /// 导航菜单面板+母舰运营面板
            /// </summary>
            MenuPanelAndMotherShipPanelOpen,

            /// <summary>
            /// 导航菜单-公会模式
            /// </summary>
            MenuPanelGuildMode,

        }

        /// <summary>
        /// Members get sequential values 0 through 10 in declaration order, not powers of two, so
        /// inserting or reordering members renumbers every later one.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsNpcDialogQuestComplete,
            MenuPanelAndMotherShipStateChanged,
            MenuPanelGuildMode,
            PlayerListStateChanged,
            PlayerListDataCacheChanged,
            NeedHideAllUIPanelImmediately,
            //重置到初始状态
            IsResetToOrignalMode,
            IsNeedTriggerUserGuide,
            ClosePanel,
            IsNeedRecommendItemTip,
            RecommendItemUpdate,
        }

        /// <summary>
        /// NameUp is 0 and so the default; the name and level keys each have an Up and a Down
        /// member.
        /// </summary>
        public enum PlayerListSortType
        {
            NameUp,
            NameDown,
            LevelUp,
            LevelDown,
        }
    }
}
