/*
 * Shows a hangar detail panel for the weapon, equipment or ammo of a ship slot group, hosting a
 * shared item-detail view and an item icon that it instantiates under dummy rects. After binding,
 * OnBindFiledsCompleted builds those children and hides everything; callers then fill the panel
 * through UpdateWeaponEquipInfo and animate it with ShowWeaponEquipDetailInfo. The short overload
 * reads ammo or item data from the slot group and forwards to the full overload. The full overload
 * wraps the data in a fake store item, fills the header through SetWeaponEquipSimpleInfo, then
 * either compares it with what the slot group holds or opens the tab last used for its category.
 * Tab changes and tech-button clicks from the detail view are re-raised through this controller's
 * own events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
  public class HangarShipWeaponEquipDetailInfoUIController :
    UIControllerBase
  {
    /// <summary>
    /// The last detail tab chosen for each category (weapon, ammo, equipment), reused when a
    /// non-compared view of that category opens; each starts on Properties.
    /// </summary>
    private CommonItemDetailInfoUIController.DetailInfoTabType m_weaponTab = CommonItemDetailInfoUIController.DetailInfoTabType.Properties;
    private CommonItemDetailInfoUIController.DetailInfoTabType m_ammoTab = CommonItemDetailInfoUIController.DetailInfoTabType.Properties;
    private CommonItemDetailInfoUIController.DetailInfoTabType m_equipTab = CommonItemDetailInfoUIController.DetailInfoTabType.Properties;
    /// <summary>
    /// Each AutoBind path is relative to this object; "./" binds the state controller on the panel
    /// root itself.
    /// </summary>
    [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController m_stateCtrl;
    [AutoBind("./Quality/QualityBgImage", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController m_subRankStateCtrl;
    [AutoBind("./ItemDetailInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform m_itemDetailInfoDummy;
    [AutoBind("./ItemPropertyRect", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform m_itemPropertyRect;
    [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform m_itemDummy;
    [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
    public Text TitleText;
    [AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
    public Text ItemNameText;
    [AutoBind("./Tech/TechImage", AutoBindAttribute.InitState.NotInit, false)]
    public Image TechImage;
    [AutoBind("./Quality/QualityImage", AutoBindAttribute.InitState.NotInit, false)]
    public Image QualityImage;
    /// <summary>
    /// Prefab names looked up with GetAssetInContainer in OnBindFiledsCompleted, so both assets
    /// must be present in the container.
    /// </summary>
    private string m_itemDetailAssetName = "CommonItemDetailInfoPrefab";
    private string m_itemAssetName = "CommonItemUIPrefab";
    /// <summary>
    /// ShowWeaponEquipDetailInfo passes these panel state names as literals, so a rename must be
    /// made in both places.
    /// </summary>
    private const string UIStateName_Close = "PanelClose";
    private const string UIStateName_Open = "PanelOpen";
    /// <summary>
    /// Only one of these flags is set at a time, and only by a non-compared update, telling
    /// OnDetailInfoUITabChanged which remembered tab to overwrite; each is cleared after that first
    /// tab change.
    /// </summary>
    private bool m_isEquipDetail;
    private bool m_isWeaponDetail;
    private bool m_isAmmoDetail;
    private CommonItemDetailInfoUIController m_itemDetailInfoUICtrl;
    private CommonItemIconUIController m_itemIconUICtrl;
    /// <summary>
    /// Rebuilt on every full UpdateWeaponEquipInfo call with a count of 1, and handed to the detail
    /// view as the item to display.
    /// </summary>
    public FakeLBStoreItem m_SelectedLBItemFake;

    protected override void OnBindFiledsCompleted()
    {
      // Set before the base call, so the base binding step already sees localized strings enabled.
      this.AutoInitLocalizedString = true;
      base.OnBindFiledsCompleted();
      // Passing false to SetParent keeps the prefab's local layout under the dummy rect instead of
      // preserving its world position.
      GameObject itemDetailAsset = this.GetAssetInContainer(this.m_itemDetailAssetName) as GameObject;
      GameObject itemDetailObj = UnityEngine.Object.Instantiate(itemDetailAsset);
      itemDetailObj.transform.SetParent(this.m_itemDetailInfoDummy, false);
      // Controllers on the instance are created before GetComponent fetches the detail controller
      // below.
      PrefabControllerCreater.CreateAllControllers(itemDetailObj);
      GameObject itemAsset = this.GetAssetInContainer(this.m_itemAssetName) as GameObject;
      GameObject itemObj = UnityEngine.Object.Instantiate(itemAsset);
      itemObj.transform.SetParent(this.m_itemDummy, false);
      PrefabControllerCreater.CreateAllControllers(itemObj);
      this.m_itemDetailInfoUICtrl = itemDetailObj.GetComponent<CommonItemDetailInfoUIController>();
      this.m_itemIconUICtrl = itemObj.GetComponent<CommonItemIconUIController>();
      // The detail view starts inactive; the closing branch of ShowWeaponEquipDetailInfo only
      // animates when it is active.
      this.m_itemDetailInfoUICtrl.gameObject.SetActive(false);
      // Subscribed once here, so tab changes and tech clicks from the single detail instance
      // always reach this controller.
      this.m_itemDetailInfoUICtrl.EventOnDetailInfoUITabChanged += new Action<CommonItemDetailInfoUIController.DetailInfoTabType>(this.OnDetailInfoUITabChanged);
      this.m_itemDetailInfoUICtrl.EventOnGotoTechButtonClick += new Action<int>(this.OnGotoTechButtonClick);
      this.m_itemIconUICtrl.Init(false);
      // The whole panel stays hidden until ShowWeaponEquipDetailInfo plays an open state.
      this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds a serial process: opening plays PanelOpen and then the detail view's Show, while
    /// closing plays Close and then PanelClose. When closing with the detail view inactive, the
    /// returned process has no children.
    /// </summary>
    public UIProcess ShowWeaponEquipDetailInfo(
      bool isShow,
      bool immediateComplete,
      bool allowToRefreshSameState)
    {
      UIProcess uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
      if (isShow)
      {
        uiProcess.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_stateCtrl, "PanelOpen", immediateComplete, allowToRefreshSameState)));
        uiProcess.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_itemDetailInfoUICtrl.m_mainStateCtrl, "Show", immediateComplete, allowToRefreshSameState)));
      }
      else if (this.m_itemDetailInfoUICtrl.gameObject.activeSelf)
      {
        uiProcess.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_itemDetailInfoUICtrl.m_mainStateCtrl, "Close", immediateComplete, allowToRefreshSameState)));
        uiProcess.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_stateCtrl, "PanelClose", immediateComplete, allowToRefreshSameState)));
      }
      return uiProcess;
    }

    /// <summary>
    /// For ammo, the type and config come from the slot group's ammo and the item is treated as
    /// unbound and not freezing. Otherwise the slot's own item data is used.
    /// </summary>
    public void UpdateWeaponEquipInfo(
      LBStaticWeaponEquipSlotGroup slotGroup,
      bool isAmmo,
      Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
    {
      StoreItemType itemType;
      object confInfo;
      bool isBind;
      bool isFreezing;
      if (isAmmo)
      {
        int ammoConfId = slotGroup.GetAmmoConfId();
        itemType = slotGroup.GetAmmoType();
        confInfo = ClientStoreItemBaseHelper.GetItemConfigData(itemType, ammoConfId);
        isBind = false;
        isFreezing = false;
      }
      else
      {
        itemType = slotGroup.GetItemType();
        confInfo = slotGroup.GetConfInfo<object>();
        isBind = slotGroup.GetItemIsBind();
        isFreezing = slotGroup.GetItemIsFreezing();
      }
      // Passing isCompared as false means this route never shows a comparison; it opens the tab
      // remembered for the item's category.
      this.UpdateWeaponEquipInfo(slotGroup, itemType, confInfo, isBind, isFreezing, dynamicResCacheDict, false);
    }

    public void UpdateWeaponEquipInfo(
      LBStaticWeaponEquipSlotGroup slotGroup,
      StoreItemType itemType,
      object confInfo,
      bool isBind,
      bool isFreezing,
      Dictionary<string, UnityEngine.Object> dynamicResCacheDict,
      bool isCompared = true,
      bool isUseAnimScale = false)
    {
      // The previous fake item is replaced on every call, so later reads of m_SelectedLBItemFake
      // see only the latest item.
      this.m_SelectedLBItemFake = new FakeLBStoreItem(confInfo, itemType, isBind, isFreezing, 1);
      this.SetWeaponEquipSimpleInfo(slotGroup, this.m_SelectedLBItemFake, dynamicResCacheDict);
      // isUseAnimScale: the icon of the newly chosen item plays its scale tween from the start,
      // when its prefab carries one.
      TweenScale iconScaleTween = isUseAnimScale ? this.m_itemIconUICtrl.GetComponent<TweenScale>() : null;
      if (iconScaleTween != null)
      {
        iconScaleTween.ResetToBeginning();
        iconScaleTween.PlayForward();
      }
      // A comparison needs both the caller's request and something in the slot. A compared call on
      // an empty slot falls through to the plain view with tab None.
      if (isCompared && !slotGroup.IsGroupEmpty())
      {
        ILBItem comparedItem = null;
        // An ammo item is compared with the slot's current ammo, and any other type with the
        // slot's own item, so like is compared with like.
        if (itemType == StoreItemType.StoreItemType_DroneAmmo || itemType == StoreItemType.StoreItemType_MissileAmmo || itemType == StoreItemType.StoreItemType_NormalAmmo)
          comparedItem = new FakeLBItem(slotGroup.GetAmmoType(), ClientStoreItemBaseHelper.GetItemConfigData(slotGroup.GetAmmoType(), slotGroup.GetAmmoConfId()));
        else
          comparedItem = new FakeLBItem(slotGroup.GetItemType(), slotGroup.GetConfInfo<object>());
        // Passing tab None here leaves the tab choice to the detail view, and no category flag is
        // set, so a tab change made in compare mode is not remembered.
        this.m_itemDetailInfoUICtrl.UpdateItemDetailInfo(m_SelectedLBItemFake, dynamicResCacheDict, comparedItem, this.m_itemDetailInfoDummy, this.m_itemPropertyRect, false, CommonItemDetailInfoUIController.DetailInfoTabType.None, true);
      }
      else
      {
        // Stays None for a compared call on an empty slot, and for item types outside the switch
        // below.
        CommonItemDetailInfoUIController.DetailInfoTabType tabType = CommonItemDetailInfoUIController.DetailInfoTabType.None;
        if (!isCompared)
        {
          this.m_isAmmoDetail = false;
          this.m_isEquipDetail = false;
          this.m_isWeaponDetail = false;
          // Types not listed leave all three flags false, so a later tab change updates no
          // remembered tab but is still re-raised.
          switch (itemType)
          {
            case StoreItemType.StoreItemType_Weapon:
              this.m_isWeaponDetail = true;
              tabType = this.m_weaponTab;
              break;
            case StoreItemType.StoreItemType_Equip:
              this.m_isEquipDetail = true;
              tabType = this.m_equipTab;
              break;
            case StoreItemType.StoreItemType_NormalAmmo:
            case StoreItemType.StoreItemType_MissileAmmo:
            case StoreItemType.StoreItemType_DroneAmmo:
              this.m_isAmmoDetail = true;
              tabType = this.m_ammoTab;
              break;
          }
        }
        this.m_itemDetailInfoUICtrl.UpdateItemDetailInfo(m_SelectedLBItemFake, dynamicResCacheDict, null, this.m_itemDetailInfoDummy, this.m_itemPropertyRect, false, tabType, true);
      }
    }

    private void SetWeaponEquipSimpleInfo(
      LBStaticWeaponEquipSlotGroup slotGroup,
      FakeLBStoreItem item,
      Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
    {
      // The second argument is true for every non-weapon type, ammo and equipment alike.
      this.TitleText.text = StringFormatUtil.GetSlotTypeName(slotGroup.GetSlotType(), item.GetItemType() != StoreItemType.StoreItemType_Weapon);
      StoreItemType itemType = item.GetItemType();
      object configInfo = item.GetConfigInfo<object>();
      CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, configInfo, item.IsBind(), item.IsFreezing(), m_itemIconUICtrl, dynamicResCacheDict, -1, false);
      this.ItemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, configInfo));
      RankType itemRankLevel = ClientStoreItemBaseHelper.GetItemRankLevel(configInfo);
      // The parent of TechImage is toggled so the whole rank badge hides when the config has no
      // rank.
      if (itemRankLevel == RankType.RankType_None)
      {
        this.TechImage.transform.parent.gameObject.SetActive(false);
      }
      else
      {
        this.TechImage.transform.parent.gameObject.SetActive(true);
        this.TechImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(itemRankLevel), true);
      }
      SubRankType itemSubRankLevel = ClientStoreItemBaseHelper.GetItemSubRankLevel(configInfo);
      if (itemSubRankLevel == SubRankType.SubRankType_None)
      {
        this.QualityImage.transform.parent.gameObject.SetActive(false);
      }
      else
      {
        this.QualityImage.transform.parent.gameObject.SetActive(true);
        string subRankLevelResFullPathWithOutShadow = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(itemSubRankLevel);
        this.QualityImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, subRankLevelResFullPathWithOutShadow, true);
        // The sub-rank enum value's name is used as the UI state name, so the state controller
        // needs a state for each sub-rank shown.
        this.m_subRankStateCtrl.SetToUIStateExtra(itemSubRankLevel.ToString(), false, true, (Action<CommonUIStateController, string, UnityEngine.Object>) null);
      }
    }

    /// <summary>
    /// For example, after a weapon is shown without comparison and the user picks another tab,
    /// m_weaponTab takes that tab and the weapon flag clears, so only the first change after each
    /// update is stored.
    /// </summary>
    private void OnDetailInfoUITabChanged(
      CommonItemDetailInfoUIController.DetailInfoTabType tabType)
    {
      if (this.m_isEquipDetail)
      {
        this.m_equipTab = tabType;
        this.m_isEquipDetail = false;
      }
      else if (this.m_isWeaponDetail)
      {
        this.m_weaponTab = tabType;
        this.m_isWeaponDetail = false;
      }
      else if (this.m_isAmmoDetail)
      {
        this.m_ammoTab = tabType;
        this.m_isAmmoDetail = false;
      }
      // Re-raised without the tab value, so subscribers learn only that a change happened.
      if (this.EventOnDetailInfoUITabChanged == null)
        return;
      this.EventOnDetailInfoUITabChanged();
    }

    /// <summary>
    /// Forwards the tech id from the detail view unchanged; nothing is raised when no one has
    /// subscribed.
    /// </summary>
    private void OnGotoTechButtonClick(int techId)
    {
      if (this.EventOnGotoTechButtonClick == null)
        return;
      this.EventOnGotoTechButtonClick(techId);
    }

    public event Action EventOnDetailInfoUITabChanged;

    public event Action<int> EventOnGotoTechButtonClick;
  }
}
