/*
 * Shows one lost item from a kill record detail. On binding, it instantiates a common item icon
 * prefab under ItemDummy and creates that prefab's controllers. RegItemClickEvent sets up the icon
 * once and routes its clicks to a single replaceable handler that receives this row controller.
 * UpdateItemInfo fills the item name, the lost bind money, the icon and a corner mark state.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
  public class KillRecordDetaiLostItemInfoUICtrl : UIControllerBase
  {
    protected event Action<UIControllerBase> EventOnLostItemClick;

    protected override void OnBindFiledsCompleted()
    {
      // The icon is created before the base call, so m_commonItemCtrl already exists when the base
      // binding logic completes.
      GameObject asset = base.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
      GameObject commonItemObj = UnityEngine.Object.Instantiate<GameObject>(asset);
      commonItemObj.transform.SetParent(this.ItemDummy.transform, false);
      PrefabControllerCreater.CreateAllControllers(commonItemObj);
      this.m_commonItemCtrl = commonItemObj.GetComponent<CommonItemIconUIController>();
      base.OnBindFiledsCompleted();
    }

    public void RegItemClickEvent(Action<UIControllerBase> action)
    {
      // This flag makes the icon's Init and click registration run only on the first call, so
      // registering a handler again does not subscribe to the icon a second time.
      if (!this.m_isInitComplete)
      {
        this.m_isInitComplete = true;
        this.m_commonItemCtrl.Init(true);
        this.m_commonItemCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnLostItemClick));
      }
      // Assigning the action replaces any earlier handler, so only the most recently registered
      // action receives clicks.
      this.EventOnLostItemClick = null;
      this.EventOnLostItemClick = action;
    }

    public void UpdateItemInfo(LostItemInfo itemInfo, ItemCompensationStatus status, bool isShowCompensationInfo, Dictionary<string, UnityEngine.Object> resDict)
    {
      this.m_currItemInfo = itemInfo;
      string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.m_item.m_itemType, itemInfo.m_item.m_id);
      // When no name key is found, the text keeps whatever it showed before.
      if (!string.IsNullOrEmpty(itemNameStringKey))
      {
        this.ItemNameText.text = ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
      }
      // The lost bind money is shown with comma separators, for example 1234567 as 1,234,567.
      this.MoneyNumberText.text = StringFormatUtil.ConvertIntToCommaSeparatedNum(itemInfo.m_lostBindMoney, string.Empty);
      if (this.m_commonItemCtrl != null)
      {
        object configData = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_item.m_itemType, itemInfo.m_item.m_id);
        // The count is passed only for ammo types; every other type gets -1.
        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_item.m_itemType, configData, false, false, this.m_commonItemCtrl, resDict, (!this.IsShowItemCount(itemInfo.m_item.m_itemType)) ? -1 : itemInfo.m_item.m_count, false);
      }
      // Without compensation info the mark stays "Empty". With it: a finished compensation shows
      // "Already", an item from the ship store shows "Warehouse", an item of rank T1 with sub-rank
      // S1 shows "Class", and any other item shows "Empty".
      string stateName = "Empty";
      if (isShowCompensationInfo)
      {
        if (status == ItemCompensationStatus.CompensationDone)
        {
          stateName = "Already";
        }
        else if (itemInfo.m_isShipStoreItem)
        {
          stateName = "Warehouse";
        }
        else
        {
          object storeItemConfigData = LBStoreItem.GetStoreItemConfigData(itemInfo.m_item.m_id, itemInfo.m_item.m_itemType);
          RankType storeItemRank = LBStoreItem.GetStoreItemRank(storeItemConfigData);
          SubRankType storeItemSubRank = LBStoreItem.GetStoreItemSubRank(storeItemConfigData);
          stateName = "Empty";
          if (storeItemRank == RankType.RankType_T1 && storeItemSubRank == SubRankType.SubRankType_S1)
          {
            stateName = "Class";
          }
        }
      }
      this.CornerMarkState.SetToUIStateExtra(stateName, false, true, null);
    }

    protected bool IsShowItemCount(StoreItemType type)
    {
      // True for exactly three ammo item types: drone, missile and normal ammo.
      return type == StoreItemType.StoreItemType_DroneAmmo || type == StoreItemType.StoreItemType_MissileAmmo || type == StoreItemType.StoreItemType_NormalAmmo;
    }

    protected void OnLostItemClick(UIControllerBase uCtrl)
    {
      Action<UIControllerBase> eventOnLostItemClick = this.EventOnLostItemClick;
      if (eventOnLostItemClick != null)
      {
        // Passes this row rather than the icon controller that raised the click, so the handler
        // can read m_currItemInfo from it.
        eventOnLostItemClick(this);
      }
    }

    [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
    public GameObject ItemDummy;
    [AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
    public Text ItemNameText;
    [AutoBind("./MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
    public Text MoneyNumberText;
    [AutoBind("./CornerMarkImage", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController CornerMarkState;
    public bool m_isInitComplete;
    public LostItemInfo m_currItemInfo;
    public CommonItemIconUIController m_commonItemCtrl;
  }
}
