/*
 * Displays one hired captain's assist values as a scroll-list row. After field binding it
 * instantiates a captain icon prefab under a dummy node, and InitCaptainInfo then fills the icon,
 * the name and two percentage reductions. Init must run after binding: it hands this row to the
 * ScrollItemBaseUIController on the same GameObject and relays that controller's clicks to
 * listeners added through RegisterItemClickEvent. Index access and need-fill events pass straight
 * through to ScrollCtrl.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AssistCaptainInfoItemUIController : UIControllerBase, IClickableScrollItem
    {
        public string m_currMode;

        [AutoBind("./ToggleImage")]
        public GameObject ToggleImage;
        [AutoBind("./CaptainDummy")]
        public GameObject CaptainIconDummy;
        [AutoBind("./CaptainNameText")]
        public Text CaptainNameText;
        [AutoBind("./TimeValueText")]
        public Text TimeReduceValueText;
        [AutoBind("./CostValueText")]
        public Text CostReduceValueText;

        public ScrollItemBaseUIController ScrollCtrl;

        CommonCaptainIconUIController m_captainIconCtrl;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Init, GetItemIndex and the need-fill methods all go through this reference, so they
            // must not be called before binding completes.
            ScrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();

            var captainIconPrefab = GetAssetInContainer<GameObject>("CaptainIconPrefab");
            var go = Object.Instantiate(captainIconPrefab);
            PrefabControllerCreater.CreateAllControllers(go);
            // Passing false keeps the icon's local position, rotation and scale relative to the
            // dummy instead of preserving its world placement.
            go.transform.SetParent(CaptainIconDummy.transform, false);
            m_captainIconCtrl = go.GetComponent<CommonCaptainIconUIController>();
        }

        public void Init()
        {
            ScrollCtrl.Init(this);
            ScrollCtrl.EventOnUIItemClick += OnItemClick;
        }

        public void InitCaptainInfo(string mode, int id, LBStaticHiredCaptain captain,
            Turple<float, float, float> assistVal, Dictionary<string, Object> resDict)
        {
            m_currMode = mode;
            
            m_captainIconCtrl.SetCaptainInfo(captain, false, resDict);
            CaptainNameText.text = captain.GetName();

            // The values are negated and shown with one decimal as percentages, so an Elem1 of
            // 0.125 displays as about -12.5%, with the exact spacing and sign style set by the
            // current culture.
            TimeReduceValueText.text = $"{-assistVal.Elem1:P1}";
            CostReduceValueText.text = $"{-assistVal.Elem2:P1}";
        }

        public void SetIsSelected(bool isSel)
        {
            ToggleImage.SetActive(isSel);
        }


        protected event Action<UIControllerBase> EventOnItemClick;

        protected void OnItemClick(UIControllerBase ctrl)
        {
            // Listeners receive this row rather than the scroll controller passed in, so they can
            // cast it back to AssistCaptainInfoItemUIController.
            EventOnItemClick?.Invoke(this);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            EventOnItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            EventOnItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Need-fill subscriptions live on ScrollCtrl, so ScrollCtrl must already be bound when
            // this is called.
            ScrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return ScrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            ScrollCtrl.ItemIndex = itemIndex;
        }
    }
}
