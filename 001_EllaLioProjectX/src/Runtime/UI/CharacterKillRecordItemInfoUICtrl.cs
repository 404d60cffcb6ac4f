/*
 * Fills one row of a kill-record list: the losing player's name, ship name, guild code, time, a
 * ship icon and a corner mark. Once fields are bound, OnBindFiledsCompleted creates an item-icon
 * prefab under ItemDummy and keeps its controller. UpdateItemInfo stores the record and picks one
 * of two fill methods by mode string. RegisterUIEvent connects the icon, the row and the share
 * button to three events that hand out the stored record. It must run after OnBindFiledsCompleted,
 * because it uses the icon controller created there.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class CharacterKillRecordItemInfoUICtrl : UIControllerBase
    {
        /// <summary>
        /// All three events pass m_currKillRecord, the record last given to UpdateItemInfo. A click
        /// before any update passes the field's default value.
        /// </summary>
        public event Action<KillRecordInfo> EventOnShipIconButtonClick;
        public event Action<KillRecordInfo> EventOnItemDetailButtonClick;
        public event Action<KillRecordInfo> EventOnSendLinkButtonClick;
        protected KillRecordInfo m_currKillRecord;
        public CommonItemIconUIController m_commonItemIconCtrl;
        public ScrollItemBaseUIController ScrollItemBaseUICtrl;
        /// <summary>
        /// UpdateItemInfo and the fill methods compare against the same text written as literals,
        /// so renaming a mode means changing both places.
        /// </summary>
        public const string KillMode = "Kill";
        public const string BeKillMode = "BeKilled";
        /// <summary>
        /// Wraps a guild code in brackets, for example "ABC" becomes "[ABC]". The fill methods use
        /// an identical inline literal rather than this constant.
        /// </summary>
        private const string GuildCodeFormat = "[{0}]";

        /// <summary>
        /// Both this button and ItemUIStateCtrl bind to "." (the row's own object), so a click
        /// anywhere on the row raises the item-detail event.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemDetailButton;
        [AutoBind("./ShareButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SendLinkButton;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemUIStateCtrl;
        [AutoBind("./UnionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text UnionNameText;
        [AutoBind("./ShipTypeText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text ShipTypeText;
        [AutoBind("./TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text TimeText;
        [AutoBind("./NameTextGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text NameText;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.GameObject ItemDummy;
        [AutoBind("./CornerMarkGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CornerState;

        public CharacterKillRecordItemInfoUICtrl()
        {
        }

        protected override void OnBindFiledsCompleted()
        {
            // Passing false to SetParent keeps the copy's local layout under ItemDummy instead of
            // preserving its world position.
            GameObject original = base.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            GameObject target = UnityEngine.Object.Instantiate<GameObject>(original);
            target.transform.SetParent(this.ItemDummy.transform, false);
            // Controllers are created before GetComponent so that the CommonItemIconUIController
            // read on the next line is already set up.
            PrefabControllerCreater.CreateAllControllers(target);
            this.m_commonItemIconCtrl = target.GetComponent<CommonItemIconUIController>();
            this.ScrollItemBaseUICtrl = base.GetComponent<ScrollItemBaseUIController>();
            // The base call comes last, after the icon controller and the scroll controller are
            // assigned.
            base.OnBindFiledsCompleted();
        }

        public void UpdateItemInfo(string mode, KillRecordInfo killRecordInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_currKillRecord = killRecordInfo;
            string currMode = mode;
            // With a null or unrecognised mode, the record is still stored for the click events
            // but no text, icon or state is changed.
            if (currMode != null)
            {
                if (!(currMode == "Kill"))
                {
                    if (currMode == "BeKilled")
                    {
                        this.UpdateItem4BeKillMode(killRecordInfo, resDict);
                    }
                }
                else
                {
                    this.UpdateItem4KillMode(killRecordInfo, resDict);
                }
            }
        }

        protected void UpdateItem4KillMode(KillRecordInfo killRecordInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Both modes display m_losserInfo, the side that lost the ship. Only the UI states
            // differ between the two modes.
            this.NameText.text = killRecordInfo.m_losserInfo.m_playerName;
            string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(EllaLio.ConfigData.StoreItemType.StoreItemType_Ship, killRecordInfo.m_losserInfo.m_shipId);
            string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
            this.ShipTypeText.text = stringInDefaultStringTable;
            // A null or empty guild code shows the string-table text for "not in a guild".
            // Otherwise the code is shown in brackets.
            string guildCodeText = string.IsNullOrEmpty(killRecordInfo.m_losserInfo.m_guildCodeName) ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild, new object[0]) : string.Format("[{0}]", killRecordInfo.m_losserInfo.m_guildCodeName);
            this.UnionNameText.text = guildCodeText;
            // The time is shown as year-month-day, then hours, minutes and seconds on a 24-hour
            // clock.
            this.TimeText.text = killRecordInfo.m_time.ToString("yyyy-MM-dd HH:mm:ss");
            object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(EllaLio.ConfigData.StoreItemType.StoreItemType_Ship, killRecordInfo.m_losserInfo.m_shipId);
            // The icon is built from the ship's config entry looked up by m_shipId, with resources
            // taken from resDict.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(EllaLio.ConfigData.StoreItemType.StoreItemType_Ship, itemConfigData, false, false, this.m_commonItemIconCtrl, resDict, -1, false);
            this.ItemUIStateCtrl.SetToUIStateExtra("Kill", false, true, null);
            // Kill mode always clears the corner mark, whatever the record's compensation status.
            this.CornerState.SetToUIStateExtra("Empty", false, true, null);
        }

        protected void UpdateItem4BeKillMode(KillRecordInfo killRecordInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.NameText.text = killRecordInfo.m_losserInfo.m_playerName;
            string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(EllaLio.ConfigData.StoreItemType.StoreItemType_Ship, killRecordInfo.m_losserInfo.m_shipId);
            string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
            this.ShipTypeText.text = stringInDefaultStringTable;
            string guildCodeText = string.IsNullOrEmpty(killRecordInfo.m_losserInfo.m_guildCodeName) ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild, new object[0]) : string.Format("[{0}]", killRecordInfo.m_losserInfo.m_guildCodeName);
            this.UnionNameText.text = guildCodeText;
            this.TimeText.text = killRecordInfo.m_time.ToString("yyyy-MM-dd HH:mm:ss");
            object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(EllaLio.ConfigData.StoreItemType.StoreItemType_Ship, killRecordInfo.m_losserInfo.m_shipId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(EllaLio.ConfigData.StoreItemType.StoreItemType_Ship, itemConfigData, false, false, this.m_commonItemIconCtrl, resDict, -1, false);
            // From here on this method differs from UpdateItem4KillMode: it uses the "BeKilled"
            // row state and a corner mark chosen by compensation status.
            this.ItemUIStateCtrl.SetToUIStateExtra("BeKilled", false, true, null);
            // NotStart shows "Empty", Ongoing shows "Underway" and Closed shows "Already". Any
            // other value leaves CornerState in its previous state.
            switch (killRecordInfo.m_compensationStatus)
            {
                case CompensationStatus.NotStart:
                    this.CornerState.SetToUIStateExtra("Empty", false, true, null);
                    break;

                case CompensationStatus.Ongoing:
                    this.CornerState.SetToUIStateExtra("Underway", false, true, null);
                    break;

                case CompensationStatus.Closed:
                    this.CornerState.SetToUIStateExtra("Already", false, true, null);
                    break;
            }
        }

        /// <summary>
        /// AddListener stacks handlers, so calling this more than once makes each click raise its
        /// event more than once.
        /// </summary>
        public void RegisterUIEvent()
        {
            // The icon's scroll controller is initialised first so that its click registration on
            // the next line has something to attach to.
            this.m_commonItemIconCtrl.ScrollItemCtrl.Init(this.m_commonItemIconCtrl, true);
            this.m_commonItemIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnShipIconButtonClick));
            this.ItemDetailButton.onClick.AddListener(new UnityAction(this.OnItemDetailButtonClick));
            this.SendLinkButton.onClick.AddListener(new UnityAction(this.OnSendLinkButtonClick));
        }

        /// <summary>
        /// The clicked controller argument is ignored. Subscribers receive the stored record
        /// instead.
        /// </summary>
        protected void OnShipIconButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnShipIconButtonClick != null)
            {
                this.EventOnShipIconButtonClick(this.m_currKillRecord);
            }
        }

        protected void OnItemDetailButtonClick()
        {
            if (this.EventOnItemDetailButtonClick != null)
            {
                this.EventOnItemDetailButtonClick(this.m_currKillRecord);
            }
        }

        protected void OnSendLinkButtonClick()
        {
            if (this.EventOnSendLinkButtonClick != null)
            {
                this.EventOnSendLinkButtonClick(this.m_currKillRecord);
            }
        }
    }
}
