/*
 * Shows a modal box listing items with required counts and lets the player confirm or cancel
 * spending them. ShowMsgBox packs the title, the item collection and three optional callbacks into
 * a custom intent and starts the task by name. Before the view is built, the task gathers an icon
 * resource path for each item. UpdateView pushes the layer, hands the title, items and loaded
 * resources to the main controller, and routes icon clicks to an item info popup. Confirm asks the
 * controller whether the items suffice: if not, it runs the lack-of-item callback and leaves the
 * box open; otherwise, like cancel, it clears the stored callbacks, closes the box, pauses the
 * task and then runs the chosen callback.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemConsumptionMsgBoxUITask : UITaskBase
    {
        /// <summary>
        /// Name used both to build the intent in ShowMsgBox and to construct this task, so the UI
        /// manager can match the two.
        /// </summary>
        public const string TaskName = "ItemConsumptionMsgBoxUITask";
        // customIntenet参数
        private const string TitleMsg = "TitleMsg";
        private const string Items = "Items";
        private const string OnLackOfItemTips = "OnLackOfItemTips";
        private const string OnMsgBoxConfirm = "OnMsgBoxConfirm";
        private const string OnMsgBoxCancelClick = "onMsgBoxCancelClick";

        public ItemConsumptionMsgBoxUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// Any of the three callbacks may be null, since every handler null-checks them, but items
        /// must be a real collection because resource collection iterates it unchecked. A null
        /// result from StartUITask is only logged.
        /// </summary>
        public static void ShowMsgBox(string title, ICollection<KeyValuePair<ILBItem, int>> items,
                                      Action onMsgBoxConfirm = null, Action onMsgBoxCancelClick = null, Action onLackOfItemTips = null)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName);
            intent.SetParam(TitleMsg, title);
            intent.SetParam(Items, items);
            intent.SetParam(OnLackOfItemTips, onLackOfItemTips);
            intent.SetParam(OnMsgBoxConfirm, onMsgBoxConfirm);
            intent.SetParam(OnMsgBoxCancelClick, onMsgBoxCancelClick);
            var task = UIManager.Instance.StartUITask(intent);
            if (task == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "ShowMsgBox failed!");
            }
        }

        #region UITaskBase override

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var list = new List<string>();
            // Shared item-icon resources are added only on the initial pipeline run; later runs
            // collect just the per-item icons.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(list);
            }
            // Direct cast, so the intent must be a UIIntentCustom carrying Items at this point.
            var items = ((UIIntentCustom)m_currIntent).GetClassParam<ICollection<KeyValuePair<ILBItem, int>>>(Items);
            foreach (var item in items)
            {
                var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.Key.GetItemType(), item.Key.GetConfigInfo<object>());
                // Null paths are skipped and duplicates dropped: two items sharing one icon path
                // contribute a single entry.
                if (resPath != null && !list.Contains(resPath))
                {
                    list.Add(resPath);
                }
            }
            return list;
        }

        protected override void OnStop()
        {
            // The controller is cleared before the base stop runs.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Index 0 is the ItemConsumptionMsgBoxUIController because it is listed first in
            // m_uiCtrlDescArray; reordering that array would break this lookup.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ItemConsumptionMsgBoxUIController;
                if (m_mainCtrl != null)
                {
                    // nameof passes the field's name as a string, which the listener lookup uses.
                    m_mainCtrl.SetButtonClickListener(nameof(m_mainCtrl.m_confirmButton), OnConfirmButtonClick);
                    m_mainCtrl.SetButtonClickListener(nameof(m_mainCtrl.m_cancelButton), OnCancelButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            // Pushing only when the layer is not already in the stack keeps repeated UpdateView
            // calls from pushing it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            UpdateMsgBoxInfo();
            // Each icon click opens the item info popup at the click position, with the current
            // intent and the "NoButton" option.
            m_mainCtrl.SetIconClickAction((item, pos) =>{
                ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, CurrentIntent, true, pos, "NoButton", ItemSimpleInfoUITask.PositionType.UseInput);
            });
        }
        #endregion

        private void UpdateMsgBoxInfo()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.UpdateMsgBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }
            string title = intent.GetClassParam<string>(TitleMsg);
            var items = intent.GetClassParam<ICollection<KeyValuePair<ILBItem, int>>>(Items);
            // The controller receives m_dynamicResCacheDict, which is how the icons gathered in
            // CollectAllDynamicResForLoad reach the slots.
            m_mainCtrl.OnShowMsgBoxStart(title, items, m_dynamicResCacheDict);
            m_mainCtrl.SetOpenState(true);
        }

        private bool CheckItemsIsEnough()
        {
            return m_mainCtrl.IsItemEnough();
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnConfirmButtonClick");
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable) return;
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "ItemConsumptionMsgBoxUITask.OnConfirmButtonClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }
            // When items fall short, the box stays open and its callbacks stay stored, so the
            // player can still cancel or try again.
            if (!CheckItemsIsEnough())
            {
                Action onLackOfItemTipsAction = intent.GetClassParam<Action>(OnLackOfItemTips);
                if (onLackOfItemTipsAction != null)
                {
                    onLackOfItemTipsAction();
                }
                return;
            }

            // The confirm callback is copied into a local first, because the next lines null out
            // every callback in the intent so none can run again from it.
            var onMsgBoxConfirm = intent.GetClassParam<Action>(OnMsgBoxConfirm);
            intent.SetParam(OnMsgBoxConfirm, null);
            intent.SetParam(OnMsgBoxCancelClick, null);
            intent.SetParam(OnLackOfItemTips, null);

            // The remaining steps run only in SetOpenState's completion callback: icon clicks are
            // detached, the task is paused, and only then is the confirm callback invoked.
            m_mainCtrl.SetOpenState(false, () =>
            {
                m_mainCtrl.SetIconClickAction(null);
                Pause();
                if (onMsgBoxConfirm != null)
                {
                    onMsgBoxConfirm();
                }
            });
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCancelButtonClick");
            if (!IsUIInputEnable) return;
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "ItemConsumptionMsgBoxUITask.onMsgBoxCancelClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }
            // Cancel mirrors confirm without the item check: take the cancel callback, clear all
            // three from the intent, then close, detach, pause and invoke.
            var onMsgBoxCancelClick = intent.GetClassParam<Action>(OnMsgBoxCancelClick);
            intent.SetParam(OnMsgBoxConfirm, null);
            intent.SetParam(OnMsgBoxCancelClick, null);
            intent.SetParam(OnLackOfItemTips, null);

            m_mainCtrl.SetOpenState(false, () =>
            {
                m_mainCtrl.SetIconClickAction(null);
                Pause();
                if (onMsgBoxCancelClick != null)
                {
                    onMsgBoxCancelClick();
                }
            });
        }

        private ItemConsumptionMsgBoxUIController m_mainCtrl;
        #region UITask层级及控制器配置

        /// <summary>
        /// A single UI layer, built from the prefab path below, holds the whole box.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "ItemConsumptionMsgBoxUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemConsumptionMsgBoxUIPrefab.prefab",
                m_isUILayer = true
            },

        };
        /// <summary>
        /// The main controller sits at the layer root and one ItemSlot at Slot0; the order here
        /// sets the index used in InitAllUIControllers.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "ItemConsumptionMsgBoxUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemConsumptionMsgBoxUIController"),
                m_ctrlName = "ItemConsumptionMsgBoxUIController"
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "ItemConsumptionMsgBoxUILayer",
                m_attachPath = "./DetailPanel/ItemGroup/Slot0",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemSlot"),
                m_ctrlName = "ItemSlot"
            },
        };
        #endregion

        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
