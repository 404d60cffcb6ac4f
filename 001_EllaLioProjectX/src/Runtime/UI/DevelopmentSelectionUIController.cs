/*
 * Drives a development-selection screen with two panels. The project panel holds six category
 * buttons. The detail panel shows the chosen project, up to five secondary nodes, up to six
 * tertiary nodes and a recycled scrolling list of application items. The class makes no selection
 * decisions itself: clicks become events carrying a category type, a change request, a node info
 * or an application info, and the caller answers by calling the Update*Area methods with fresh
 * data and a resource dictionary. OnBindFiledsCompleted must run before any update, because it
 * builds the fixed node controller lists and the item pool those methods index into.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace EllaLio.ProjectX.Runtime.UI {
  public sealed class DevelopmentSelectionUIController : UIControllerBase {
    /// <summary>
    /// Filled once in OnBindFiledsCompleted with exactly MaxSecondaryNodeCount controllers: the
    /// scene template at index 0 and clones after it. UpdateSecondaryArea addresses slots by
    /// position, so this list must be full before the first update.
    /// </summary>
    private readonly List<DevelopmentSecondaryNodeUIController> m_secondaryNodeUICtrls
      = new List<DevelopmentSecondaryNodeUIController>();
    private readonly List<DevelopmentTertiaryNodeUIController> m_tertiaryNodeUICtrls
      = new List<DevelopmentTertiaryNodeUIController>();
    /// <summary>
    /// Used both to fetch the item prefab from the asset container and to look up the matching pool
    /// in m_easyObjectPool, so the asset name and the pool name must be the same.
    /// </summary>
    public const string DevelopmentApplicationItem = "DevelopmentApplicationItem";

    public event Action<DevelopmentNodeType> EventOnProjectButtonClick;
    public event Action EventOnProjectChangeButtonClick;
    /// <summary>
    /// Raised with the NodeInfo held by whichever secondary or tertiary node was clicked, read at
    /// click time, so it reports what the most recent area update assigned to that slot.
    /// </summary>
    public event Action<ConfigDataDevelopmentNodeDescInfo> EventOnDetailPanelNodeClick;
    public event Action<ConfigDataDevelopmentProjectInfo> EventOnApplicationButtonClick;

    /// <summary>
    /// The two state names handed to node controllers for their selected and activated looks.
    /// </summary>
    private const string GameObjectStateShow = "Show";
    private const string GameObjectStateClose = "Close";
    /// <summary>
    /// Fixed slot counts; the update loops expect at most this many infos, since they pair info i
    /// with controller slot i.
    /// </summary>
    private const int MaxSecondaryNodeCount = 5;
    private const int MaxTertiaryNodeCount = 6;

    //循环列表管理
    private List<ConfigDataDevelopmentProjectInfo> m_applicationItemInfos;
    /// <summary>
    /// Parallel to m_applicationItemInfos: entry i says whether application item i is available;
    /// both are stored by UpdateQuaternaryArea and read when a cell is filled.
    /// </summary>
    private List<bool> m_applicationItemAvaliableList;
    /// <summary>
    /// Kept so cells filled later, while the list scrolls, can still resolve sprites from the same
    /// dictionary.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> m_dynamicResDic;

    [AutoBind("./ProjectPanel", AutoBindAttribute.InitState.NotInit)]
    public CommonUIStateController m_projectPanelStateCtrl;
    [AutoBind("./DetailPanel", AutoBindAttribute.InitState.NotInit)]
    public CommonUIStateController m_detailPanelStateCtrl;
    #region ProjectPanel
    [AutoBind("./ProjectPanel/ProjectGroup/ShipProjectButton", AutoBindAttribute.InitState.NotInit)]
    public ButtonEx m_shipProjectButton;
    [AutoBind("./ProjectPanel/ProjectGroup/WeaponsProjectButton", AutoBindAttribute.InitState.NotInit)]
    public ButtonEx m_weaponsProjectButton;
    [AutoBind("./ProjectPanel/ProjectGroup/DeviceProjectButton", AutoBindAttribute.InitState.NotInit)]
    public ButtonEx m_deviceProjectButton;
    [AutoBind("./ProjectPanel/ProjectGroup/AmmoProjectButton", AutoBindAttribute.InitState.NotInit)]
    public ButtonEx m_ammoProjectButton;
    [AutoBind("./ProjectPanel/ProjectGroup/ComponentProjectButton", AutoBindAttribute.InitState.NotInit)]
    public ButtonEx m_componentProjectButton;
    [AutoBind("./ProjectPanel/ProjectGroup/ChipProjectButton", AutoBindAttribute.InitState.NotInit)]
    public ButtonEx m_chipProjectButton;
    #endregion
    #region DetailPanel
    [AutoBind("./DetailPanel/LeftGroup/ProjectGroup/BgIconImage", AutoBindAttribute.InitState.NotInit)]
    public UnityEngine.UI.Image m_projectBgIconImage;
    [AutoBind("./DetailPanel/LeftGroup/ProjectGroup/PatternText", AutoBindAttribute.InitState.NotInit)]
    public UnityEngine.UI.Text m_projectNameText;
    [AutoBind("./DetailPanel/LeftGroup/ProjectGroup/PatternText/IconImage", AutoBindAttribute.InitState.NotInit)]
    public UnityEngine.UI.Image m_projectIconImage;
    [AutoBind("./DetailPanel/LeftGroup/ProjectGroup/CutButton", AutoBindAttribute.InitState.NotInit)]
    public ButtonEx m_projectChangeButton;
    [AutoBind("./DetailPanel/LeftGroup/SecondaryGroup/PatternTitleImage/PatternTitleText", AutoBindAttribute.InitState.NotInit)]
    public UnityEngine.UI.Text m_projectDescText;
    [AutoBind("./DetailPanel/LeftGroup/SecondaryGroup/Group", AutoBindAttribute.InitState.NotInit)]
    public Transform m_secondaryNodeGroupTf;
    [AutoBind("./DetailPanel/LeftGroup/SecondaryGroup/Group/SecondaryNode", AutoBindAttribute.InitState.NotInit)]
    public GameObject m_secondaryNodeGo;
    [AutoBind("./DetailPanel/LeftGroup/SecondaryGroup/NodeText", AutoBindAttribute.InitState.NotInit)]
    public UnityEngine.UI.Text m_secondaryNodeNameText;

    [AutoBind("./DetailPanel/LeftGroup/TertiaryGroup/Group", AutoBindAttribute.InitState.NotInit)]
    public Transform m_tertiaryNodeGroupTf;
    [AutoBind("./DetailPanel/LeftGroup/TertiaryGroup/Group/QualityPlane", AutoBindAttribute.InitState.NotInit)]
    public GameObject m_tertiaryNodeGo;
    [AutoBind("./DetailPanel/LeftGroup/TertiaryGroup/NodeText", AutoBindAttribute.InitState.NotInit)]
    public UnityEngine.UI.Text m_tertiaryNodeNameText;

    [AutoBind("./DetailPanel/RightGroup/FunctionGroup/Scroll View", AutoBindAttribute.InitState.NotInit)]
    public UnityEngine.UI.LoopVerticalScrollRect m_loopScrollRect;
    /// <summary>
    /// Same GameObject as the loop scroll rect; it also hosts the pool that supplies the list's
    /// cells.
    /// </summary>
    [AutoBind("./DetailPanel/RightGroup/FunctionGroup/Scroll View", AutoBindAttribute.InitState.NotInit)]
    public EasyObjectPool m_easyObjectPool;
    [AutoBind("./DetailPanel/RightGroup/FunctionGroup/Scroll View/Viewport/ItemRoot", AutoBindAttribute.InitState.NotInit)]
    public Transform m_applicationNodeRootTf;
    #endregion

    /// <summary>
    /// Wraps a single state change of the project panel's state controller in a parallel-mode
    /// process, passing immediateComplete and allowToRefreshSameState through unchanged.
    /// </summary>
    public UIProcess CreateProjectPanelProcess(string stateName, bool immediateComplete,
      bool allowToRefreshSameState) {
      return UIProcessFactory.CreateCommonUIStateEffectProcess(
        UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] {
          new UIPlayingEffectInfo(m_projectPanelStateCtrl, stateName,
           immediateComplete, allowToRefreshSameState)
        });
    }

    /// <summary>
    /// Same as the project panel process, but for the detail panel's state controller.
    /// </summary>
    public UIProcess CreateDetailPanelProcess(string stateName, bool immediateComplete,
      bool allowToRefreshSameState) {
      return UIProcessFactory.CreateCommonUIStateEffectProcess(
        UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] {
          new UIPlayingEffectInfo(m_detailPanelStateCtrl, stateName,
           immediateComplete, allowToRefreshSameState)
        });
    }

    /// <summary>
    /// Builds both icon paths under the fixed UI asset root and looks the sprites up in resDict;
    /// name and description text come from the default string table by key.
    /// </summary>
    public void UpdateProjectArea(ConfigDataDevelopmentNodeDescInfo projectNodeInfo, Dictionary<string, UnityEngine.Object> resDict) {
      string iconSpriteRes = CommonLogicUtil.GetIconSpriteResFullPath(
        "Assets/GameProject/RuntimeAssets/UI/", projectNodeInfo.BgIcon);
      m_projectBgIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconSpriteRes, true);
      m_projectNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(projectNodeInfo.NameStrKey);
      iconSpriteRes = CommonLogicUtil.GetIconSpriteResFullPath(
        "Assets/GameProject/RuntimeAssets/UI/", projectNodeInfo.NameIcon);
      m_projectIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconSpriteRes, true);
      m_projectDescText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(projectNodeInfo.DescStrKey);
    }

    public void UpdateSecondaryArea(List<ConfigDataDevelopmentNodeDescInfo> secondaryNodeInfos,
      ConfigDataDevelopmentNodeDescInfo selectedNodeInfo, Dictionary<string, UnityEngine.Object> resDict) {
      // The header shows the selected node's name, so selectedNodeInfo must not be null.
      m_secondaryNodeNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(selectedNodeInfo.NameStrKey);
      //设置节点显隐
      for (int i = 0; i < MaxSecondaryNodeCount; i++) {
        UnityUtil.SetGameObjectActive(
          m_secondaryNodeUICtrls[i].gameObject, i < secondaryNodeInfos.Count);
      }
      for (int i = 0; i < secondaryNodeInfos.Count; i++) {
        ConfigDataDevelopmentNodeDescInfo nodeInfo = secondaryNodeInfos[i];
        // Compared by reference, so selectedNodeInfo is highlighted only if it is the same object
        // as an entry in the list.
        string isSelectedStatus = (nodeInfo == selectedNodeInfo)
          ? GameObjectStateShow : GameObjectStateClose;
        // The mapping is inverted: an activated node gets Close and a node that is not activated
        // gets Show.
        string isActivatedStatus = nodeInfo.IsActivated
          ? GameObjectStateClose : GameObjectStateShow;
        m_secondaryNodeUICtrls[i].UpdateViewOnNode(nodeInfo, isSelectedStatus, isActivatedStatus, resDict);
      }
    }

    public void UpdateTertiaryArea(List<ConfigDataDevelopmentNodeDescInfo> tertiaryNodeInfos,
      ConfigDataDevelopmentNodeDescInfo selectedNodeInfo) {
      // Same pattern as the secondary area, but over six slots and with no resource dictionary
      // passed to the node controllers.
      m_tertiaryNodeNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(selectedNodeInfo.NameStrKey);
      //设置节点显隐
      for (int i = 0; i < MaxTertiaryNodeCount; i++) {
        UnityUtil.SetGameObjectActive(
          m_tertiaryNodeUICtrls[i].gameObject, i < tertiaryNodeInfos.Count);
      }
      for (int i = 0; i < tertiaryNodeInfos.Count; i++) {
        ConfigDataDevelopmentNodeDescInfo nodeInfo = tertiaryNodeInfos[i];
        string isSelectedStatus = nodeInfo == selectedNodeInfo
          ? GameObjectStateShow : GameObjectStateClose;
        string isActivatedStatus = (nodeInfo.IsActivated ? GameObjectStateClose : GameObjectStateShow);
        m_tertiaryNodeUICtrls[i].UpdateViewOnNode(nodeInfo, isSelectedStatus, isActivatedStatus);
      }
    }

    public void UpdateQuaternaryArea(List<ConfigDataDevelopmentProjectInfo> quaternaryNodeInfos,
       List<bool> nodeAvaliableList, Dictionary<string, UnityEngine.Object> resDict) {
      // Only the list references are stored, so later fills read whatever those lists contain at
      // that moment.
      m_applicationItemInfos = quaternaryNodeInfos;
      m_applicationItemAvaliableList = nodeAvaliableList;
      m_dynamicResDic = resDict;
      // Sets the item count, then refills the visible cells starting from item 0; each cell that
      // needs data goes through OnApplicationItemFill.
      m_loopScrollRect.totalCount = m_applicationItemInfos.Count;
      m_loopScrollRect.RefillCells(0);
    }

    protected override void OnBindFiledsCompleted() {
      AutoInitLocalizedString = true;
      base.OnBindFiledsCompleted();
      // Runs before the node loops below, which fetch node controller components from the template
      // objects.
      PrefabControllerCreater.CreateAllControllers(this.gameObject);
      SetButtonClickListener(nameof(m_shipProjectButton), OnShipProjectButtonClick);
      SetButtonClickListener(nameof(m_weaponsProjectButton), OnWeaponsProjectButtonClick);
      SetButtonClickListener(nameof(m_deviceProjectButton), OnDeviceProjectButtonClick);
      SetButtonClickListener(nameof(m_ammoProjectButton), OnAmmoProjectButtonClick);
      SetButtonClickListener(nameof(m_componentProjectButton), OnComponentProjectButtonClick);
      SetButtonClickListener(nameof(m_chipProjectButton), OnChipProjectButtonClick);
      SetButtonClickListener(nameof(m_projectChangeButton), OnProjectChangeButtonClick);
      //设置节点UI组件
      for (int i = 0; i < MaxSecondaryNodeCount; i++) {
        DevelopmentSecondaryNodeUIController ctrl = null;
        // Slot 0 reuses the template already in the hierarchy. The other slots are clones parented
        // under the group with worldPositionStays false, so they keep local layout values.
        if (i == 0) {
          ctrl = m_secondaryNodeGo.GetComponent<DevelopmentSecondaryNodeUIController>();
        }
        else {
          GameObject newGo = UnityEngine.Object.Instantiate(m_secondaryNodeGo, m_secondaryNodeGroupTf, false);
          ctrl = newGo.GetComponent<DevelopmentSecondaryNodeUIController>();
        }
        // ctrl is declared inside the loop, so each listener captures its own node and reads that
        // node's NodeInfo when clicked.
        ctrl.m_nodeClickButton.onClick.AddListener(() => {
          if (EventOnDetailPanelNodeClick != null) {
            EventOnDetailPanelNodeClick(ctrl.NodeInfo);
          }
        });
        m_secondaryNodeUICtrls.Add(ctrl);
      }
      for (int i = 0; i < MaxTertiaryNodeCount; i++) {
        DevelopmentTertiaryNodeUIController ctrl = null;
        if (i == 0) {
          ctrl = m_tertiaryNodeGo.GetComponent<DevelopmentTertiaryNodeUIController>();
        }
        else {
          GameObject newGo = UnityEngine.Object.Instantiate(m_tertiaryNodeGo, m_tertiaryNodeGroupTf, false);
          ctrl = newGo.GetComponent<DevelopmentTertiaryNodeUIController>();
        }
        ctrl.m_nodeClickButton.onClick.AddListener(() => {
          if (EventOnDetailPanelNodeClick != null) {
            EventOnDetailPanelNodeClick(ctrl.NodeInfo);
          }
        });
        m_tertiaryNodeUICtrls.Add(ctrl);
      }

      // 初始化循环列表管理
      UnityUtil.SetGameObjectActive(m_applicationNodeRootTf.gameObject, false);
      GameObject itemModel = this.GetAssetInContainer<GameObject>(DevelopmentApplicationItem);
      // 创建模板和动态物体
      GameObject go = GameObject.Instantiate(itemModel, m_applicationNodeRootTf, false);
      PrefabControllerCreater.CreateAllControllers(go);
      // The template clone becomes the prefab of the pool entry with the same name.
      PoolInfo poolInfo = m_easyObjectPool.GetPoolInfoByName(DevelopmentApplicationItem);
      poolInfo.prefab = go;
      // Subscribed before CreatePools, so every pooled object goes through
      // OnApplicationItemCreated.
      m_easyObjectPool.EventOnPoolObjectCreated += OnApplicationItemCreated;
      m_easyObjectPool.CreatePools();
    }

    /// <summary>
    /// Each category button raises EventOnProjectButtonClick with its own node type; the ctrl
    /// argument is not used.
    /// </summary>
    public void OnShipProjectButtonClick(UIControllerBase ctrl) {
      if (EventOnProjectButtonClick != null) {
        EventOnProjectButtonClick(DevelopmentNodeType.DevelopmentNodeType_Ship);
      }
    }

    private void OnWeaponsProjectButtonClick(UIControllerBase ctrl) {
      if (EventOnProjectButtonClick != null) {
        EventOnProjectButtonClick(DevelopmentNodeType.DevelopmentNodeType_Weapon);
      }
    }

    private void OnDeviceProjectButtonClick(UIControllerBase ctrl) {
      if (EventOnProjectButtonClick != null) {
        EventOnProjectButtonClick(DevelopmentNodeType.DevelopmentNodeType_Device);
      }
    }

    private void OnAmmoProjectButtonClick(UIControllerBase ctrl) {
      if (EventOnProjectButtonClick != null) {
        EventOnProjectButtonClick(DevelopmentNodeType.DevelopmentNodeType_Ammo);
      }
    }

    private void OnComponentProjectButtonClick(UIControllerBase ctrl) {
      if (EventOnProjectButtonClick != null) {
        EventOnProjectButtonClick(DevelopmentNodeType.DevelopmentNodeType_Component);
      }
    }

    public void OnChipProjectButtonClick(UIControllerBase ctrl) {
      if (EventOnProjectButtonClick != null) {
        EventOnProjectButtonClick(DevelopmentNodeType.DevelopmentNodeType_Chip);
      }
    }

    /// <summary>
    /// Raises EventOnProjectChangeButtonClick with no payload, leaving it to the listener to decide
    /// what to show next.
    /// </summary>
    private void OnProjectChangeButtonClick(UIControllerBase ctrl) {
      if (EventOnProjectChangeButtonClick != null) {
        EventOnProjectChangeButtonClick();
      }
    }

    /// <summary>
    /// Runs once per pooled item when the pool creates it. It initializes the item controller,
    /// relays apply clicks, initializes the scroll item and subscribes the fill handler, so
    /// recycled items need no further wiring.
    /// </summary>
    private void OnApplicationItemCreated(string poolName, GameObject item) {
      DevelopmentApplicationNodeUIController itemCtrl = item.GetComponent<DevelopmentApplicationNodeUIController>();
      itemCtrl.Init();
      itemCtrl.m_applyButton.onClick.AddListener(() => {
        if (EventOnApplicationButtonClick != null) {
          // NodeInfo is read at click time, so the event carries whatever the last fill assigned
          // to this recycled cell.
          EventOnApplicationButtonClick(itemCtrl.NodeInfo);
        }
      });
      //初始化滚动组件
      ScrollItemBaseUIController scrollItem = item.GetComponent<ScrollItemBaseUIController>();
      // The scroll item is tied to the application controller, so fill requests hand that
      // controller back to OnApplicationItemFill.
      scrollItem.Init(itemCtrl, false);
      scrollItem.EventOnUIItemNeedFill += OnApplicationItemFill;
    }

    /// <summary>
    /// ItemIndex picks the entry in both stored lists. Both lists must have at least as many
    /// entries as totalCount, and UpdateQuaternaryArea must have run before any fill.
    /// </summary>
    private void OnApplicationItemFill(UIControllerBase ctrl) {
      DevelopmentApplicationNodeUIController item = ctrl as DevelopmentApplicationNodeUIController;
      // The cell is activated before its view is updated from that entry, along with its
      // availability flag and the stored resource dictionary.
      UnityUtil.SetGameObjectActive(item.gameObject, true);
      int index = item.ItemIndex;
      item.UpdateViewOnNode(m_applicationItemInfos[index], m_applicationItemAvaliableList[index], m_dynamicResDic);
    }
  }
}
