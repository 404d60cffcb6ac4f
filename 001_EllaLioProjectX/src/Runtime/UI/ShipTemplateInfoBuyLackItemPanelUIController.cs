/*
 * Shows the items a player lacks for a ship template and the money needed to buy them. The caller
 * plays the show or close process and fills the window with UpdateBuyLackItemPanel, passing the
 * resource dictionary the icons draw their sprites from. Icons are cloned from a hidden template
 * on demand by GetItemCtrl and kept in a pool, so later fills reuse them. An icon click is passed
 * on through EventOnItemClick, and GetItemISimpleInfoPos gives the place where the item tips
 * should open.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The window of a ship template that offers to buy, with bind money, the items the player
    /// lacks to fit the template: one icon a lacking item with its count, and the money needed.
    /// </summary>
    public class ShipTemplateInfoBuyLackItemPanelUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buyLackItemPanelStateCtrl;
        [AutoBind("./Detail/ItemGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemRoot;
        [AutoBind("./Detail/ItemGroup/Viewport/Content/CommonItemUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemTemplate;
        [AutoBind("./Detail/Money/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_needMoneyText;
        [AutoBind("./Detail/Money", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_needMoneyStateCtrl;
        [AutoBind("./Detail/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_buyLackItemConfirmButton;
        [AutoBind("./Detail/ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_buyLackItemCancelButton;

        public event Action<UIControllerBase> EventOnItemClick;

        private readonly List<CommonItemIconUIController> m_itemCtrlList = new List<CommonItemIconUIController>();

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The template stays hidden so it only serves as the source for clones; every icon
            // that is in use is a copy that UpdateBuyLackItemPanel turns on.
            m_itemTemplate.SetActive(false);
        }

        /// <summary>
        /// Plays the "Show" state on the root state controller; the close process below plays
        /// "Close" on the same controller.
        /// </summary>
        public UIProcess CreateBuyLackWindowShowProcess(bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(m_buyLackItemPanelStateCtrl, "Show", immediateComplete, allowToRefreshSameState));
        }

        public UIProcess CreateBuyLackWindowCloseProcess(bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(m_buyLackItemPanelStateCtrl, "Close", immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Shows every lacking item (icons pooled across calls, the spare ones hidden) and the bind
        /// money their purchase needs, marked when the player has less.
        /// </summary>
        public void UpdateBuyLackItemPanel(List<ItemInfo> lackItemList, double needMoney, Dictionary<string, UnityEngine.Object> resDict)
        {
            // A null list counts as empty, so no icon is filled and the second loop hides every
            // pooled icon.
            int count = lackItemList == null ? 0 : lackItemList.Count;
            for (int i = 0; i < count; i++)
            {
                ItemInfo itemInfo = lackItemList[i];
                // GetItemCtrl grows the pool as far as this index, so index i is always valid
                // here.
                CommonItemIconUIController itemCtrl = GetItemCtrl(i);
                itemCtrl.gameObject.SetActive(true);
                itemCtrl.SetItemIndex(i);
                // The item's config is looked up by its type and config id and passed on together
                // with its bind, freezing and count values.
                object itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_type, itemInfo.m_configId);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_type, itemConfig, itemInfo.m_isBind, itemInfo.m_isFreezing, itemCtrl, resDict, itemInfo.m_count, false);
                // The ItemInfo is stored on the icon so that a listener given the clicked
                // controller can read the item back.
                itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
            }
            // Icons past the current count stay in the pool, hidden, for the next fill to reuse.
            for (int i = count; i < m_itemCtrlList.Count; i++)
            {
                m_itemCtrlList[i].gameObject.SetActive(false);
            }

            // The money is rounded up to a whole unit: 12.2 gives 13, and zero or a negative
            // amount gives 0.
            ulong money = needMoney <= 0 ? 0UL : (ulong)Math.Ceiling(needMoney);
            m_needMoneyText.text = StringFormatUtil.ConvertCountToUnitString(money, DigitFormatUtil.DigitFormatType.Abbreviation);
            // If the player context is missing or is not a ProjectXPlayerContext, the amount is
            // treated as enough and the state stays "Normal".
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool isEnough = playerCtx == null || playerCtx.GetLBCharacter().GetBindMoney() >= money;
            m_needMoneyStateCtrl.SetToUIStateExtra(isEnough ? "Normal" : "NotEnough", false, true);
        }

        /// <summary>
        /// The item tips open at the right edge of the clicked icon.
        /// </summary>
        public Vector3 GetItemISimpleInfoPos(RectTransform itemTransform, out ItemSimpleInfoUITask.PositionType posType)
        {
            // Without a transform there is no anchor, so the tips use the input position and the
            // returned vector is zero.
            if (itemTransform == null)
            {
                posType = ItemSimpleInfoUITask.PositionType.UseInput;
                return Vector3.zero;
            }
            posType = ItemSimpleInfoUITask.PositionType.OnRight;
            // The point is moved right by the icon's world width: an icon at x 100 with width 40
            // gives x 140, with y and z unchanged.
            Vector2 size = CommonUIUtil.GetRectTransformWorldSize(itemTransform);
            return new Vector3(itemTransform.position.x + size.x, itemTransform.position.y, itemTransform.position.z);
        }

        private CommonItemIconUIController GetItemCtrl(int index)
        {
            // The loop creates as many icons as the index needs: with two pooled and index 4,
            // three clones are added.
            while (m_itemCtrlList.Count <= index)
            {
                GameObject itemGo = UnityEngine.Object.Instantiate(m_itemTemplate, m_itemRoot.transform, false);
                // Controllers are created on each fresh clone before its icon controller is
                // fetched, given the click handler and initialised.
                PrefabControllerCreater.CreateAllControllers(itemGo);
                CommonItemIconUIController itemCtrl = itemGo.GetComponentInChildren<CommonItemIconUIController>(true);
                itemCtrl.RegisterItemClickEvent(OnItemClick);
                itemCtrl.Init(true);
                m_itemCtrlList.Add(itemCtrl);
            }
            return m_itemCtrlList[index];
        }

        /// <summary>
        /// Passes the clicked icon's controller on; nothing happens when no one listens.
        /// </summary>
        private void OnItemClick(UIControllerBase ctrl)
        {
            if (EventOnItemClick != null)
            {
                EventOnItemClick(ctrl);
            }
        }
    }
}
