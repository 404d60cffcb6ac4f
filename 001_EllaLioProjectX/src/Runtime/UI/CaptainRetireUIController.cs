/*
 * Drives a captain-retire screen. Once bindings complete, it builds four feat slots, a book item
 * icon and a feat info panel under dummy nodes. It then fills them from a hired captain and moves
 * ChooseFeatRoot among three named states. Callers push data in through the Update methods and
 * SetChooseFeatState. Clicks come back through two events: slot clicks carry a feat id, and book
 * icon clicks carry the icon's controller. OnBindFiledsCompleted has to run before
 * UpdateCaptainRetireInfo, which indexes the four slots and uses the icon controller built there.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainRetireUIController : UIControllerBase
    {
        /// <summary>
        /// Reset to false at the start of each UpdateCaptainRetireInfo and by
        /// UpdateFeatItemSelectState. It is set true when at least one shown feat is neither
        /// ship-type nor static.
        /// </summary>
        public bool m_canRemainFeatBook;
        /// <summary>
        /// Four slot controllers, built once. Index i shows the captain's i-th addition feat.
        /// </summary>
        private List<CaptainFeatInfoItemUIController> m_featItemList;
        public CaptainFeatInfoPanelUIController m_captainFeatInfoPanelCtrl;
        public CommonItemIconUIController m_commonItemIconCtrl;
        /// <summary>
        /// Each value maps to one of the three state names below through SetChooseFeatState.
        /// </summary>
        public enum ChooseFeatState
        {
            NotRemainFeat,
            NoFeatSelected,
            FeatSelected,
        }
        /// <summary>
        /// State names passed to ChooseFeatRoot. They must match states defined on that state
        /// controller, or the switch has no target.
        /// </summary>
        private const string ChooseFeatState_DirectRetire = "DirectRetire";
        private const string ChooseFeatState_KeepTalent = "Normal";
        private const string ChooseFeatState_ChooseTalent = "ChooseTalent";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        public bool CanRemainFeatBook
        {
            get { return this.m_canRemainFeatBook; }
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place while the base handler
            // runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject featItemAsset = this.GetAssetInContainer<GameObject>("FeatItemPrefab");
            // The null check means the four slots are only instantiated on the first run. The icon
            // and info panel below are instantiated on every run.
            if (this.m_featItemList == null)
            {
                this.m_featItemList = new List<CaptainFeatInfoItemUIController>();
                // The fixed count of four matches the loop in UpdateCaptainRetireInfo, so a
                // captain's fifth or later feat has no slot.
                for (int i = 0; i < 4; ++i)
                {
                    GameObject featItemGo = UnityEngine.Object.Instantiate(featItemAsset);
                    // Passing false keeps the prefab's local transform values rather than its
                    // world position; the next line then zeroes the local position.
                    featItemGo.transform.SetParent(this.CaptainFeatGroup.transform, false);
                    featItemGo.transform.localPosition = Vector3.zero;
                    // Controllers on the new instance are created before its
                    // CaptainFeatInfoItemUIController is fetched and given a click listener.
                    PrefabControllerCreater.CreateAllControllers(featItemGo);
                    var featItemCtrl = featItemGo.GetComponent<CaptainFeatInfoItemUIController>();
                    // All slots share one handler, which tells them apart by the controller it
                    // receives.
                    featItemCtrl.SetButtonClickListener("ItemButton", this.OnCaptainFeatItemClick);
                    this.m_featItemList.Add(featItemCtrl);
                }
            }
            GameObject talentItemAsset = this.GetAssetInContainer<GameObject>("TalentItem");
            GameObject talentItemGo = UnityEngine.Object.Instantiate(talentItemAsset);
            talentItemGo.transform.SetParent(EmptyBookDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(talentItemGo);
            this.m_commonItemIconCtrl = talentItemGo.GetComponent<CommonItemIconUIController>();
            this.m_commonItemIconCtrl.Init(true);
            // Unregistering first leaves exactly one OnBookItemClick subscription on this icon,
            // even if the registration line is reached again.
            this.m_commonItemIconCtrl.UnregisterItemClickEvent(this.OnBookItemClick);
            this.m_commonItemIconCtrl.RegisterItemClickEvent(this.OnBookItemClick);
            GameObject featInfoAsset = this.GetAssetInContainer<GameObject>("FeatInfoPrefab");
            GameObject featInfoGo = UnityEngine.Object.Instantiate(featInfoAsset);
            featInfoGo.transform.SetParent(FeatInfoDummy.transform, false);
            featInfoGo.transform.localPosition = Vector3.zero;
            PrefabControllerCreater.CreateAllControllers(featInfoGo);
            this.m_captainFeatInfoPanelCtrl = featInfoGo.GetComponent<CaptainFeatInfoPanelUIController>();
            // Sets the long-press repeat gap of both book count buttons to 0.1.
            FeatBookAddButton.m_longPressingTriggerTimeGap = 0.1f;
            FeatBookRemoveButton.m_longPressingTriggerTimeGap = 0.1f;
            GraphicSettingHelper.MarginAdjustHorizontal(this.transform as RectTransform);
        }

        public override void Clear()
        {
            // Detaches the shared click handler from each slot before the list is emptied.
            foreach (var featCtrl in this.m_featItemList)
            {
                featCtrl.SetButtonClickListener("ItemButton", null);
            }
            this.m_featItemList.Clear();
            // Drops every subscriber of the feat-click event.
            this.EventOnCaptainFeatItemClick = null;
            base.Clear();
        }

        /// <summary>
        /// Fills the header texts from the captain, then decides slot by slot whether each feat can
        /// be kept. resDict is the sprite cache used for the profession icon, the book icon and the
        /// feat icons.
        /// </summary>
        public void UpdateCaptainRetireInfo(LBStaticHiredCaptain selCaptain, int emptyBookCount,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            this.CaptainNameText.text = selCaptain.GetName();
            string professionIconPath = NpcUIHelper.GetNpcProfessionIconResPath(selCaptain.GetProfession());
            Sprite professionSprite = CommonUIUtil.GetSpriteFromCache(resDict, professionIconPath, true);
            this.ProfessionIconImage.sprite = professionSprite;
            ConfigDataCharProfessionInfo configData_CharProfession = ConfigDataLoader.GetConfigDataCharProfessionInfo((int)selCaptain.GetProfession());
            this.ProfessionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configData_CharProfession.NameStrKey);
            this.CaptainSubRankText.text = StringFormatUtil.GetCaptainSubRankStr(selCaptain.GetSubRank(), true);
            this.LevelNumberText.text = selCaptain.GetLevel().ToString();
            this.CaptainExpText.text = selCaptain.GetTotalExp().ToString();
            // The book icon shows a quantity of 1 of the item whose id is stored in a configurable
            // constant, wrapped as a normal FakeLBStoreItem.
            int talentItemId = ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_HiredCaptainRetireReserveFeatItemId).Value;
            var talentItemInfo = ConfigDataLoader.GetConfigDataNormalItemInfo(talentItemId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                new FakeLBStoreItem(talentItemInfo, StoreItemType.StoreItemType_Normal, talentItemInfo.IsBindOnPick, false, 1), 
                this.m_commonItemIconCtrl, resDict, false, false);
            // Worked example: feats [ship-type, static, other] give slots 0 and 1 Disable and slot
            // 2 Unselect. The flag becomes true, slot 3 is hidden, and the root ends in the
            // "Normal" state.
            this.m_canRemainFeatBook = false;
            for (int i = 0; i < 4; ++i)
            {
                if (i < selCaptain.GetAdditionFeats().Count)
                {
                    var featInfo = selCaptain.GetAdditionFeats()[i];
                    this.m_featItemList[i].gameObject.SetActive(true);
                    this.m_featItemList[i].SetIconState(false);
                    this.m_featItemList[i].SetCaptainFeatInfo(featInfo, resDict);
                    // Ship-type and static feats cannot be kept, so they are shown but disabled.
                    if (featInfo.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship
                        || featInfo.IsStatic())
                    {
                        this.m_featItemList[i].SetFeatItemState(CaptainFeatInfoItemUIController.FeatItemState.Disable);
                    }
                    else
                    {
                        this.m_canRemainFeatBook = true;
                        this.m_featItemList[i].SetFeatItemState(CaptainFeatInfoItemUIController.FeatItemState.Unselect);
                    }
                }
                else
                {
                    // Slots past the captain's feat count are hidden; a later call with more feats
                    // turns them on again above.
                    this.m_featItemList[i].gameObject.SetActive(false);
                }
            }
            // Picks the opening state, the same as SetChooseFeatState with NoFeatSelected when a
            // feat is keepable, or NotRemainFeat when none is.
            if (this.m_canRemainFeatBook)
            {
                this.ChooseFeatRoot.SetToUIStateExtra(ChooseFeatState_KeepTalent, false, true);
            }
            else
            {
                this.ChooseFeatRoot.SetToUIStateExtra(ChooseFeatState_DirectRetire, false, true);
            }
        }

        /// <summary>
        /// Used by callers to change the root state after the initial update; FeatSelected leads to
        /// "ChooseTalent". Values outside the enum fall to default and change nothing.
        /// </summary>
        public void SetChooseFeatState(ChooseFeatState chooseState)
        {
            switch (chooseState)
            {
                case ChooseFeatState.NotRemainFeat:
                    {
                        this.ChooseFeatRoot.SetToUIStateExtra(ChooseFeatState_DirectRetire, false, true);
                    }
                    break;
                case ChooseFeatState.NoFeatSelected:
                    {
                        this.ChooseFeatRoot.SetToUIStateExtra(ChooseFeatState_KeepTalent, false, true);
                    }
                    break;
                case ChooseFeatState.FeatSelected:
                    {
                        this.ChooseFeatRoot.SetToUIStateExtra(ChooseFeatState_ChooseTalent, false, true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// An index past the slot list or a hidden slot is ignored, and the flag and slot states
        /// stay as they were.
        /// </summary>
        public void UpdateFeatItemSelectState(int idx, bool isSelected)
        {
            if (idx >= this.m_featItemList.Count || !this.m_featItemList[idx].gameObject.activeSelf)
            {
                return;
            }
            this.m_canRemainFeatBook = false;
            // Select and Unselect are the only states set here. A Disable slot that gets this call
            // turns into Select or Unselect.
            this.m_featItemList [idx].SetFeatItemState(isSelected ? CaptainFeatInfoItemUIController.FeatItemState.Select : CaptainFeatInfoItemUIController.FeatItemState.Unselect);
        }

        /// <summary>
        /// Clamps the value into 0..1 before formatting. That way, input like 1.2 shows as 100% and
        /// -0.1 shows as 0%.
        /// </summary>
        public void UpdateFeatRemainingProbability(double probVal)
        {
            probVal = probVal > 1 ? 1 : probVal;
            probVal = probVal < 0 ? 0 : probVal;
            // P0 multiplies by 100 and rounds to a whole percent in the current culture's format;
            // for example, 0.456 shows as about 46%.
            string probStr = string.Format("{0:P0}", probVal);
            // Bands are: exactly 1, above 0.5, above 0.3, and the rest. So 0.5 falls in the third
            // band and 0.3 in the last, each with its own color tag.
            if (probVal == 1)
            {
                probStr = string.Format("<color=#85c342ff>{0}</color>", probStr);
            }
            else if (probVal > 0.5)
            {
                probStr = string.Format("<color=#e0e3e5ff>{0}</color>", probStr);
            }
            else if (probVal > 0.3)
            {
                probStr = string.Format("<color=#fcb50fff>{0}</color>", probStr);
            }
            else
            {
                probStr = string.Format("<color=#d71e29ff>{0}</color>", probStr);
            }
            var clientConfigDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            // The template comes from string table entry 258 and needs a {0} slot, which receives
            // the colored percentage.
            string keyStr = StringTableProvider.GetStringInDefaultStringTable(clientConfigDataLoader.GetConfigDataStringTable(258).ValueStrKey);
            this.FeatRemainingProbText.text = string.Format(keyStr, probStr);
        }

        public void UpdateFeatInfoPanel(LBNpcCaptainFeats feat, 
            bool isInitFeat, 
            Dictionary<string, UnityEngine.Object> resDic)
        {
            // Switches the panel's state controller to "Show" before the panel content is filled.
            this.FeatPanelState.SetToUIStateExtra("Show", false, true);
            this.m_captainFeatInfoPanelCtrl.ShowCaptainFeatInfo(feat, isInitFeat, resDic);
        }

        public void UpdateRetireConfirmPanel(bool isShow)
        {
            this.RetireConfirmPanel.SetActive(isShow);
        }

        public void UpdateEmptyFeatBookCount(int bookCount)
        {
            this.FeatBookCountText.text = bookCount.ToString();
        }

        /// <summary>
        /// World position of the dummy node, for callers placing an item info panel there.
        /// </summary>
        public Vector3 GetItemSimpleInfoPanelDummyPos()
        {
            return this.ItemSimpleInfoUIPrefabDummy.transform.position;
        }

        /// <summary>
        /// Wraps a "Show" or "Close" state change on the root state controller in a UIProcess. The
        /// caller runs it, in parallel mode by default.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(this.m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effectInfo);
        }

        #region Bind Fileds
        /// <summary>
        /// Fields below are bound by path relative to this object, so renaming a node in the prefab
        /// breaks the matching field.
        /// </summary>
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
        [AutoBind("./ChooseFeatRoot/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        /// <summary>
        /// FeatPanelState and FeatInfoDummy bind the same node: its state controller shows the
        /// panel, and its object hosts the panel instance.
        /// </summary>
        [AutoBind("./FeatInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FeatPanelState;

        [AutoBind("./Text/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        [AutoBind("./Text/SubRankText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainSubRankText;
        [AutoBind("./ProfessionIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProfessionIconImage;
        [AutoBind("./Text/ProfessionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProfessionText;
        [AutoBind("./Text/LvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelNumberText;
        [AutoBind("./Text/ExpText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainExpText;
        [AutoBind("./ChooseFeatRoot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ChooseFeatRoot;

        [AutoBind("./ChooseFeatRoot/FeatGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainFeatGroup;

        [AutoBind("./ChooseFeatRoot/AddAndRemove/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FeatBookAddButton;
        [AutoBind("./ChooseFeatRoot/AddAndRemove/RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FeatBookRemoveButton;
        [AutoBind("./ChooseFeatRoot/AddAndRemove/FeatBookCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatBookCountText;
        [AutoBind("./ChooseFeatRoot/AddAndRemove/FeatRemainingText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatRemainingProbText;
        [AutoBind("./ChooseFeatRoot/EmptyBookDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject EmptyBookDummy;

        [AutoBind("./FeatInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatInfoDummy;

        [AutoBind("./ItemSimpleInfoUIPrefabDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoUIPrefabDummy;

        /// <summary>
        /// "RetairePanel" is the node name as it stands in the hierarchy, and the paths below
        /// depend on it.
        /// </summary>
        [AutoBind("./RetairePanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RetireConfirmPanel;
        [AutoBind("./RetairePanel/RetireConfirmPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RetireConfirmButton;
        [AutoBind("./RetairePanel/RetireConfirmPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RetireCancelButton;
        #endregion

        #region Event Raisers

        /// <summary>
        /// Raised with the clicked slot's feat id, not its index. A subscriber that calls
        /// UpdateFeatItemSelectState has to map the id back to a slot index.
        /// </summary>
        public event Action<int> EventOnCaptainFeatItemClick;

        /// <summary>
        /// Clicks on a slot that is already selected are swallowed, so reselecting raises nothing.
        /// </summary>
        private void OnCaptainFeatItemClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as CaptainFeatInfoItemUIController;
            if (itemCtrl.IsSelected)
            {
                return;
            }
            if (this.EventOnCaptainFeatItemClick != null)
            {
                this.
                    EventOnCaptainFeatItemClick(itemCtrl.CaptainFeatId);
            }
        }

        public event Action<UIControllerBase> EventOnCaptainFeatBookClick;

        /// <summary>
        /// Forwards the book icon's controller unchanged to any subscriber.
        /// </summary>
        private void OnBookItemClick(UIControllerBase ctrl)
        {
            if (this.EventOnCaptainFeatBookClick != null)
            {
                this.EventOnCaptainFeatBookClick(ctrl);
            }
        }
        #endregion
    }
}
