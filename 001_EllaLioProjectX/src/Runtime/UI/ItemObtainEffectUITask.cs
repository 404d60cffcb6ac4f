/*
 * Runs the item-obtain UI as a task that feeds queued items to ItemObtainEffectUIController. Items
 * enter static lists through ShowItemObtainEffectUITask, which accepts them only while the task is
 * running. On each tick with items waiting and no pipeline running, the task starts its update
 * pipeline. The pipeline loads the icon resources named in CollectAllDynamicResForLoad and then
 * calls UpdateView, which passes the items to the controller and drops them from the lists. The
 * item count taken when resources are collected limits how many items UpdateView uses, so items
 * added during loading wait for the next pass.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemObtainEffectUITask : UITaskBase
    {
        public static void ShowItemObtainEffectUITask(StoreItemType storeItemType, int itemID,
Action filledEvent = null)
        {
            var task = UIManager.Instance.FindUITaskWithName(TaskName);
            // When the task is not running the call does nothing and the item is not queued; when
            // it is, the filled-event parameter is set to this caller's value, null included.
            if (task != null && task.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (task.CurrentIntent != null && task.CurrentIntent is UIIntentCustom)
                {
                    var intent = task.CurrentIntent as UIIntentCustom;
                    intent.SetParam(FilledEventParam, filledEvent);
                }

                m_itemTypeList.Add(storeItemType);
                m_itemIDList.Add(itemID);
            }
        }

        public void BringLayerToTop()
        {
            if (MainLayer != null &&
                MainLayer.State == EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushes the first layer back onto the scene stack if it has left it, before the base
            // resume runs.
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }

            return base.OnResume(intent, onPipelineEnd);
        }


        protected override void OnTick()
        {
            if (m_mainCtrl == null)
            {
                return;
            }

            // Updated before the early return, so the controller's clear time follows the player's
            // location even while nothing is pending.
            m_mainCtrl.m_isInSpace = PlayerIsInSpace;
            // base.OnTick is reached only on ticks that start a pipeline.
            if (m_currPipeLineCtx.m_isRuning ||
                m_itemTypeList.Count == 0)
            {
                return;
            }

            StartUpdatePipeLine();

            base.OnTick();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The controller at index 0 and the data at index 1 follow the order of
            // m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ItemObtainEffectUIController;
                m_mainCtrl.InitCtrollerData(m_uiCtrlArray[1] as ItemObtainEffectUIData);
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return m_itemTypeList.Count > 0;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPaths = new List<string>();
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPaths);
            // Snapshot of the queue length; for example, with 3 items collected here and 2 more
            // added during loading, UpdateView uses 3 and the other 2 start a new pipeline on a
            // later tick.
            m_collectedItemCount = m_itemTypeList.Count;
            for (int i = 0; i < m_collectedItemCount; i++)
            {
                resPaths.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(m_itemTypeList[i], m_itemIDList[i]));
            }

            return resPaths;
        }

        protected override void UpdateView()
        {
            var uiIntent = m_currIntent as UIIntentCustom;
            object filledEvent;
            // Copies the filled event from the intent to the controller if the intent carries one.
            if (uiIntent != null && uiIntent.TryGetParam(FilledEventParam, out filledEvent))
            {
                m_mainCtrl.m_filledEvent = filledEvent as Action;
            }

            int count = Math.Min(m_collectedItemCount, m_itemTypeList.Count);
            for (int i = 0; i < count; i++)
            {
                m_mainCtrl.AddItemObtainEffectData(PlayerIsInSpace,m_itemTypeList[i], m_itemIDList[i],m_dynamicResCacheDict);
            }

            // Removed after use so the same items are not added again on the next pass.
            m_itemTypeList.RemoveRange(0, count);
            m_itemIDList.RemoveRange(0, count);
            m_collectedItemCount = 0;
            
        }


        /// <summary>
        /// Declares one UI layer and two controllers, both attached at the prefab root; the second
        /// holds the timing data.
        /// </summary>
        public ItemObtainEffectUITask(string name) : base(name)
        {
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "ItemObtainEffectUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemObtainEffectUIPrefab.prefab",
                    m_isUILayer = true
                }
            };

            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "ItemObtainEffectUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemObtainEffectUIController"),
                    m_ctrlName = "ItemObtainEffectUIController"
                },
                new UIControllerDesc()
                {
                    m_attachLayerName = "ItemObtainEffectUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemObtainEffectUIData"),
                    m_ctrlName = "ItemObtainEffectUIData"
                }
            };
        }

        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;


        public ProjectXPlayerContext PlayerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;

        /// <summary>
        /// Read on every tick and for every item added in UpdateView.
        /// </summary>
        bool PlayerIsInSpace => PlayerCtx.GetLBCharacter().IsInSpace();

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Static, so the queued items are shared by all instances of the task; the two lists are
        /// paired by index.
        /// </summary>
        static List<StoreItemType> m_itemTypeList = new List<StoreItemType>();
        static List<int> m_itemIDList = new List<int>();

        ItemObtainEffectUIController m_mainCtrl;
        private int m_collectedItemCount;

        public const string TaskName = "ItemObtainEffectUITask";
        const string FilledEventParam = "filledEvent";
    }
}
