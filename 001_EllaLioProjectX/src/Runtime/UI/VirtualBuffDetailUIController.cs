/*
 * Drives a buff detail panel that lists buffs in four category groups inside a scroll view. When
 * fields are bound, one buff item prefab is created under the hidden m_itemRoot and later copied
 * into the groups as a template. Each of the two update methods sorts a buff list by category
 * through QuestUIHelper and fills two of the groups. It passes null for the other two, which hides
 * them when those categories appear in the sorted result. UpdateVirtualBuffCategory reuses item
 * controllers cached per category, copies new items only when needed and hides any surplus. The
 * position setters move the background and scroll view together, and CreatWindowUIPrecess builds a
 * show or close state effect.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class VirtualBuffDetailUIController : UIControllerBase
    {
        /// <summary>
        /// Name of the item prefab fetched from the controller's asset container in
        /// OnBindFiledsCompleted.
        /// </summary>
        const string AssetNameBuffItem = "SolarSystemBuffUIItemPrefab";
        [AutoBind("/BackGroundButton")]
        public Button m_backGroundButton;
        [AutoBind("/ScrollView/Viewport/Content/MilitaryEffectGroup")]
        public Transform m_militaryEffectGroup;
        [AutoBind("/ScrollView/Viewport/Content/EconomicEffectGroup")]
        public Transform m_economicEffectGroup;
        [AutoBind("/ScrollView/Viewport/Content/PersonalEffectGroup")]
        public Transform m_personalEffectGroup;
        [AutoBind("/ScrollView/Viewport/Content/SolarSystemEffectGroup")]
        public Transform m_solarSystemEffectGroup;
        [AutoBind("/ScrollView/Viewport/Content/ItemRoot")]
        public Transform m_itemRoot;

        [AutoBind("/")]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("/BGImage")]
        public RectTransform m_bgImage;
        [AutoBind("/ScrollView")]
        public RectTransform m_detailInfo;

        /// <summary>
        /// There is one cache per category. Its entries outlive each update, so later calls reuse
        /// the same objects instead of creating new ones.
        /// </summary>
        public List<VirtualBuffItemUIController> m_economicVirtualBuffItemUICtrlList = new List<VirtualBuffItemUIController>();
        public List<VirtualBuffItemUIController> m_militaryVirtualBuffItemUICtrlList = new List<VirtualBuffItemUIController>();
        public List<VirtualBuffItemUIController> m_personalVirtualBuffItemUICtrlList = new List<VirtualBuffItemUIController>();
        public List<VirtualBuffItemUIController> m_solarSystemVirtualBuffItemUICtrlList = new List<VirtualBuffItemUIController>();

        /// <summary>
        /// The template is built once: the prefab is created, controllers are created on it and it
        /// is placed under m_itemRoot, which is then hidden. Later copies come from this instance,
        /// so they hold whatever it has after controller creation.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            var itemPrefab = GetAssetInContainer<GameObject>(AssetNameBuffItem);

            var itemGo = UnityEngine.Object.Instantiate(itemPrefab);

            PrefabControllerCreater.CreateAllControllers(itemGo);

            itemGo.transform.SetParent(m_itemRoot, false);
            m_itemRoot.gameObject.SetActive(false);
        }

        /// <summary>
        /// Both rects move to the same point, so the background stays aligned under the scroll
        /// view.
        /// </summary>
        public void SetWorldPos(Vector3 pos)
        {
            m_bgImage.position = pos;
            m_detailInfo.position = pos;
        }

        public void SetAnchorPos(Vector3 pos)
        {
            m_bgImage.anchoredPosition3D = pos;
            m_detailInfo.anchoredPosition3D = pos;
        }

        /// <summary>
        /// isShow picks the "Show" or "Close" state on the root state controller. The other two
        /// flags go into the effect info unchanged.
        /// </summary>
        public ZendaNex.Runtime.UI.UIProcess CreatWindowUIPrecess(bool isShow, bool isImmediateComplete, bool allowToRefreshSameState = true)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close",
                isImmediateComplete, allowToRefreshSameState));
            return process;
        }

        /// <summary>
        /// Solar system view: the economic and military groups get their lists, while the personal
        /// and solar system groups get null and are hidden. A category missing from the sorted
        /// result leaves its group as it was.
        /// </summary>
        public void UpdateVirtualBuffDetailForSolarSystem(List<VirtualBuffDesc> buffList,Dictionary<string, UnityEngine.Object> resDic)
        {
            var dic = QuestUIHelper.GetVirtualBuffSortList(
                        buffList);
            foreach (var category in dic)
            {
                switch (category.Key)
                {
                    case VirtualBuffCategory.Economic:
                        UpdateVirtualBuffCategory(m_economicEffectGroup, category.Value, m_economicVirtualBuffItemUICtrlList, resDic);
                        break;
                    case VirtualBuffCategory.Military:
                        UpdateVirtualBuffCategory(m_militaryEffectGroup, category.Value, m_militaryVirtualBuffItemUICtrlList, resDic);
                        break;
                    case VirtualBuffCategory.Personal:
                        UpdateVirtualBuffCategory(m_personalEffectGroup, null, null, null);
                        break;
                    case VirtualBuffCategory.SolarSystem:
                        UpdateVirtualBuffCategory(m_solarSystemEffectGroup, null, null, null);
                        break;
                }
            }
        }

        /// <summary>
        /// Quest or delegate mission view: the reverse of the solar system view, so personal and
        /// solar system are filled and economic and military are hidden.
        /// </summary>
        public void UpdateVirtualBuffForQuestOrDelegateMission(List<VirtualBuffDesc> buffList, Dictionary<string, UnityEngine.Object> resDic)
        {
            var dic = QuestUIHelper.GetVirtualBuffSortList(
                        buffList);
            foreach (var category in dic)
            {
                switch (category.Key)
                {
                    case VirtualBuffCategory.Economic:
                        UpdateVirtualBuffCategory(m_economicEffectGroup, null, null, null);
                        break;
                    case VirtualBuffCategory.Military:
                        UpdateVirtualBuffCategory(m_militaryEffectGroup, null, null, null);
                        break;
                    case VirtualBuffCategory.Personal:
                        UpdateVirtualBuffCategory(m_personalEffectGroup, category.Value, m_personalVirtualBuffItemUICtrlList, resDic);
                        break;
                    case VirtualBuffCategory.SolarSystem:
                        UpdateVirtualBuffCategory(m_solarSystemEffectGroup, category.Value, m_solarSystemVirtualBuffItemUICtrlList, resDic);
                        break;
                }
            }
        }

        /// <summary>
        /// A null or empty list hides the group and never touches the cache, which is why callers
        /// may pass null for it. For example, 3 buffs with 1 cached item makes 2 copies and shows
        /// all 3. A later call with 1 buff updates the first item and hides the other 2.
        /// </summary>
        void UpdateVirtualBuffCategory(Transform buffRoot, List<VirtualBuffDesc> buffList, List<VirtualBuffItemUIController> buffItemCtrlList, Dictionary<string, UnityEngine.Object> resDic)
        {
            if (buffList == null||buffList.Count==0)
            {
                buffRoot.gameObject.SetActive(false);
                return;
            }
            buffRoot.gameObject.SetActive(true);
            for (int i = 0; i < buffList.Count; i++)
            {
                if (i>=buffItemCtrlList.Count)
                {
                    // Copies the template child under the hidden m_itemRoot. Passing false to
                    // SetParent keeps the copy's local layout values.
                    var go = UnityEngine.Object.Instantiate(m_itemRoot.GetChild(0).gameObject);
                    go.transform.SetParent(buffRoot, false);
                    buffItemCtrlList.Add(go.GetComponent<VirtualBuffItemUIController>());
                }
                buffItemCtrlList[i].gameObject.SetActive(true);
                buffItemCtrlList[i].UpdateVirtualBuffItemUI(buffList[i], resDic);
            }
            // Surplus items are hidden, not destroyed, so they stay in the cache for later calls.
            for (int i = buffList.Count; i < buffItemCtrlList.Count; i++)
            {
                buffItemCtrlList[i].gameObject.SetActive(false);
            }
        }
    }
}
