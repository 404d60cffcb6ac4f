/*
 * Fills a retired-captain report panel from a captain record and a list of store item updates,
 * showing memoirs books as a row of entries and at most one feat book. OnBindFiledsCompleted
 * creates the feat book icon once, and SetCaptainRetireReportInfo relies on it. Memoirs book
 * controllers are pooled in m_memoirsBookList and reused across calls, with surplus entries hidden
 * rather than destroyed. Clicks on either kind of entry go out through one event carrying the item
 * and a display index, -1 for the feat book. GetItemSimpleInfoPos turns that index back into a
 * screen position, and Clear unsubscribes the pooled books.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainRetireReportUIController : UIControllerBase
    {
        /// <summary>
        /// Set in SetCaptainRetireReportInfo to the last feat book in the update list. A later call
        /// with no feat book leaves the earlier value in place, but the feat book button is hidden
        /// then.
        /// </summary>
        private ItemInfo m_remainFeatBookItem;
        private CommonItemIconUIController m_remainFeatBookCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        /// <summary>
        /// Binds the same node as CaptainSubRankText; this component switches its visual state by
        /// the numeric sub rank.
        /// </summary>
        [AutoBind("./TitleGroup/SubRankText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankTextCtrl;
        [AutoBind("./ButtonBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ButtonBG;
        [AutoBind("./CaptainImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainImage;
        [AutoBind("./TitleGroup/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        [AutoBind("./TitleGroup/SubRankText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainSubRankText;
        [AutoBind("./TitleGroup/Profession/ProfessionIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProfessionIconImage;
        [AutoBind("./TitleGroup/Profession/ProfessionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProfessionText;
        [AutoBind("./TitleGroup/PreLvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainLevelText;
        [AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform m_marginTransform;
        [AutoBind("./Margin/DetailGroup/Experience/MemoirsBookGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MemoirsBookGroup;
        [AutoBind("./Margin/DetailGroup/FeatBook/FeatGroup/FeatBookItem", AutoBindAttribute.InitState.NotInit, false)]
        public Button FeatBookItem;
        [AutoBind("./Margin/DetailGroup/FeatBook/FeatGroup/FeatBookItem/CommonItemIconDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform FeatBookIconDummy;
        [AutoBind("./Margin/DetailGroup/FeatBook/FeatGroup/FeatBookItem/FeatBookNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatBookNameText;
        [AutoBind("./Margin/DetailGroup/FeatBook/FeatGroup/NoFeatRemains", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NoFeatRemains;
        [AutoBind("./FeatBookItemISimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform FeatBookItemISimpleInfoDummy;

        private List<CaptainMemoirsBookUIController> m_memoirsBookList = new List<CaptainMemoirsBookUIController>();
        /// <summary>
        /// One entry per update in the last SetCaptainRetireReportInfo call, in the same order, so
        /// a book's BookIndex (its update index) looks up its item here.
        /// </summary>
        private List<ItemInfo> m_reaminItemList = new List<ItemInfo>();

        /// <summary>
        /// The int is the book's position in m_memoirsBookList, or -1 for the feat book, matching
        /// the index GetItemSimpleInfoPos expects.
        /// </summary>
        public event Action<ItemInfo, int> EventOnReaminBookItemClick;

        /// <summary>
        /// Runs after AutoBind has filled the fields above.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            GraphicSettingHelper.MarginAdjustHorizontal(m_marginTransform);
            SetButtonClickListener("FeatBookItem", new Action<UIControllerBase>(OnFeatBookItemClick));
            GameObject iconPrefab = this.GetAssetInContainer<GameObject>("CommonItemIconUIPrefab");
            GameObject iconObj = UnityEngine.Object.Instantiate<GameObject>(iconPrefab);
            // Passing false keeps the icon's local layout under the dummy instead of its world
            // position.
            iconObj.transform.SetParent(FeatBookIconDummy, false);
            PrefabControllerCreater.CreateAllControllers(iconObj);
            m_remainFeatBookCtrl = iconObj.GetComponent<CommonItemIconUIController>();
        }

        /// <summary>
        /// Pooled book controllers are unsubscribed and cleared, but they stay in
        /// m_memoirsBookList.
        /// </summary>
        public override void Clear()
        {
            foreach (CaptainMemoirsBookUIController bookCtrl in m_memoirsBookList)
            {
                bookCtrl.EventOnMemoirsBookClick -= OnMemoryBookItemClick;
                bookCtrl.Clear();
            }
            // Setting the event to null drops every subscriber at once, not only the ones added
            // here.
            EventOnReaminBookItemClick = null;
            base.Clear();
        }

        /// <summary>
        /// Rebuilds the whole panel from one retired captain and its item updates. Sprites come
        /// from resDict, which must already hold the body, profession and item images.
        /// </summary>
        public void SetCaptainRetireReportInfo(LBStaticHiredCaptain retiredCaptain, List<StoreItemUpdateInfo> storeItemUpdateInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Cleared so that update indices from this call line up with BookIndex values set
            // below.
            m_reaminItemList.Clear();
            int resId = retiredCaptain.GetResId();
            ConfigDataNpcTalkerResInfo talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            string bodySpritePath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath);
            CaptainImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, bodySpritePath, true);
            CaptainNameText.text = retiredCaptain.GetName();

            ConfigDataHiredCaptainSubRankInfo subRankInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataHiredCaptainSubRankInfo((int)retiredCaptain.GetSubRank());
            m_subRankTextCtrl.SetToUIStateExtra(subRankInfo.SubRank.ToString(), false, true, null);
            CaptainSubRankText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(subRankInfo.NameStrKey);

            string professionIconPath = NpcUIHelper.GetNpcProfessionIconResPath(retiredCaptain.GetProfession());
            ProfessionIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, professionIconPath, true);
            ConfigDataCharProfessionInfo professionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharProfessionInfo((int)retiredCaptain.GetProfession());
            ProfessionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(professionInfo.NameStrKey);
            CaptainLevelText.text = retiredCaptain.GetLevel().ToString();

            int memoirsBookCount = 0;
            int featBookCount = 0;
            // A configured item id. Updates of this item are not shown as memoirs books, yet they
            // still take a slot in m_reaminItemList.
            int excludedItemId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_HiredCaptainRetireReserveFeatItemId).Value;
            for (int i = 0; i < storeItemUpdateInfoList.Count; i++)
            {
                StoreItemUpdateInfo updateInfo = storeItemUpdateInfoList[i];
                // Uses m_item and its change value when present; otherwise it falls back to the
                // bound item and its own change value.
                StoreItemInfo storeItem = updateInfo.m_item != null ? updateInfo.m_item : updateInfo.m_bindItem;
                int changeValue = updateInfo.m_item != null ? updateInfo.m_changeValue : updateInfo.m_bindItemChangeValue;
                // Added before the type switch, so every update takes a slot whatever its type,
                // and index i stays valid as a BookIndex.
                m_reaminItemList.Add(storeItem.m_itemInfo);
                switch (storeItem.m_itemInfo.m_type)
                {
                    case StoreItemType.StoreItemType_Normal:
                        // For the excluded item, break only leaves the switch, so no book is
                        // counted or shown.
                        if (storeItem.m_itemInfo.m_configId == excludedItemId)
                        {
                            break;
                        }
                        memoirsBookCount++;
                        ConfigDataNormalItemInfo normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(storeItem.m_itemInfo.m_configId);
                        // Example: updates [Normal A, excluded item, FeatsBook, Normal B] give A
                        // controller 0 with BookIndex 0 and B controller 1 with BookIndex 3, while
                        // m_reaminItemList holds all four items.
                        CaptainMemoirsBookUIController bookCtrl = GetMemoirsBookController(memoirsBookCount - 1, i);
                        bookCtrl.SetMemoirBookInfo(normalItemInfo, changeValue, storeItem.m_itemInfo.m_isBind, resDict);
                        break;
                    case StoreItemType.StoreItemType_FeatsBook:
                        // If several feat books arrive, each overwrites the name, icon and stored
                        // item, so the last one is shown.
                        featBookCount++;
                        ConfigDataNpcCaptainFeatsBookInfo featsBookInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(storeItem.m_itemInfo.m_configId);
                        FeatBookNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featsBookInfo.NameStrKey);
                        m_remainFeatBookItem = storeItem.m_itemInfo;
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(m_remainFeatBookItem), m_remainFeatBookCtrl, resDict, true, false);
                        break;
                }
            }
            // Hides pooled books this call did not use. If the previous call showed 3 and this one
            // shows 1, entries 1 and 2 are hidden.
            for (; memoirsBookCount < m_memoirsBookList.Count; memoirsBookCount++)
            {
                m_memoirsBookList[memoirsBookCount].gameObject.SetActive(false);
            }
            // The feat book entry and the "no feat remains" placeholder are shown as opposites.
            FeatBookItem.gameObject.SetActive(featBookCount > 0);
            NoFeatRemains.SetActive(featBookCount <= 0);
        }

        /// <summary>
        /// The index comes from EventOnReaminBookItemClick. -1 returns the feat book dummy's
        /// position with UseInput. A valid book position returns a point beside that book's icon
        /// with OnRight. Any other index returns Vector3.zero with UseInput.
        /// </summary>
        public Vector3 GetItemSimpleInfoPos(int index, out ItemSimpleInfoUITask.PositionType posType)
        {
            posType = ItemSimpleInfoUITask.PositionType.UseInput;
            if (index == -1)
            {
                return FeatBookItemISimpleInfoDummy.position;
            }
            if (index < m_memoirsBookList.Count)
            {
                posType = ItemSimpleInfoUITask.PositionType.OnRight;
                RectTransform iconTransform = m_memoirsBookList[index].GetIconImageTransform();
                Vector2 iconSize = CommonUIUtil.GetRectTransformWorldSize(iconTransform);
                // Places the info panel at the icon's right edge: its x plus its world width. The
                // y is the icon's own world y.
                return new Vector3(iconTransform.position.x + iconSize.x, iconTransform.position.y, iconTransform.position.z);
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Plays the "Show" or "Close" state on the root state controller as a single UI process.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[] { effectInfo });
        }

        /// <summary>
        /// idx is the position in the pool, and realIndex is the position in the update list. The
        /// caller raises idx by one each time, so a new controller lands at position idx.
        /// </summary>
        private CaptainMemoirsBookUIController GetMemoirsBookController(int idx, int realIndex)
        {
            CaptainMemoirsBookUIController bookCtrl = null;
            if (idx >= m_memoirsBookList.Count)
            {
                GameObject bookPrefab = this.GetAssetInContainer<GameObject>("MemoirsBookPrefab");
                GameObject bookObj = UnityEngine.Object.Instantiate<GameObject>(bookPrefab);
                bookObj.transform.SetParent(MemoirsBookGroup.transform, false);
                PrefabControllerCreater.CreateAllControllers(bookObj);
                bookCtrl = bookObj.GetComponent<CaptainMemoirsBookUIController>();
                // Subscribed only when created, so reusing a controller on later calls never adds
                // a second handler.
                bookCtrl.EventOnMemoirsBookClick += OnMemoryBookItemClick;
                m_memoirsBookList.Add(bookCtrl);
            }
            else
            {
                bookCtrl = m_memoirsBookList[idx];
            }
            // Reassigned on every call so a reused controller points at the current update's item.
            bookCtrl.BookIndex = realIndex;
            bookCtrl.gameObject.SetActive(true);
            return bookCtrl;
        }

        /// <summary>
        /// Looks up the item through BookIndex and sends the pool position from IndexOf, which is
        /// the index GetItemSimpleInfoPos uses to place the info panel.
        /// </summary>
        private void OnMemoryBookItemClick(CaptainMemoirsBookUIController ctrl)
        {
            if (EventOnReaminBookItemClick != null)
            {
                EventOnReaminBookItemClick(m_reaminItemList[ctrl.BookIndex], m_memoirsBookList.IndexOf(ctrl));
            }
        }

        /// <summary>
        /// Sends -1, which GetItemSimpleInfoPos maps to the feat book dummy's position.
        /// </summary>
        private void OnFeatBookItemClick(UIControllerBase ctrl)
        {
            if (EventOnReaminBookItemClick != null)
            {
                EventOnReaminBookItemClick(m_remainFeatBookItem, -1);
            }
        }
    }
}
