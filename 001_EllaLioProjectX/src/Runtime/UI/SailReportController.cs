/*
 * Fills a sailing report panel with totals, earnings, start time and duration, a per-solar-system
 * incident timeline and a list of gathered items, and shows or hides the panel through a state
 * controller. Both InsertData overloads write the same text fields, one reading getters on a live
 * report and one reading fields of a chat message, then both hand off to InsertIncidents and
 * InsertGainItems. Those two helpers keep pools of instantiated views that only grow: each call
 * reuses entries by index, activates the ones it needs and hides the rest, so the panel can be
 * refilled many times. Clicks on item icons leave through EventShouldOpenItemDetail with a clamped
 * tip position.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Panel controller whose child widgets are found by the paths in the AutoBind attributes;
    /// callers fill it with one of the InsertData overloads and toggle it with ShowWindow.
    /// </summary>
    public class SailReportController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./TimeGroup/PackUpButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_closeButton;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupCauseDamage/TakeTollOnText", AutoBindAttribute.InitState.NotInit)]
        public Text m_causeDamage;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupSufferDamage/TakeTollOnText", AutoBindAttribute.InitState.NotInit)]
        public Text m_sufferDamage;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupFlyDistance/TakeTollOnText", AutoBindAttribute.InitState.NotInit)]
        public Text m_flyDistance;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupJumpCount/TakeTollOnText", AutoBindAttribute.InitState.NotInit)]
        public FrequentChangeText m_jumpCount;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupEnterFightCount/TakeTollOnText", AutoBindAttribute.InitState.NotInit)]
        public FrequentChangeText m_fightCount;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupDestroyShipCount/TakeTollOnText", AutoBindAttribute.InitState.NotInit)]
        public FrequentChangeText m_destroyCount;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupJumpCount", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_jumpCountObj;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupEnterFightCount", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_fightCountObj;

        [AutoBind("./ManifestationGroup/ManifestationItemGroup/TakeTollOnDroupDestroyShipCount", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_destroyCountObj;

        [AutoBind("./EarningsGroup/EXValueImage/EXValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_xp;

        [AutoBind("./EarningsGroup/CValueImage/CValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_credit;

        [AutoBind("./EarningsGroup/SValueImage/SValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_money;

        [AutoBind("./TimeGroup/StartTimeText", AutoBindAttribute.InitState.NotInit)]
        public FrequentChangeText m_startTime;

        [AutoBind("./TimeGroup/TimeText", AutoBindAttribute.InitState.NotInit)]
        public FrequentChangeText m_flyTime;

        [AutoBind("./SailingGroup/Scroll View/Viewport/Content/CourseGroup/IncidentGroup", AutoBindAttribute.InitState.NotInit)]
        public Transform m_incidentsRoot;

        [AutoBind("./EarningsGroup/ItemGroup/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit)]
        public Transform m_itemGroup;

        [AutoBind("./EarningsGroup/ItemGroup/TipRefPos", AutoBindAttribute.InitState.NotInit)]
        public Transform m_tipRefPos;

        [AutoBind("./EarningsGroup/ItemGroup/Scroll View/Viewport/Content/ItemDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_itemDummy;

        [AutoBind("./EarningsGroup/ItemGroup/TipPos", AutoBindAttribute.InitState.NotInit)]
        public Transform m_tipPosTransform;

        [AutoBind("./EarningsGroup/ItemGroup/TipMaxPos", AutoBindAttribute.InitState.NotInit)]
        public Transform m_tipMaxPosTransform;

        /// <summary>
        /// Bound to the same path as m_incidentsRoot; SetLastEventWidth reads its rect width once
        /// the incident views have been laid out.
        /// </summary>
        [AutoBind("./SailingGroup/Scroll View/Viewport/Content/CourseGroup/IncidentGroup", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_eventContainer;

        /// <summary>
        /// Trailing element of the course row, whose preferred width SetLastEventWidth adjusts.
        /// </summary>
        [AutoBind("./SailingGroup/Scroll View/Viewport/Content/CourseGroup/Last", AutoBindAttribute.InitState.NotInit)]
        public LayoutElement m_lastElement;

        /// <summary>
        /// Pooled incident views indexed by the position of each solar system in the last report;
        /// entries are never removed, only hidden when unused.
        /// </summary>
        readonly List<SailReportIncidentController> m_incidentList = new List<SailReportIncidentController>();
        /// <summary>
        /// Pooled item slots, each pairing a clone of m_itemDummy with the icon controller placed
        /// inside it; they grow and hide like m_incidentList.
        /// </summary>
        readonly List<ItemDummy> m_itemDummyList = new List<ItemDummy>();

        [AutoBind("./TimeGroup/ShareButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_shareButton;

        /// <summary>
        /// Fills the panel from a live report; playAnim is passed unchanged to each incident view's
        /// SetEvents.
        /// </summary>
        public void InsertData(LogicBlockSailReportClient sailReport, Dictionary<string, UnityEngine.Object> resDict, Action<SailReportEventController> playAnim = null)
        {
            m_causeDamage.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.GetTotalCauseDamage(), DigitFormatUtil.DigitFormatType.Abbreviation);
            m_sufferDamage.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.GetTotalSufferDamage(), DigitFormatUtil.DigitFormatType.Abbreviation);
            m_flyDistance.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(sailReport.GetTotalFlyDistance());
            m_xp.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.GetSailGatherExp(), DigitFormatUtil.DigitFormatType.Abbreviation);
            m_credit.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.GetSailGatherCredit(), DigitFormatUtil.DigitFormatType.Abbreviation);
            m_money.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.GetSailGatherMoney(), DigitFormatUtil.DigitFormatType.Abbreviation);
            // Each counter row is shown only for a count above zero, but its number is still
            // written while the row is hidden.
            m_jumpCountObj.SetActive(sailReport.GetTotalJumpCount() > 0);
            m_jumpCount.SetNumber(sailReport.GetTotalJumpCount());
            m_fightCountObj.SetActive(sailReport.GetTotalEnterFightCount() > 0);
            m_fightCount.SetNumber(sailReport.GetTotalEnterFightCount());
            m_destroyCountObj.SetActive(sailReport.GetDestroyShipCount() > 0);
            m_destroyCount.SetNumber(sailReport.GetDestroyShipCount());
            m_startTime.SetDateTime(sailReport.GetSailStartTime());
            // Duration is stored in seconds and turned into a TimeSpan, so 3725 seconds becomes 1
            // hour, 2 minutes and 5 seconds.
            m_flyTime.SetDateTime(TimeSpan.FromSeconds(sailReport.GetSailDurationTime()));

            InsertIncidents(sailReport.GetSailReportSolarSystemInfos(), resDict, playAnim);

            InsertGainItems(sailReport.GetSailGatherItems(), resDict);
        }

        /// <summary>
        /// Fills the panel from a report carried in a chat message, giving the same display as the
        /// live-report overload.
        /// </summary>
        public void InsertData(ChatContentSailReport sailReport, Dictionary<string, UnityEngine.Object> resDict, Action<SailReportEventController> playAnim = null)
        {
            m_causeDamage.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.m_totalCauseDamage, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_sufferDamage.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.m_totalSufferDamage, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_flyDistance.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(sailReport.m_totalFlyDistance);
            m_xp.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.m_sailGatherExp, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_credit.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.m_sailGatherCredit, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_money.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(sailReport.m_sailGatherMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_jumpCountObj.SetActive(sailReport.m_totalJumpCount > 0);
            m_jumpCount.SetNumber(sailReport.m_totalJumpCount);
            m_fightCountObj.SetActive(sailReport.m_totalEnterFightCount > 0);
            m_fightCount.SetNumber(sailReport.m_totalEnterFightCount);
            m_destroyCountObj.SetActive(sailReport.m_destroyShipCount > 0);
            m_destroyCount.SetNumber(sailReport.m_destroyShipCount);
            m_startTime.SetDateTime(sailReport.m_sailStartTime);
            m_flyTime.SetDateTime(TimeSpan.FromSeconds(sailReport.m_sailDurationTime));

            // Solar system infos arrive as a byte array in the chat content and are decoded before
            // being laid out.
            InsertIncidents(ChatLinkSendUITask.ByteArray2ReportInfo(sailReport.m_sailReportSolarSystemInfos), resDict, playAnim);

            // Gathered items are wrapped into a new ItemInfo list, which InsertGainItems then
            // sorts.
            var gatherItems = new List<ItemInfo>();
            foreach (var itemInfo in sailReport.m_sailGatherItems)
            {
                gatherItems.Add(new ItemInfo(itemInfo));
            }
            InsertGainItems(gatherItems, resDict);
        }

        private void InsertIncidents(IList<SailReportSolarSystemInfo> reports, Dictionary<string, UnityEngine.Object> resDict, Action<SailReportEventController> playAnim = null)
        {
            // Report i always uses pooled view i, so views keep their order across refills.
            for (int i = 0; i < reports.Count; i++)
            {
                var report = reports[i];
                // Grows the pool until index i exists; with two pooled views and four reports, one
                // view is created at i = 2 and another at i = 3.
                while (m_incidentList.Count <= i)
                {
                    GameObject res = GetAssetInContainer<GameObject>("IncidentItemUIPrefab");
                    var go = UnityEngine.Object.Instantiate(res);
                    go.name = res.name;
                    go.transform.SetParent(m_incidentsRoot, false);
                    // Controllers are created on the new object before its
                    // SailReportIncidentController is fetched and kept.
                    PrefabControllerCreater.CreateAllControllers(go);
                    m_incidentList.Add(go.GetComponent<SailReportIncidentController>());
                }

                if (!m_incidentList[i].gameObject.activeSelf)
                {
                    m_incidentList[i].gameObject.SetActive(true);
                }

                // A system gets the Incident state if at least one of its events reports
                // IsEventStoped; an empty event list leaves it NoIncident.
                bool hasIncident = false;
                foreach (var evt in report.m_sailReportEvents)
                {
                    if (evt.IsEventStoped())
                    {
                        hasIncident = true;
                        break;
                    }
                }
                m_incidentList[i].m_statCtrl.SetToUIStateExtra(hasIncident ? Incident : NoIncident);

                m_incidentList[i].SetName(report.m_solarSystemName);
                m_incidentList[i].SetEvents(report.m_sailReportEvents, resDict, playAnim);
            }

            // Views beyond the current report count stay pooled but hidden, so a shorter report
            // leaves no leftovers from a longer one.
            for (int i = reports.Count; i < m_incidentList.Count; i++)
            {
                if (m_incidentList[i].gameObject.activeSelf)
                {
                    m_incidentList[i].gameObject.SetActive(false);
                }
            }

            // Unity only starts coroutines on an active GameObject, so InsertData must be called
            // while the panel is active.
            StartCoroutine(SetLastEventWidth());
        }

        private const string Incident = "Incident";
        private const string NoIncident = "NoIncident";

        /// <summary>
        /// "抵达事件"布局元素的宽度
        /// </summary>
        private const float LastElementBasicWidth = 130;
        /// <summary>
        /// Reference width of the course row that SetLastEventWidth pads the container out to.
        /// </summary>
        private const float TotalWidth = 800;

        IEnumerator SetLastEventWidth()
        {
            // Waiting two frames gives the layout system time to resize the container for newly
            // activated incident views before its width is read.
            yield return null;
            yield return null;

            // 保证到达节点居中
            if (m_eventContainer.rect.width < TotalWidth)
            {
                // Pads the last element so container plus element reach TotalWidth plus the basic
                // width: a 500-wide container gives 800 + 130 - 500 = 430.
                m_lastElement.preferredWidth = TotalWidth + LastElementBasicWidth - m_eventContainer.rect.width;
            }
            else
            {
                // A container at least TotalWidth wide, say 900, needs no padding, so the element
                // falls back to 130.
                m_lastElement.preferredWidth = LastElementBasicWidth;
            }
        }

        private void InsertGainItems(List<ItemInfo> items, Dictionary<string, UnityEngine.Object> resDict)
        {
            // A null item list is treated as empty, so the hide loop clears item views from an
            // earlier report.
            if (items == null)
            {
                items = new List<ItemInfo>();
            }

            // 先排序（和上次有没有数量无关）
            items.Sort((itemA, itemB) =>
            {
                var itemConfigA = ClientStoreItemBaseHelper.GetItemConfigData(itemA.m_type, itemA.m_configId);
                var itemConfigB = ClientStoreItemBaseHelper.GetItemConfigData(itemB.m_type, itemB.m_configId);
                var levelA = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigA);
                var levelB = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigB);
                // 品阶高的在前
                if (levelA != levelB)
                {
                    return levelB.CompareTo(levelA);
                }

                // 物品类型
                if (itemA.m_type != itemB.m_type)
                {
                    return itemA.m_type.CompareTo(itemB.m_type);
                }

                // 物品Id
                return itemA.m_configId.CompareTo(itemB.m_configId);
            });

            // Index of the next pooled slot to fill.
            int c = 0;
            foreach (var item in items)
            {
                // A new slot is a clone of the m_itemDummy template under m_itemGroup, with an
                // instance of the common item prefab parented inside it.
                while (m_itemDummyList.Count <= c)
                {
                    var dummy = UnityEngine.Object.Instantiate(m_itemDummy);
                    dummy.name = m_itemDummy.name;
                    dummy.transform.SetParent(m_itemGroup, false);

                    GameObject res = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
                    var go = UnityEngine.Object.Instantiate(res);
                    go.name = res.name;
                    go.transform.SetParent(dummy.transform, false);

                    PrefabControllerCreater.CreateAllControllers(go);
                    var dummyData = new ItemDummy() { m_dummy = dummy, m_controller = go.GetComponent<CommonItemIconUIController>() };
                    dummyData.m_controller.GetComponent<ScrollItemBaseUIController>().Init(dummyData.m_controller, true);
                    // The click handler is registered once per slot and reads the clicked
                    // controller's current ItemData, so a reused slot reports the item it shows
                    // now.
                    dummyData.m_controller.RegisterItemClickEvent(ctrl =>
                    {
                        // Places the tip at the same offset from m_tipPosTransform that the
                        // clicked icon has from m_tipRefPos; an icon 50 units right of the
                        // reference puts the tip 50 units right of the tip anchor.
                        var pos = m_tipPosTransform.position + ctrl.transform.position - m_tipRefPos.transform.position;
                        // Only x is clamped, so tips for icons far to the right stop at
                        // m_tipMaxPosTransform's x.
                        if (pos.x > m_tipMaxPosTransform.position.x)
                        {
                            pos = new Vector3(m_tipMaxPosTransform.position.x, pos.y, pos.z);
                        }

                        var fakeItemInfo = new FakeLBStoreItem((ItemInfo)((CommonItemIconUIController)ctrl).ItemData);
                        // With no subscriber, or after ClearItemEvent, the click does nothing.
                        EventShouldOpenItemDetail?.Invoke(fakeItemInfo, pos);
                    });
                    m_itemDummyList.Add(dummyData);
                }

                if (!m_itemDummyList[c].m_dummy.activeSelf)
                {
                    m_itemDummyList[c].m_dummy.SetActive(true);
                }

                // Data is set on the controller first, then its icon is refreshed from the same
                // item using resDict.
                m_itemDummyList[c].m_controller.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, item);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(item), m_itemDummyList[c].m_controller, resDict);

                c += 1;
            }

            // items.Count equals the number of slots just filled, so every later slot is hidden.
            for (int i = items.Count; i < m_itemDummyList.Count; i++)
            {
                if (m_itemDummyList[i].m_dummy.activeSelf)
                {
                    m_itemDummyList[i].m_dummy.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Raised on an item icon click with a store-item wrapper of that item and the world
        /// position for its detail tip.
        /// </summary>
        public event Action<FakeLBStoreItem, Vector3> EventShouldOpenItemDetail;

        /// <summary>
        /// Drops every subscriber at once; the click handlers stay registered but invoke nothing
        /// until someone subscribes again.
        /// </summary>
        public void ClearItemEvent()
        {
            EventShouldOpenItemDetail = null;
        }

        /// <summary>
        /// One pooled item slot: the layout placeholder that is activated and hidden, and the icon
        /// controller inside it.
        /// </summary>
        private class ItemDummy
        {
            public GameObject m_dummy;
            public CommonItemIconUIController m_controller;
        }

        private const string Show = "Show";
        private const string Close = "Close";

        /// <summary>
        /// Switches the state controller to Show or Close, passing playAnim inverted as its second
        /// argument and forwarding onEnd.
        /// </summary>
        public void ShowWindow(bool isShow, bool playAnim = true, Action<bool> onEnd = null)
        {
            m_stateCtrl.SetToUIStateExtra(isShow ? Show : Close, !playAnim, true, onEnd);
        }
    }
}
