using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The window that lists what the player got (or unloaded): one item icon with its count per
    /// entry, made from the container's icon prefab and kept for reuse.
    /// </summary>
    public class GetOrUnLoadItemWindowUIController : UIControllerBase
    {
        private const string ItemIconPrefabName = "CommonItemIconUIPrefab";

        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./ButtonBG", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ButtonBG;
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ConfirmButton;
        [AutoBind("./ItemGroup", AutoBindAttribute.InitState.NotInit)]
        public Transform m_itemRoot;

        private readonly List<CommonItemIconUIController> m_itemCtrlList = new List<CommonItemIconUIController>();

        /// <summary>
        /// An item icon was clicked: its index in the shown list.
        /// </summary>
        public event Action<int> EventOnItemClick;

        /// <summary>
        /// Shows the items in order; icons left over from a longer list are hidden.
        /// </summary>
        public void UpdateItemList(List<FakeLBStoreItem> itemList, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                var itemCtrl = GetOrCreateItemCtrl(i);
                if (itemCtrl == null)
                {
                    return;
                }
                itemCtrl.gameObject.SetActive(true);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemList[i], itemCtrl, resDict);
            }
            for (int i = itemList.Count; i < m_itemCtrlList.Count; i++)
            {
                m_itemCtrlList[i].gameObject.SetActive(false);
            }
        }

        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete)
        {
            var effectInfo = new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { effectInfo });
        }

        /// <summary>
        /// The world position of the icon at index, for the item tip to open beside it.
        /// </summary>
        public Vector3 GetItemPosition(int index)
        {
            return index < m_itemCtrlList.Count ? m_itemCtrlList[index].transform.position : Vector3.zero;
        }

        private void OnItemClick(UIControllerBase ctrl)
        {
            int index = m_itemCtrlList.IndexOf(ctrl as CommonItemIconUIController);
            if (index >= 0 && EventOnItemClick != null)
            {
                EventOnItemClick(index);
            }
        }

        private CommonItemIconUIController GetOrCreateItemCtrl(int index)
        {
            if (index < m_itemCtrlList.Count)
            {
                return m_itemCtrlList[index];
            }
            var iconPrefab = GetAssetInContainer<GameObject>(ItemIconPrefabName);
            if (iconPrefab == null)
            {
                Debug.LogError("GetOrUnLoadItemWindowUIController: no " + ItemIconPrefabName + " in the container");
                return null;
            }
            var iconObj = UnityEngine.Object.Instantiate<GameObject>(iconPrefab);
            iconObj.transform.SetParent(m_itemRoot, false);
            PrefabControllerCreater.CreateAllControllers(iconObj);
            var itemCtrl = iconObj.GetComponent<CommonItemIconUIController>();
            itemCtrl.Init(true);
            itemCtrl.RegisterItemClickEvent(OnItemClick);
            m_itemCtrlList.Add(itemCtrl);
            return itemCtrl;
        }
    }
}
