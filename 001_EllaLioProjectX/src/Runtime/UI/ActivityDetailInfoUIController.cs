/*
 * Fills a panel with one activity's details: its title, description, image, activity-point cost
 * and vitality gain, up to five reward icons, and a visual state. The state depends on whether the
 * activity is daily or time-limited and whether it is available. After fields are bound,
 * OnBindFiledsCompleted builds five icon slots and wires their clicks. UpdateActivityDetailInfo
 * then stores the activity and its reward list, which the click handlers read back when raising
 * the two public events. GetSimpleInfoPosition gives callers a point and side for placing an item
 * info popup next to a given icon.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ActivityDetailInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Activity shown most recently; passed to EventOnGoImmediatelyButtonClick when the go
        /// button is clicked.
        /// </summary>
        protected ActivityInfo m_currActivityInfo;
        protected GameObject m_itemObj;
        /// <summary>
        /// Reward entries from the drop config; OnItemClick indexes this list using the slot index
        /// stored on the clicked icon.
        /// </summary>
        protected List<ItemDropInfoUIShowItemList> m_rewardItemList;
        public List<CommonItemIconUIController> m_itemIconUICtrlList = new List<CommonItemIconUIController>();
        /// <summary>
        /// Taken from GameManager when the component is created; used only to read the current
        /// server time when picking a time-limited state.
        /// </summary>
        public ProjectXPlayerContext m_plyCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

        [AutoBind("./TopImagePanel/TitleText")]
        public Text TitleText;
        [AutoBind("./TopImagePanel/DetailText")]
        public Text DetailText;
        [AutoBind("./DownRewardPanel/VitalityText/VitalityNumberText")]
        public Text VitalityNumberText;
        [AutoBind("./DownRewardPanel/ItemSimpleInfoDummy0")]
        public GameObject ItemSimpleDummy0;
        [AutoBind("./DownRewardPanel/ItemSimpleInfoDummy1")]
        public GameObject ItemSimpleDummy1;
        [AutoBind("./DownRewardPanel/NeedEnergyNumberText")]
        public Text NeedActivityPointNumberText;
        [AutoBind("./TopImagePanel/ActivityImage")]
        public Image ActivityImage;
        /// <summary>
        /// Controller on the panel root that plays the "Show" and "Close" states.
        /// </summary>
        [AutoBind(".")] 
        public CommonUIStateController PanelUIStateCtrl;
        /// <summary>
        /// Controller on the top image panel that receives one of the Mode_ names below as its
        /// state.
        /// </summary>
        [AutoBind("./TopImagePanel")] 
        public CommonUIStateController UIStateCtrl;

        public event Action<ActivityInfo> EventOnGoImmediatelyButtonClick;
        public event Action<ItemDropInfoUIShowItemList, int> EventOnDropItemClick;

        protected const string ItemAssetName = "CommonItemUIPrefab";
        /// <summary>
        /// Number of reward slots built at bind time; rewards past the fifth entry are never shown.
        /// </summary>
        protected const int MaxRewardItemCount = 5;

        protected const string Mode_DailyOpen = "DailyOpen";
        protected const string Mode_DailyNotStart = "DailyNotStart";
        protected const string Mode_TimeLimitNotStart = "TimeLimitNotStart";
        protected const string Mode_TimeLimitOpen = "TimeLimitOpen";
        protected const string Mode_TimeLimitNotOpen = "TimeLimitNotOpen";

        [AutoBind("./DownRewardPanel/ItemGroup/ItemDummy")]
        public GameObject ItemDummy;
        [AutoBind("./DownRewardPanel/GoButton")]
        public ButtonEx GoButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            
            // The item prefab goes under ItemDummy before cloning, so each clone made below
            // carries its own copy of the prefab and its controllers.
            GameObject itemAsset = GetAssetInContainer<GameObject>(ItemAssetName);
            if (itemAsset != null)
            {
                m_itemObj = GameObject.Instantiate(itemAsset);
                m_itemObj.transform.SetParent(ItemDummy.transform,false);
                PrefabControllerCreater.CreateAllControllers(m_itemObj);
            }

            List<GameObject> dummyObjList = new List<GameObject>();
            dummyObjList.Add(ItemDummy);
            // Runs MaxRewardItemCount - 1 = 4 times; together with the original ItemDummy this
            // gives five slots.
            for (int i = 0; i < MaxRewardItemCount - 1; i++)
            {
                GameObject dummyObj = UnityEngine.Object.Instantiate(ItemDummy);
                // The clone is placed beside ItemDummy under the same parent, and false keeps its
                // local layout values.
                dummyObj.transform.SetParent(ItemDummy.transform.parent,false);
                dummyObjList.Add(dummyObj);
            }

            for (int i = 0; i < MaxRewardItemCount; i++)
            {
                CommonItemIconUIController itemIconCtrl = dummyObjList[i].GetComponentInChildren<CommonItemIconUIController>();
                itemIconCtrl.Init(true);
                itemIconCtrl.RegisterItemClickEvent(OnItemClick);
                m_itemIconUICtrlList.Add(itemIconCtrl);
            }

            // Routes the go button to a handler that forwards the current activity to subscribers.
            SetButtonClickListener("GoButton", OnGoImmediatelyButtonClick);
        }

        public CommonUIStateEffectProcess GetActivityDetailPanelShowOrHideProcess(bool isShow, bool isImmeditae)
        {
            // isShow selects the "Show" or "Close" state, and the immediate flag is passed through
            // unchanged.
            UIPlayingEffectInfo showingEffectInfo = new UIPlayingEffectInfo(PanelUIStateCtrl, isShow ? "Show" : "Close", isImmeditae, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, showingEffectInfo);
        }

        public void UpdateActivityDetailInfo(ActivityInfo activityInfo,Dictionary<string, UnityEngine.Object> resDict)
        {
            // The panel is activated first, so it becomes visible even when the config lookups
            // below fail.
            gameObject.SetActive(true);

            m_currActivityInfo = activityInfo;
            // The activity type, cast to int, is the config key. If this config or its reward-drop
            // config is missing, nothing below runs and the panel keeps its earlier contents,
            // although m_currActivityInfo has already changed.
            ConfigDataActivityInfo activityDetailInfo = ConfigDataLoader.GetConfigDataActivityInfo((int)m_currActivityInfo.m_type);
            if (activityDetailInfo != null)
            {
                ConfigDataItemDropInfo itemDropInfo = ConfigDataLoader.GetConfigDataItemDropInfo(activityDetailInfo.RewardPreview);
                if (itemDropInfo != null)
                {
                    m_rewardItemList = itemDropInfo.UIShowItemList;
                    UpdateActivityRewardInfo(m_rewardItemList,resDict);
                    UpdateActivityBigImage(activityDetailInfo.PicResString, resDict);
                    UpdateCostActivityPoint(activityDetailInfo.ActivityPointCost);
                    UpdateTitleAndDescInfo(activityDetailInfo.NameStrKey, activityDetailInfo.DescStrKey);
                    UpateDetailShowState(activityInfo, activityDetailInfo);
                    UpdateIncreasedVitality(activityDetailInfo.Vitality);
                }
            }
        }

        public void GetSimpleInfoPosition(int itemIndex,out Vector3 pos, out ItemSimpleInfoUITask.PositionType type)
        {
            pos = new Vector3();
            type = ItemSimpleInfoUITask.PositionType.OnRight;

            // An out-of-range index returns a zero position with OnRight.
            if (itemIndex >= m_itemIconUICtrlList.Count)
            {
                return;
            }

            Vector2 UISize = CommonUIUtil.GetRectTransformWorldSize(m_itemIconUICtrlList[itemIndex].transform as RectTransform);
            // Icons 0 to 3 anchor at their right edge with the popup on the right. The fifth icon
            // anchors at its left edge with the popup on the left. For example, an icon at world x
            // 2.0 with width 1.0 gives x 2.5 for index 0, but 1.5 for index 4. y always comes from
            // ItemSimpleDummy0.
            if (itemIndex < 4)
            {
                pos.x = m_itemIconUICtrlList[itemIndex].transform.position.x + UISize.x * 0.5f;
                pos.y = ItemSimpleDummy0.transform.position.y;
                pos.z = m_itemIconUICtrlList[itemIndex].transform.position.z;
                type = ItemSimpleInfoUITask.PositionType.OnRight;
            }
            else
            {
                pos.x = m_itemIconUICtrlList[itemIndex].transform.position.x - UISize.x * 0.5f;
                pos.y = ItemSimpleDummy0.transform.position.y;
                pos.z = m_itemIconUICtrlList[itemIndex].transform.position.z;
                type = ItemSimpleInfoUITask.PositionType.OnLeft;
            }
        }

        /// <summary>
        /// Slots past the reward count hide their parent dummy. With three rewards, slots 0 to 2
        /// are filled and shown, and slots 3 and 4 are hidden.
        /// </summary>
        protected void UpdateActivityRewardInfo(List<ItemDropInfoUIShowItemList> rewardItemList, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < m_itemIconUICtrlList.Count; i++)
            {
                if (i < rewardItemList.Count)
                {
                    ItemDropInfoUIShowItemList item = rewardItemList[i];
                    object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(item.type, item.configId);
                    // A nonzero itemIsBind is treated as the bound flag for the icon.
                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item.type, itemConfigData, item.itemIsBind != 0, false, m_itemIconUICtrlList[i],
                        resDict);
                    // Stores the slot index, which OnItemClick later uses to look up the matching
                    // reward entry.
                    m_itemIconUICtrlList[i].SetItemIndex(i);
                    m_itemIconUICtrlList[i].gameObject.SetActive(true);
                    m_itemIconUICtrlList[i].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    m_itemIconUICtrlList[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }

        protected void UpdateActivityBigImage(string subPath, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The configured sub path is joined to the activity image folder, and the sprite is
            // read from the preloaded resDict.
            string fullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", subPath);
            ActivityImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, fullPath, true);
        }

        protected void UpdateCostActivityPoint(int pointNum)
        {
            NeedActivityPointNumberText.text = pointNum.ToString();
        }

        protected void UpdateTitleAndDescInfo(string nameKey, string descKey)
        {
            TitleText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);
            DetailText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(descKey);
        }

        protected void UpateDetailShowState(ActivityInfo activityInfo, ConfigDataActivityInfo confInfo)
        {
            // Daily activities choose only by availability. Time-limited ones also compare the
            // server time with the start time.
            string mode = string.Empty;
            if (confInfo.IsDaily)
            {
                if (activityInfo.m_available)
                {
                    mode = Mode_DailyOpen; // 已开始日常
                }
                else
                {
                    mode = Mode_DailyNotStart; // 未开始日常
                }
            }
            else
            {
                if (activityInfo.m_available)
                {
                    mode = Mode_TimeLimitOpen; // 已开始限时
                    // Overrides the open state when the activity is flagged available but has not
                    // started yet. For example, a server time of 100 with m_startTime 200 gives
                    // TimeLimitNotOpen.
                    if (m_plyCtx.GetCurrServerTime() < activityInfo.m_startTime)
                    {
                        mode = Mode_TimeLimitNotOpen;
                    }
                }
                else
                {
                    mode = Mode_TimeLimitNotStart; // 未开始限时
                }
            }

            UIStateCtrl.SetToUIStateExtra(mode);
        }

        protected void UpdateIncreasedVitality(int num)
        {
            // Shown as a gain, so 10 displays as "+10".
            VitalityNumberText.text = "+" + num.ToString();
        }

        protected void OnGoImmediatelyButtonClick(UIControllerBase uCtrl)
        {
            // Nothing happens when there are no subscribers.
            if (EventOnGoImmediatelyButtonClick != null)
            {
                EventOnGoImmediatelyButtonClick(m_currActivityInfo);
            }
        }

        protected void OnItemClick(UIControllerBase uCtrl)
        {
            CommonItemIconUIController itemCtrl = uCtrl as CommonItemIconUIController;
            // The index check drops clicks whose stored slot index falls past the current reward
            // list.
            if (EventOnDropItemClick != null && itemCtrl != null && itemCtrl.GetItemIndex() < m_rewardItemList.Count)
            {
                EventOnDropItemClick(m_rewardItemList[itemCtrl.GetItemIndex()], itemCtrl.GetItemIndex());
            }
        }
    }
}
