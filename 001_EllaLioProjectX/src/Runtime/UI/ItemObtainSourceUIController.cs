/*
 * Keeps a pooled list of source rows under a content transform and passes each row's click on
 * through its own event. After binding, it clones the row prefab from the asset container into a
 * hidden template parented to this object, and new rows are cloned from that template when needed.
 * UpdateItemObtainSourceList grows the pool to fit the given list, fills and shows the first rows,
 * and hides the rest, so rows are reused and never destroyed. CreateObtainSourceWindowProcess
 * plays the panel's Show or Close state through a UI process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ConfigData;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemObtainSourceUIController : UIControllerBase
    {
        /// <summary>
        /// This template is created in OnBindFiledsCompleted, and CreateItemObtainSourceListItem
        /// clones it, so rows can only be made after binding has completed.
        /// </summary>
        protected GameObject m_itemObtainSourceListItemTemplate;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        protected CommonUIStateController m_stateCtrl;
        [AutoBind("./BGImage/Panel/Content", AutoBindAttribute.InitState.NotInit, false)]
        protected Transform m_itemObtainSourceListContent;
        /// <summary>
        /// Holds every row created so far, in creation order. The row at index i displays entry i
        /// of the last list passed in.
        /// </summary>
        protected List<ItemObtainSourceListItemUIController> m_itemList = new List<ItemObtainSourceListItemUIController>();
        public event Action<ItemObtainSourceType> EventOnItemObtainSourceButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            var itemObtainSourceListItemTemplate = this.GetAssetInContainer<GameObject>("ItemObtainSourceListItemUIPrefab");
            m_itemObtainSourceListItemTemplate = GameObject.Instantiate(itemObtainSourceListItemTemplate);
            // Controllers are created on the template once, and Instantiate copies its components,
            // so each clone already has the ItemObtainSourceListItemUIController that
            // CreateItemObtainSourceListItem fetches with GetComponent.
            PrefabControllerCreater.CreateAllControllers(m_itemObtainSourceListItemTemplate);
            m_itemObtainSourceListItemTemplate.transform.SetParent(this.transform, false);
            // The template stays hidden under this object; each clone is activated separately when
            // it is created.
            m_itemObtainSourceListItemTemplate.SetActive(false);
        }

        public void UpdateItemObtainSourceList(Dictionary<string, UnityEngine.Object> resDict, List<ConfigDataItemObtainSourceTypeInfo> itemObtainSourceTypeInfoList)
        {
            // For example, with 5 entries and 3 pooled rows, 2 rows are created; with 2 entries
            // and 5 rows, none are created and rows 2 to 4 are hidden below.
            if (itemObtainSourceTypeInfoList.Count > m_itemList.Count)
            {
                int count = itemObtainSourceTypeInfoList.Count - m_itemList.Count;
                for (int i = 0; i<count; i++)
                {
                    CreateItemObtainSourceListItem();
                }
            }
            // The loop covers the whole pool, not just the list, so that leftover rows from a
            // longer earlier list get hidden.
            for (int i = 0; i<m_itemList.Count; i++)
            {
                var item = m_itemList[i];
                if (i<itemObtainSourceTypeInfoList.Count)
                {
                    item.gameObject.SetActive(true);
                    item.UpdateItemObtainSourceList(resDict, itemObtainSourceTypeInfoList[i]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        public UIProcess CreateObtainSourceWindowProcess(bool isShow, bool immediateComplete
            , bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // isShow picks the state name "Show" or "Close" on m_stateCtrl. The mode is Parallel
            // unless the caller passes another.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode
                        , new UIPlayingEffectInfo(m_stateCtrl, isShow?"Show":"Close", immediateComplete, allowToRefreshSameState));
        }

        protected ItemObtainSourceListItemUIController CreateItemObtainSourceListItem()
        {
            var itemGo = GameObject.Instantiate(m_itemObtainSourceListItemTemplate);
            itemGo.transform.SetParent(m_itemObtainSourceListContent, false);
            itemGo.SetActive(true);
            var itemCtrl = itemGo.GetComponent<ItemObtainSourceListItemUIController>();
            // Each row is initialised once, here, which keeps its button listener from being added
            // twice.
            itemCtrl.Init();
            // Every row feeds the same handler, which passes the clicked type on to
            // EventOnItemObtainSourceButtonClick.
            itemCtrl.EventOnItemClick += OnItemObtainSourceListItemClick;
            m_itemList.Add(itemCtrl);
            return itemCtrl;
        }

        protected void OnItemObtainSourceListItemClick(ItemObtainSourceType srcType)
        {
            // With no subscribers, a row click is dropped.
            if (EventOnItemObtainSourceButtonClick != null)
                EventOnItemObtainSourceButtonClick(srcType);
        }
    }
}
