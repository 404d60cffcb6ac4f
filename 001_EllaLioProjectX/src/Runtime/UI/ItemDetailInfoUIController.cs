/*
 * Drives the item detail panel. When binding completes, it creates a common item icon from a
 * container asset and places it, hidden, under IconDummyGo. UpdateItemDetailInfo then shows a 3D
 * model view backdrop for ship items and that icon for every other item, and fills in the
 * localized name in both cases. Callers must pass a camera to InitUICamera before asking for the
 * model view rect, which converts the backdrop's corners to viewport space. GetUIProcess wraps the
 * root state controller so the panel's state effects can be played.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex;
using EllaLio.ZendaNex.Runtime;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemDetailInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Bound to the panel root. Both update paths switch it to its "Show" state, and
        /// GetUIProcess plays states on it.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        CommonUIStateController m_mainStateCtrl;

        /// <summary>
        /// Set only through InitUICamera; Get3DModelViewScreenRect needs it.
        /// </summary>
        public Camera UICamera;
        public CommonItemIconUIController m_ItemIconUICtrl;

        [AutoBind("./DetailPanel/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemDummy;

        [AutoBind("./DetailPanel/ItemPropertyDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemPropertyDummy;

        [AutoBind("./DetailPanel/ItemInfoPanel/Image", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemIconBGImageGo;

        [AutoBind("./DetailPanel/ItemInfoPanel/ItemIconDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject IconDummyGo;

        [AutoBind("./DetailPanel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;

        [AutoBind("./DetailPanel/ItemInfoPanel/ItemTitleRoot/ItemName", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemName;

        [AutoBind("./DetailPanel/ItemInfoPanel/ItemModelViewBG", AutoBindAttribute.InitState.NotInit, false)]
        public Image ItemModelViewBG;

        [AutoBind("./BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BGButton;

        const string CommonItemIconUIPrefabAssetName = "CommonItemUIPrefab";

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The icon prefab is looked up by name in the asset container, so it has to be there
            // when binding completes.
            var CommonItemIconUIPrefab = GetAssetInContainer<GameObject>(CommonItemIconUIPrefabAssetName);
            var IconDummy = UnityEngine.Object.Instantiate(CommonItemIconUIPrefab);
            // Controllers are created before the lookup below, which expects a
            // CommonItemIconUIController on the instance root.
            PrefabControllerCreater.CreateAllControllers(IconDummy);
            // Passing false for worldPositionStays keeps the prefab's local layout under the
            // dummy. The icon stays hidden until a non-ship item is shown.
            IconDummy.transform.SetParent(IconDummyGo.transform, false);
            IconDummy.SetActive(false);
            m_ItemIconUICtrl = IconDummy.GetComponent<CommonItemIconUIController>();
            m_ItemIconUICtrl.Init(false);
        }

        public void InitUICamera(Camera camera)
        {
            UICamera = camera;
        }

        public Vector3 GetTabsUILayerDummyPosition()
        {
            return ItemDummy.transform.position;
        }

        public RectTransform GetItemDummyRect()
        {
            return ItemDummy.GetComponent<RectTransform>();
        }

        public RectTransform GetItemPropertyDummyRect()
        {
            return ItemPropertyDummy.GetComponent<RectTransform>();
        }

        public Vector2 GetDetailInfoViewportSize()
        {
            // sizeDelta equals the rect's real size only when its anchors meet at one point. With
            // stretched anchors it is the difference from the anchored area instead.
            return ItemDummy.GetComponent<RectTransform>().sizeDelta;
        }

        public Rect Get3DModelViewScreenRect()
        {
            if (ItemModelViewBG == null)
            {
                Debug.LogError("This should not run into");
                return new Rect(0f, 0f, 0f, 0f);
            }
            var rectTransform = ItemModelViewBG.transform as RectTransform;
            var corners = new Vector3[4];
            // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that
            // order, so indices 0 and 2 are opposite corners.
            rectTransform.GetWorldCorners(corners);
            for (int i = 0; i < 4; i++)
            {
                // Viewport coordinates run from 0 to 1 across the camera, and this step depends on
                // InitUICamera having been called.
                corners[i] = UICamera.WorldToViewportPoint(corners[i]);
            }
            // Example: corners at viewport (0.25, 0.2) and (0.75, 0.8) give Rect(0.25, 0.2, 0.5,
            // 0.6).
            return new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
        }

        public void UpdateItemDetailInfo(ILBStoreItemClient item, Dictionary<string, UnityEngine.Object> recDict)
        {
            // Only ship items take the model view path. Every other StoreItemType takes the icon
            // path, which is the only path that passes recDict on.
            if (item.GetItemType() == StoreItemType.StoreItemType_Ship)
            {
                UpdateModelViewItemDetailInfo(item, recDict);
            }
            else
            {
                UpdateNoModelViewItemDetailInfo(item, recDict);
            }
        }

        protected void UpdateModelViewItemDetailInfo(ILBStoreItemClient item, Dictionary<string, UnityEngine.Object> recDict)
        {
            // The model path hides both the icon and its background image and does not refresh the
            // icon, which keeps whatever it last showed.
            m_mainStateCtrl.SetToUIStateExtra("Show", false, true);

            m_ItemIconUICtrl.gameObject.SetActive(false);
            ItemModelViewBG.gameObject.SetActive(true);
            ItemIconBGImageGo.SetActive(false);

            var nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(item);
            // A null or empty key leaves ItemName with its previous text rather than clearing it.
            if (!string.IsNullOrEmpty(nameKey))
            {
                ItemName.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);
            }
        }

        protected void UpdateNoModelViewItemDetailInfo(ILBStoreItemClient item, Dictionary<string, UnityEngine.Object> recDict)
        {
            m_mainStateCtrl.SetToUIStateExtra("Show", false, true);

            ItemModelViewBG.gameObject.SetActive(false);
            m_ItemIconUICtrl.gameObject.SetActive(true);

            var nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(item);
            if (!string.IsNullOrEmpty(nameKey))
            {
                ItemName.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);
            }

            // The item's type, config, bind flag and freezing flag go to the helper together with
            // recDict to draw the icon.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item.GetItemType(), item.GetConfigInfo<object>(), item.IsBind(), item.IsFreezing(), m_ItemIconUICtrl, recDict);

            ItemIconBGImageGo.SetActive(true);
        }

        public UIProcess GetUIProcess(string uiStateName, bool isImmediateComplete = false)
        {
            if (m_mainStateCtrl == null)
            {
                // Returns null when the state controller was not bound, so callers must check the
                // result before running it.
                return null;
            }

            // Runs in parallel mode, and isImmediateComplete is passed on with the state name.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_mainStateCtrl, uiStateName, isImmediateComplete));
        }
    }


}
