/*
 * Drives one generic item icon cell inside a scrollable list. Click, double-click, 3D-touch and
 * fill events, plus the item index, are forwarded to the ScrollItemBaseUIController on the same
 * object. The SetCommonItemIconInfo overloads fill the icon, badges and count text and then reset
 * the cell to default mode. Later calls such as SetToGrayMode, SetToBluePrintMode,
 * SetToFeatsBooksMode or the state toggles must therefore come after them. Gray and default mode
 * swap the material on every child Image, using an array fetched once and cached. SetData attaches
 * an arbitrary payload with a type tag, which the read-only properties expose.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;
using System;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 通用item
    /// </summary>
    public class CommonItemIconUIController : UIControllerBase, IClickableScrollItem
    {
        #region AutoBind

        /// <summary>
        /// ScrollItemCtrl and ItemButtonClick are both bound to "." and so are components on this
        /// same GameObject.
        /// </summary>
        [AutoBind(".")]
        public ScrollItemBaseUIController ScrollItemCtrl;

        [AutoBind("./BlueprintImage")]
        public Image BlueprintImage;

        [AutoBind("./IconImage")]
        public Image CommonItemIconImage;

        [AutoBind("./TopRightGroup/SizeTypeBGImage/SizeTypeImage")]
        public Image SizeTypeImage;

        [AutoBind("./TopRightGroup/SlotTypeBGImage/SlotTypeImage")]
        public Image SlotTypeImage;

        [AutoBind("./RankImage")]
        public Image RankImage;

        [AutoBind("./SubRankImage")]
        public Image SubRankImage;

        [AutoBind("./TopRightGroup/Bind")]
        public GameObject BindImageGo;

        [AutoBind("./TopRightGroup/Time")]
        public GameObject FreezingImageGo;

        [AutoBind("./CountText")]
        public Text CountText;

        [AutoBind("./SelectedImage")]
        public Image SelectedImage;

        [AutoBind("./Unavailable")]
        public GameObject UnUnavailable;

        [AutoBind("./SmashState")]
        public GameObject SmashState;

        [AutoBind("./LevelText")]
        public Text LevelText;

        [AutoBind("./ProbabilityImage")]
        public GameObject Probability;
        
        [AutoBind("./NoDrivingLicenseGroup")]
        public GameObject NoDrivingLicense;

        [AutoBind("./LockGrayImage")]
        public GameObject LockGrayImage;

        [AutoBind(".")]
        public ButtonEx  ItemButtonClick;

        [AutoBind("./BetterGroup")]
        public CommonUIStateController RecommeondUIStateCtr;

        #endregion

        #region UIState

        /// <summary>
        /// These are the names GetCurUIState chooses between, based on the hangar, selection and
        /// batch flags.
        /// </summary>
        private static string UIState_UnSelected = "UnSelected";
        private static string UIState_ShipUnSelected = "ShipUnSelected";
        private static string UIState_BatchUnSelected = "BatchUnSelected";

        private static string UIState_Selected = "Selected";
        private static string UIState_ShipSelected = "ShipSelected";
        private static string UIState_BatchSelected = "BatchSelected";

        #endregion

        private bool m_isBatchMode = false;
        private bool m_isInHangarUI = false;
        private bool m_isSelected = false;

        private CommonItemIconDataType m_itemDataType = CommonItemIconDataType.ItemInfo;
        private object m_itemData = null;
        /// <summary>
        /// This array is filled on the first gray or default mode switch and then reused. Images
        /// added under this object afterwards are not affected by later mode switches.
        /// </summary>
        private Image[] m_images = null;

        #region Other

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            // Handlers are added to ScrollItemCtrl's events, so registering the same delegate
            // twice makes it run twice. Pair each registration with the matching Unregister call.
            ScrollItemCtrl.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemDoubleClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItem3DtouchEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItem3DTouch += action;
        }

        public void UnregisterItem3DTouchEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItem3DTouch -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return ScrollItemCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            ScrollItemCtrl.ItemIndex = itemIndex;
        }

        public void Init(bool isCareItemClick = true)
        {
            // This cell is passed as the owner, so event handlers receive this controller as their
            // UIControllerBase argument.
            ScrollItemCtrl.Init(this, isCareItemClick);
        }

        public void SetCountText(string countStr)
        {
            // A null string leaves the current count unchanged, while an empty string clears it.
            if(countStr != null)
            {
                this.CountText.text = countStr;
            }
        }
        public void SetCommonItemIconInfo(Sprite icon,
            bool isBind, bool isFreezing, int count,
            Sprite sizeType = null, Sprite rank = null, Sprite subRankType = null, Sprite slot = null)
        {
            string countStr = string.Empty;
            
            // A count of 1 or less leaves the text empty, so single items show no number. Larger
            // counts are abbreviated by ConvertCountToUnitString.
            if (count > 1)
            {
                countStr = StringFormatUtil.ConvertCountToUnitString(count, DigitFormatUtil.DigitFormatType.Abbreviation);
            }

            SetCommonItemIconInfo(icon, isBind, isFreezing, countStr, sizeType, rank, subRankType, slot);
        }

        public void SetCommonItemIconInfoWithZeroCount(Sprite icon,
            bool isBind, bool isFreezing, int count,
            Sprite sizeType = null, Sprite rank = null, Sprite subRankType = null, Sprite slot = null)
        {
            // Unlike the overload above, the count is always formatted, so 0 and 1 are displayed
            // too.
            string countStr = StringFormatUtil.ConvertCountToUnitString(count, DigitFormatUtil.DigitFormatType.Abbreviation);

            SetCommonItemIconInfo(icon, isBind, isFreezing, countStr, sizeType, rank, subRankType, slot);
        }

        public void SetCommonItemIconInfo(Sprite icon,
            bool isBind, bool isFreezing, string countStr = "",
            Sprite sizeType = null, Sprite rank = null, Sprite subRank = null, Sprite slot = null, bool showLowProbability = false)
        {
            // Only the main icon logs an error with a stack trace when its sprite is null. The
            // four badge sprites are just hidden when absent.
            SetIconSprite(CommonItemIconImage, icon, true);
            SetIconSprite(SizeTypeImage, sizeType, false);
            SetIconSprite(SlotTypeImage, slot, false);
            SetIconSprite(RankImage, rank, false);
            SetIconSprite(SubRankImage, subRank, false);
            CountText.text = countStr;
            // Size and slot badges sit on background parents that are hidden along with them. Rank
            // and sub-rank images have no such parent toggle.
            SlotTypeImage.transform.parent.gameObject.SetActive(slot != null);
            SizeTypeImage.transform.parent.gameObject.SetActive(sizeType != null);
            LevelText.gameObject.SetActive(false);
            SetLowProbabilityState(showLowProbability);
            
            this.BindImageGo.SetActive(isBind);
            this.FreezingImageGo.SetActive(isFreezing);
            // This resets every Image to the default material and hides the blueprint overlay. Any
            // gray or blueprint mode must therefore be applied after this method.
            this.SetToDefaultMode();
            UnityUtil.SetGameObjectActive(LockGrayImage, false);
        }

        public void SetIconIsSelected(bool isSelected)
        {
            this.SelectedImage.gameObject.SetActive(isSelected);
        }

        public void SetData(CommonItemIconDataType dataType, object data)
        {
            this.m_itemDataType = dataType;
            this.m_itemData = data;
        }

        public void SetToGrayMode()
        {
            if (m_images == null)
            {
                m_images = gameObject.GetComponentsInChildren<Image>();
            }

            // The material comes from the controller's asset container under "GrayMaterial". It is
            // applied to every cached Image, including the badges and overlays.
            var mat = GetAssetInContainer<Material>("GrayMaterial");

            foreach (var image in m_images)
            {
                image.material = mat;
            }
        }

        public void SetToDefaultMode()
        {
            if (m_images == null)
            {
                m_images = gameObject.GetComponentsInChildren<Image>();
            }
            foreach (var image in m_images)
            {
                // A null material makes each Image fall back to Unity's default UI material.
                image.material = null;
            }

            this.BlueprintImage.gameObject.SetActive(false);
        }

        public void SetToBluePrintMode(bool locked = false)
        {
            // This only shows overlays. It does not change materials, so it can be combined with
            // either gray or default mode.
            UnityUtil.SetGameObjectActive(BlueprintImage.gameObject, true);
            UnityUtil.SetGameObjectActive(LockGrayImage, locked);
        }

        public void SetToFeatsBooksMode(ConfigDataNpcCaptainFeatsBookInfo configInfo)
        {
            this.LevelText.gameObject.SetActive(true);
            // The localized level string from the string table is used as a format pattern, with
            // FeatsLevel filling its first placeholder.
            this.LevelText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level), configInfo.FeatsLevel);
        }

        public void SetItemIsAvailable(bool isAvailable)
        {
            // The flag is inverted: the Unavailable overlay shows when the item is not available.
            this.UnUnavailable.gameObject.SetActive(!isAvailable);
        }

        public void SetShipDestroyedState(bool isFailed)
        {
            this.SmashState.SetActive(isFailed);
        }

        public void SetLowProbabilityState(bool isLowProbability)
        {
            this.Probability.SetActive(isLowProbability);
        }

        public void SetNoDrvingLisceneState(bool showNoDrivingLisceneState = false)
        {
            this.NoDrivingLicense.gameObject.SetActive(showNoDrivingLisceneState);
        }

        public void SetRecommendItemFlag(bool val)
        {
            // The BetterGroup state controller switches between its "Show" and "Close" states.
            this.RecommeondUIStateCtr.SetToUIStateExtra(val ? "Show" : "Close",false,true);
        }

        /// <summary>
        /// The hangar flag takes priority and ignores batch mode. For example, hangar true and
        /// selected true give "ShipSelected". Hangar false, selected true and batch true give
        /// "BatchSelected".
        /// </summary>
        private string GetCurUIState()
        {
            if (!m_isInHangarUI)
            {
                if (m_isSelected)
                    return GetIconSelected();
                else
                    return GetIconUnSelected();
            }
            else
            {
                return GetIconInHangarUI();
            }
        }

        private string GetIconUnSelected()
        {
            if (m_isBatchMode)
                return UIState_BatchUnSelected;
            else
                return UIState_UnSelected;
        }

        private string GetIconSelected()
        {
            if (m_isBatchMode)
                return UIState_BatchSelected;
            else
                return UIState_Selected;
        }

        private string GetIconInHangarUI()
        {
            if (m_isSelected)
                return UIState_ShipSelected;
            else
                return UIState_ShipUnSelected;
        }

        /// <summary>
        /// A null sprite hides the Image and keeps its previous sprite, and a non-null sprite shows
        /// it.
        /// </summary>
        private void SetIconSprite(Image image, Sprite sprite, bool isNeedLogError = false)
        {
            if (sprite != null)
            {
                image.sprite = sprite;
                image.gameObject.SetActive(true);
            }
            else
            {
                if (isNeedLogError)
                {
                    Debug.LogError("CommonItemIconUIController:SetIconSprite() " + UnityEngine.StackTraceUtility.ExtractStackTrace());
                }
                image.gameObject.SetActive(false);
            }
        }

        #endregion

        #region ItemData Getter

        public CommonItemIconDataType ItemDataType
        {
            get { return m_itemDataType; }
            // Values assigned through the empty private setter are discarded, so SetData is the
            // only way to change the tag.
            private set { }
        }

        public object ItemData
        {
            get { return m_itemData; }
            private set { }
        }

        /// <summary>
        /// ItemInfo is the only type tag and is the default value of m_itemDataType.
        /// </summary>
        public enum CommonItemIconDataType
        {
            ItemInfo = 0
        }

        #endregion
    }
}
