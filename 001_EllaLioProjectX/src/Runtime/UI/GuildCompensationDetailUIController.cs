/*
 * Drives a guild loss-compensation detail panel. UpdateView stores the compensation record, the
 * sorted lost-item list and the resource dictionary in fields, then fills the victim and killer
 * blocks, the total loss, the kill time, the solar system name (fetched asynchronously), the time
 * left, the daily donation count and the manager-only buttons, and refills a recycled scroll list.
 * UpdateView relies on the sub-controllers and pool that OnBindFiledsCompleted wires up. Pooled
 * rows call back into this class to fetch their data by index from the stored list. Clicks from
 * sub-controllers and rows are passed outward through the public events, sometimes with the stored
 * record or the looked-up lost item attached.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using MarchingBytes;
using EllaLio.ZendaNex.Runtime;
using System.Linq;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildCompensationDetailUIController : UIControllerBase
    {



        // ################# Event ################# 
        public event Action EventOnDonateAllConfirmClick; 
        public event Action<LostItem> EventOnDonateSingleConfirmClick;
        public event Action<LostItem> EventOnDonateBtnClick;
        public event Action<UIControllerBase> EventOnCommonIconClick;
        public event Action<bool,UIControllerBase, LossCompensation> EventOnCaptionIconClick;
        public event Action<CurrencyType> EventOnAddCurrencyBtnClick;

        /// <summary>
        /// Set by UpdateView and passed to every sub-controller and row UpdateView, and to the hint
        /// panels when they open.
        /// </summary>
        Dictionary<string, UnityEngine.Object> m_resDict = null;
        LossCompensation m_lossCompInfo = null;
        /// <summary>
        /// A row's item index is used directly as an index into this list, so row order matches
        /// this list's order.
        /// </summary>
        List<LostItem> m_sortedLostItemList;
        /// <summary>
        /// True when the viewing user owns this compensation; passed to each row when it is filled.
        /// </summary>
        bool m_isSelfCompensation = false;


        #region Controller
        public GuildCompensationKillInfoController m_victimCtrl; 
        public GuildCompensationKillInfoController m_killerCtrl;
        public GuildCompensationDonateHintUIController m_donateHintCtrl;
        public GuildCompensationHintUIController m_cofirmHintCtrl;

        public List<GuildCompensationContributItemUIController> m_contributeCtrlList; 
        #endregion

        /// <summary>
        /// A single instance made in OnBindFiledsCompleted and handed to the donate hint and to
        /// every pooled row through Init.
        /// </summary>
        public GameObject m_itemIconTemplate;

        #region AutoBind
        [AutoBind("./GuildHintRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform GuildHintRoot;
        [AutoBind("./DonateHint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DonateHintGbj;
        [AutoBind("./VictimDetailRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject VictimDetailObj;   
        [AutoBind("./KillerDetailRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject KillerDetailObj;
        [AutoBind("./ContributionGroup/ScrollView/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform  ItemRoot;                //item的Root  所以需要Pool
        [AutoBind("./ContributionGroup/TodayTimesText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TodayTimesText;
        [AutoBind("./CompensationOverview/SmashTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SmashTimeText;
        [AutoBind("./CompensationOverview/SmashPositionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SmashPositionText;
        [AutoBind("./CompensationOverview/LeftTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LeftTimeText;
        [AutoBind("./CompensationOverview/TotalLossText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TotalLossText;
        [AutoBind("./CompensationButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CompensationButton;
        [AutoBind("./RefuseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RefuseButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        /// <summary>
        /// The pool and the loop scroll rect sit on the same ScrollView object; the scroll rect
        /// lays out rows taken from this pool.
        /// </summary>
        [AutoBind("./ContributionGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool EasyPool;
        [AutoBind("./ContributionGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ScrollRect;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RootState;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemDummy;
        #endregion
         /// <summary>
         /// Callable again for a new record; fields are replaced first because UpdateTotalLoss and
         /// later row fills read them.
         /// </summary>
         public void UpdateView(LossCompensation comp, List<LostItem> sortedLostList, Dictionary<string, UnityEngine.Object> dict)
        {
            m_lossCompInfo = comp;
            m_sortedLostItemList = sortedLostList;
            m_resDict = dict;

            m_victimCtrl.UpdateView(comp.m_loserInfo,dict);

            m_killerCtrl.UpdateView(comp.m_winnerInfo,dict);

            // Must run after m_sortedLostItemList is assigned above, since it sums that list.
            UpdateTotalLoss();

            SmashTimeText.text = comp.m_killTime.ToString("yyyy.MM.dd HH:mm");
            // Cleared first so a previous record's system name is not shown while the lookup is
            // pending; on a null result the text stays empty.
            SmashPositionText.text = string.Empty;
            //异步获取星系数据
            (ConfigDataHelper.GDBDataLoader as ClientGDBDataLoader).GetGDBSolarSystemInfoAsync(comp.m_killSolarSystemId, (GDBSolarSystemInfo solarSystemInfo) =>
            {
                if (solarSystemInfo == null)
                {
                    return;
                }
                SmashPositionText.text = ProjectX.Runtime.UI.StarMapUIHelper.GetSolarSystemName(solarSystemInfo);
            });

            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            int lossCompensationLimitTimeSpan = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_GuildLossCompensationLimitTimeSpan).Value;

            // Deadline is creation time plus the configured number of hours. For example, created
            // at 10:00 with a 48-hour limit and a server time of 12:30 the same day, left is
            // 45h30m.
            var left = comp.m_compensationCreateTime.AddHours(lossCompensationLimitTimeSpan) - context.GetCurrServerTime();

            StringBuilder sb = new StringBuilder();

            // A passed deadline is clamped to zero, which makes the text below read as 0 minutes
            // only.
            if (left<TimeSpan.Zero)
            {
                left = TimeSpan.Zero;
            }

            // For 45h30m: Days is 1, so "1" plus the day unit is written; Hours is 21, then
            // Minutes 30 follow. TotalHours is positive for any nonzero span, so 40 minutes left
            // gives a "0" hour part before "40" minutes.
            if (left.Days>0)
            {
                sb.Append(((int)left.TotalDays).ToString());
                sb.Append(StringFormatUtil.GetUnitDayString());
            }
            if (left.TotalHours> 0)
            {
                sb.Append(left.Hours.ToString());
                sb.Append(StringFormatUtil.GetUnitHourString());
            }
            var str = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MinuteString);
            sb.Append($"{left.Minutes}{str}");

            LeftTimeText.text = sb.ToString();
            // Compared against the logged-in user's id from the player context.
            m_isSelfCompensation = context.m_gameUserId == comp.m_userId;

            var lbg = context.GetLBGuild();

            var todayTotalTimes = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_MaxGuildLossCompensationDonateTimesPerDay).Value;
            // Shown as the donations made today over the configured daily maximum.
            TodayTimesText.text = lbg.GetDonateTimesToday() + "/"+ todayTotalTimes;
            //公会补给管理员权限
            var isGuildManger = lbg.CheckGuildPermission(GuildPermission.GuildPermission_GuildSuppliesManager);
            // Refuse and compensate buttons are shown only to members with the guild
            // supplies-manager permission.
            UnityUtil.SetGameObjectActive(RefuseButton.gameObject, isGuildManger);
            UnityUtil.SetGameObjectActive(CompensationButton.gameObject, isGuildManger);
           


            // Keeps the scroll position across refreshes. Before refilling, the index of the first
            // visible row is read. If that index still fits the new count, refilling starts there;
            // otherwise it starts at 0. For example, a previous first index of 7 with a new list
            // of 5 items resets to 0.
            int firstIndex = 0;
            // Set before the check so the comparison below uses the new list length.
            ScrollRect.totalCount = sortedLostList.Count;
            var firstGo = ScrollRect.GetFirstGameObjectInViewRect();
            if (firstGo!= null)
            {
                var firstCtrl = firstGo.GetComponent<GuildCompensationContributItemUIController>();
                if (firstCtrl!=null)
                {
                    int lastFirstIndex = firstCtrl.GetItemIndex();
                    if (ScrollRect.totalCount > lastFirstIndex && lastFirstIndex >= 0)
                    {
                        firstIndex = lastFirstIndex;
                    }
                }
            }
            ScrollRect.RefillCells(firstIndex);

            // Both hint popups are closed immediately on every refresh so none shows data from an
            // earlier record.
            m_cofirmHintCtrl.Show(false, true);

            m_donateHintCtrl.Show(false, true);
        }

        /// <summary>
        /// Maps the flag to the "Show" or "Close" state of RootState and returns a parallel
        /// process; this method only builds the process.
        /// </summary>
        public UIProcess GetProcess(bool show, bool immediate)
        {
            var newState = show ? "Show" : "Close";
            var info = new UIPlayingEffectInfo(RootState, newState, immediate);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);
        }
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            //赔偿item
            GameObject prefab = this.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            // The template is instantiated once and parented under ItemRoot.
            m_itemIconTemplate = UnityEngine.Object.Instantiate(prefab);
            m_itemIconTemplate.transform.SetParent(ItemRoot);

            PrefabControllerCreater.CreateAllControllers(m_itemIconTemplate);


            // Each sub-object has its controllers created before GetComponent fetches the
            // controller from it.
            PrefabControllerCreater.CreateAllControllers(VictimDetailObj);
            m_victimCtrl = VictimDetailObj.GetComponent<GuildCompensationKillInfoController>();
            m_victimCtrl.EventOnCommonIconClick += OnCommonIconClick;
            // The victim block routes caption clicks to the loser handler and the killer block to
            // the winner handler; this is what decides the bool sent with EventOnCaptionIconClick.
            m_victimCtrl.EventOnCaptionIconClick += OnLoserCaptionIconClick;

            PrefabControllerCreater.CreateAllControllers(KillerDetailObj);
            m_killerCtrl = KillerDetailObj.GetComponent<GuildCompensationKillInfoController>();
            m_killerCtrl.EventOnCommonIconClick += OnCommonIconClick;
            m_killerCtrl.EventOnCaptionIconClick += OnWinnerCaptionIconClick;

            PrefabControllerCreater.CreateAllControllers(DonateHintGbj);
            m_donateHintCtrl = DonateHintGbj.GetComponent<GuildCompensationDonateHintUIController>();
            m_donateHintCtrl.Init(m_itemIconTemplate);
            m_donateHintCtrl.EventOnConfirmDonateClick += OnDonateSingleConfirmClick;
            m_donateHintCtrl.EventOnCommonIconClick += OnCommonIconClick;

            GameObject cofirmPrefab = this.GetAssetInContainer<GameObject>("GuildCompensationHintUIController");
            var cofirmGo = UnityEngine.Object.Instantiate(cofirmPrefab);
            PrefabControllerCreater.CreateAllControllers(cofirmGo);
            // Passing false keeps the prefab's local layout under GuildHintRoot instead of
            // preserving its world position.
            cofirmGo.transform.SetParent(GuildHintRoot,false);
            m_cofirmHintCtrl = cofirmGo.GetComponent<GuildCompensationHintUIController>();
            m_cofirmHintCtrl.EventOnConfirmDonateClick += OnDonateAllConfirmClick;
            m_cofirmHintCtrl.EventOnCommonIconClick += OnCommonIconClick;


            //池
            GameObject contributePrefab = this.GetAssetInContainer<GameObject>("GuildCompensationContributItemUIPrefab");
            // This instantiated copy under ItemRoot becomes the pool's prefab; the pool entry must
            // already exist under this name in EasyPool.
            var contributItemGo = UnityEngine.Object.Instantiate(contributePrefab);
            contributItemGo.transform.SetParent(ItemRoot, false);
            
            PrefabControllerCreater.CreateAllControllers(contributItemGo);


            PoolInfo poolinfo = EasyPool.GetPoolInfoByName("GuildCompensationContributItemUIPrefab");
            poolinfo.prefab = contributItemGo;

            // Subscribed before CreatePools so rows created during pool creation are wired too.
            EasyPool.EventOnPoolObjectCreated += OnContributeItemCreateed;
            EasyPool.CreatePools();
        }

        /// <summary>
        /// The list content is filled in the callback passed to Show, using the resource dictionary
        /// from the last UpdateView.
        /// </summary>
        public void ShowDonateList(List<LostItem> loss)
        {
            m_cofirmHintCtrl.Show(true, false,(p,r)=> {
                m_cofirmHintCtrl.UpdateView(loss,m_resDict);
            });

        }
        public void CloseDonateList()
        {
            m_cofirmHintCtrl.Show(false, false);
        }
        public void ShowDonateHintPanel(LostItem itemInfo)
        {
            // Same pattern as ShowDonateList: the item's data is set in the callback given to
            // Show.
            m_donateHintCtrl.Show(true, false, (p, r) => {
                m_donateHintCtrl.UpdateView(itemInfo, m_resDict);
            });

        }


        /// <summary>
        /// Runs for each object the pool creates; rows are reused, so wiring happens once per
        /// object, not per fill.
        /// </summary>
        void OnContributeItemCreateed(string poolName, GameObject item)
        {
            var ctrl = item.GetComponent<GuildCompensationContributItemUIController>();
            ctrl.Init(m_itemIconTemplate);
            ctrl.EventOnDonateBtnClick += OnDonateBtnClick;
            ctrl.RegisterItemNeedFillEvent(OnItemNeedFill);
            ctrl.EventOnCommonIconClick += OnCommonIconClick;
        }

        /// <summary>
        /// Called when a recycled row needs data. An index outside the stored list leaves the row
        /// unchanged.
        /// </summary>
        void OnItemNeedFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl.GetComponent<GuildCompensationContributItemUIController>();
            int index = itemCtrl.GetItemIndex();
            LostItem info = null;
            if (m_sortedLostItemList.Count > index && index >-1)
            {
                info = m_sortedLostItemList[index];
            }
            if (info != null)
            {
                itemCtrl.UpdateView(m_sortedLostItemList[index], m_isSelfCompensation, m_resDict);
            }
        }

        /// <summary>
        /// Looks up the clicked row's lost item by its index in the current sorted list and
        /// forwards it.
        /// </summary>
        void OnDonateBtnClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl.GetComponent<GuildCompensationContributItemUIController>();
            int index = itemCtrl.GetItemIndex();
            if (EventOnDonateBtnClick != null)
            {
                EventOnDonateBtnClick(m_sortedLostItemList[index]);
            }
        }

        void OnCommonIconClick(UIControllerBase ctrl)
        {
            if (EventOnCommonIconClick != null)
            {
                EventOnCommonIconClick(ctrl);
            }
        }

        void OnWinnerCaptionIconClick(UIControllerBase ctrl)
        {
            if (EventOnCaptionIconClick!=null)
            {
                // Winner side sends true.
                EventOnCaptionIconClick(true,ctrl,m_lossCompInfo);
            }
        }
        void OnLoserCaptionIconClick(UIControllerBase ctrl)
        {
            if (EventOnCaptionIconClick != null)
            {
                // Loser side sends false.
                EventOnCaptionIconClick(false,ctrl, m_lossCompInfo);//true為加害方
            }
        }

        /// <summary>
        /// Forwards the item chosen in the donate hint popup.
        /// </summary>
        void OnDonateSingleConfirmClick(LostItem item)
        {
            if (EventOnDonateSingleConfirmClick!= null)
            {
                EventOnDonateSingleConfirmClick(item);
            }
        }

        /// <summary>
        /// Fired from the confirm hint panel shown by ShowDonateList; it carries no item list.
        /// </summary>
        void OnDonateAllConfirmClick()
        {
            Debug.LogError("OnDonateAllConfirmClick ");
            if (EventOnDonateAllConfirmClick != null)
            {
                EventOnDonateAllConfirmClick();
            }
        }
        void OnAddCurrencyBtnClick(CurrencyType currencyType)
        {
            if (null != EventOnAddCurrencyBtnClick)
            {
                EventOnAddCurrencyBtnClick(currencyType);
            }
        }


        #region UI
        /// <summary>
        /// Sums each lost item's bind-money loss as a double, then truncates to ulong for display.
        /// For example, 1200 and 300 give "1500"; an empty list gives "0".
        /// </summary>
        void UpdateTotalLoss()
        {
            double lossValue = 0;
            for (int i = 0; i <m_sortedLostItemList.Count; i++)
            {
                lossValue += m_sortedLostItemList[i].m_item.m_lostBindMoney;
            }
            TotalLossText.text = ((ulong)lossValue).ToString();
        }
        #endregion
    }
}
