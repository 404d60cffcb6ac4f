/*
 * Shows one crack reward item. Once fields are bound, it builds the "RewardItem" prefab under
 * ItemDummy and routes that icon's clicks through this controller. UpdateItemInfo fills the icon,
 * hides the object and chooses a high or low state from the item's sub rank. ShowItem, called
 * directly or through CreateItemProcess, reveals the object by playing that state with a matching
 * sound. GetDelayTime reads the delay for the same state, so UpdateItemInfo must run before
 * ShowItem or GetDelayTime.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common.Client;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class CrackRewardItemUIController : UIControllerBase
    {
        private const string State_High = "ShowH";
        private const string State_Low = "ShowL";
        public int index = -1;

        private string m_state;
        public event Action<UIControllerBase> EventOnItemClick;

        private CommonItemIconUIController m_itemCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonDelayDesc DelayDesc;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemDummy;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The icon is built once per controller; later UpdateItemInfo calls reuse this same
            // instance.
            var itemPrefab = base.GetAssetInContainer<GameObject>("RewardItem");
            var item = UnityEngine.Object.Instantiate<GameObject>(itemPrefab);
            // Passing false keeps the prefab's local layout instead of its world position.
            item.transform.SetParent(this.ItemDummy, false);
            item.transform.SetAsLastSibling();

            PrefabControllerCreater.CreateAllControllers(item);

            this.m_itemCtrl = item.GetComponent<CommonItemIconUIController>();
            this.m_itemCtrl.Init(true);
            this.m_itemCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnItemClick));
        }

        public void UpdateItemInfo(StoreItemType itemType, object configInfo, bool isBind, Dictionary<string, UnityEngine.Object> resDict, int itemCount)
        {
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, configInfo, isBind, false, this.m_itemCtrl, resDict, itemCount, false);

            // The item stays hidden until ShowItem activates it.
            this.gameObject.SetActive(false);

            // Only an S5 sub rank gives "ShowH"; every other rank, including unknown ones, gives
            // "ShowL".
            this.m_state = ClientStoreItemBaseHelper.GetItemSubRankLevel(configInfo) == SubRankType.SubRankType_S5 ? CrackRewardItemUIController.State_High : CrackRewardItemUIController.State_Low;
        }

        /// <summary>
        /// ShowItem is the single executor, and mode defaults to Parallel.
        /// </summary>
        public UIProcess CreateItemProcess(bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateExecutorProcess(mode, new CustomUIProcess.UIProcessExecutor[]
            {
                new CustomUIProcess.UIProcessExecutor (this.ShowItem),
            });
        }

        public void ShowItem(Action<bool> onEnd)
        {
            base.gameObject.SetActive(true);
            // The end callback passes the state controller's result on, and is skipped when onEnd
            // is null.
            this.ItemStateCtrl.SetToUIStateExtra(this.m_state, false, true, delegate (bool res)
            {
                if (onEnd != null)
                {
                    onEnd(res);
                }
            });

            PlayLogicalSoundUtil.PlaySoundIndependently(this.m_state == CrackRewardItemUIController.State_High ? LogicalSoundResTableID.LogicalSoundResTableID_Crack_GetItemRare : LogicalSoundResTableID.LogicalSoundResTableID_Crack_GetItem, null, 1f);
        }

        public float GetDelayTime()
        {
            // The first DelayList entry whose StateName matches the current state wins.
            foreach (var desc in this.DelayDesc.DelayList)
            {
                if (desc.StateName == this.m_state)
                {
                    return desc.DelayTime;
                }
            }

            // If no entry matches, or UpdateItemInfo has not set a state yet, the delay is 0.
            return 0;
        }

        public void OnItemClick(UIControllerBase ctrl)
        {
            if (this.EventOnItemClick != null)
            {
                // Listeners receive this reward controller, not the inner icon controller that was
                // clicked.
                this.EventOnItemClick(this);
            }
        }
    }
}
