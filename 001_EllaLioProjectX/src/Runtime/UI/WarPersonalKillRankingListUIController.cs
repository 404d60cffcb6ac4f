/*
 * Builds the ranking panel from a list of stat records and passes portrait clicks on to the
 * caller. UpdateKillRankingList fills one reused row per entry, getting each row from GetItem.
 * Rows past the list are hidden, and a placeholder appears when the list is empty. GetItem
 * connects each row's click event to OnItemPlayerIconClick, which forwards it through this panel's
 * EventOnPlayerIconClick. The panel's show and close effect and its position are driven separately
 * by the caller.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The panel of a guild battle's personal kill ranking: one row a player, in the order given.
    /// A click on a row's portrait is passed on with the row.
    /// </summary>
    public class WarPersonalKillRankingListUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./Panel", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform PanelRoot;
        [AutoBind("./Panel/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot;
        [AutoBind("./Panel/Scroll View/Viewport/Content/KillItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemTemplate;
        [AutoBind("./Panel/NoRankingInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NoRankingInfo;

        /// <summary>
        /// This is a plain delegate field, not an event, so a caller may assign it directly and
        /// replace any earlier handler.
        /// </summary>
        public Action<GuildBattlePlayerKillLostStatInfo, UIControllerBase> EventOnPlayerIconClick;

        /// <summary>
        /// Entry i holds the row for rank i + 1. The list grows as rows are needed and is not
        /// shrunk here.
        /// </summary>
        private readonly List<WarPersonalKillItemUIController> m_itemList = new List<WarPersonalKillItemUIController>();

        /// <summary>
        /// Rows are reused; the ones past the list are hidden.
        /// </summary>
        public void UpdateKillRankingList(List<GuildBattlePlayerKillLostStatInfo> rankingList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // A null list counts as empty: no rows are filled, all rows are hidden and
            // NoRankingInfo is shown.
            int count = rankingList == null ? 0 : rankingList.Count;
            for (int i = 0; i < count; i++)
            {
                // The rank is the list index plus one, so the list must already be in ranking
                // order; the first entry shows 1.
                GetItem(i).UpdateItemInfo(i + 1, rankingList[i], resDict);
            }
            for (int i = 0; i < m_itemList.Count; i++)
            {
                // For example, with 5 rows built earlier and 3 entries now, rows 0 to 2 stay
                // active and rows 3 and 4 are hidden but kept for reuse.
                m_itemList[i].gameObject.SetActive(i < count);
            }
            NoRankingInfo.SetActive(count == 0);
        }

        public CommonUIStateEffectProcess GetPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            // Plays the "Show" or "Close" state on m_stateCtrl; isImmediate is passed through to
            // the effect.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", isImmediate, true));
        }

        public void SetPanelPosition(Vector3 position)
        {
            PanelRoot.position = position;
        }

        private WarPersonalKillItemUIController GetItem(int index)
        {
            // The callback connects a row's click to OnItemPlayerIconClick, so clicks from every
            // row reach this panel's handler.
            return CommonUIUtil.GetTemplateListItem(m_itemList, index, ItemTemplate, ItemRoot.transform,
                (item, itemIndex) => item.EventOnPlayerIconClick += OnItemPlayerIconClick);
        }

        private void OnItemPlayerIconClick(GuildBattlePlayerKillLostStatInfo statInfo, UIControllerBase itemCtrl)
        {
            // The field may never have been assigned, so the null check keeps a click harmless.
            if (EventOnPlayerIconClick != null)
            {
                EventOnPlayerIconClick(statInfo, itemCtrl);
            }
        }
    }
}
