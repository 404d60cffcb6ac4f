/*
 * Opens the property-point clear panel, fills it from config and player data, and sends the clear
 * request when the player confirms. The constructor declares one UI layer prefab and one
 * controller attached to it. InitAllUIControllers takes that controller and subscribes to its
 * buttons. OnStart and OnResume mark an update flag that makes UpdateView play the show animation.
 * Cancel and a successful confirm both play the close animation and then pause the task.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
  public class CharacterClearPropertyPointsUITask : UITaskBase
  {
    public CharacterClearPropertyPointsUITask(string name)
      : base(name)
    {
      this.m_layerDescArray = new UITaskBase.LayerDesc[]
      {
        new UITaskBase.LayerDesc
        {
          m_layerName = "CharacterClearPropertyPointsPanelUILayer",
          m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterClearPropertyPointsPanel.prefab",
          m_isUILayer = true
        }
      };
      this.m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
      {
        new UITaskBase.UIControllerDesc
        {
          m_attachLayerName = "CharacterClearPropertyPointsPanelUILayer",
          m_attachPath = "./",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterClearPropertyPointsPanelUIController"),
          m_ctrlName = "CharacterClearPropertyPointsPanelUIController.cs"
        }
      };
    }

    protected override UITaskBase.LayerDesc[] LayerDescArray
    {
      get
      {
        return this.m_layerDescArray;
      }
    }

    protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
    {
      get
      {
        return this.m_uiCtrlDescArray;
      }
    }

    private ProjectXPlayerContext PlayerCtx
    {
      get
      {
        return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      }
    }

    /// <summary>
    /// Fetched from the player context on first use and cached, so later updates reuse the same
    /// logic block.
    /// </summary>
    private LogicBlockCharacterBasicPropertiesBase LbCharBasicProperties
    {
      get
      {
        if (this.m_lbCharBasicProperties == null)
        {
          this.m_lbCharBasicProperties = this.PlayerCtx.GetLBCharacterBasicProperties();
        }
        return this.m_lbCharBasicProperties;
      }
    }

    private LogicBlockCharacterSkillBase LbCharSkill
    {
      get
      {
        if (this.m_lbCharSkill == null)
        {
          this.m_lbCharSkill = this.PlayerCtx.GetLBCharacterSkill();
        }
        return this.m_lbCharSkill;
      }
    }

    protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
    {
      // The pipeline context is kept in a field because OnResume and UpdateView use it later;
      // OnResume therefore depends on OnStart having run first.
      this.m_currPipeLineCtx = base.GetPipeLineCtx();
      this.m_currPipeLineCtx.AddUpdateMask(this.m_initWindowFlagIndex);
      UIIntent intent2 = intent;
      Action<bool> onPipelineEnd2 = onPipelineEnd;
      return this.StartUpdatePipeLine(intent2, false, false, true, onPipelineEnd2);
    }

    protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
    {
      this.m_currPipeLineCtx.AddUpdateMask(this.m_initWindowFlagIndex);
      // The main layer is pushed back only when it is not already in the stack, so it is never
      // pushed twice.
      if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
      {
        SceneManager.Instance.PushLayer(this.MainLayer);
      }
      return base.OnResume(intent, onPipelineEnd);
    }

    public override void InitlizeBeforeManagerStartIt()
    {
      base.InitlizeBeforeManagerStartIt();
      base.RegisterModesDefine(CharacterClearPropertyPointsUITask.CharacterClearPropertyPointsUITaskMode_Normal, new string[0]);
    }

    protected override void InitAllUIControllers()
    {
      base.InitAllUIControllers();
      if (this.m_uiCtrlArray.Length > 0)
      {
        // Only the first controller is used; it is the single one declared in the constructor.
        this.m_mainCtrl = (this.m_uiCtrlArray[0] as CharacterClearPropertyPointsPanelUIController);
        this.m_mainCtrl.EventOnCancelButtonClick += new Action(this.OnCancelButtonClick);
        this.m_mainCtrl.EventOnConfirmButtonClick += new Action(this.OnConfirmButtonClick);
      }
    }

    protected override void UpdateView()
    {
      // Data is refreshed only in the Normal mode, while the animation check below runs whatever
      // the mode.
      if (this.m_currMode == CharacterClearPropertyPointsUITask.CharacterClearPropertyPointsUITaskMode_Normal)
      {
        // This configurable constant holds the item config id of the clearing item, and the same
        // id is used for both the owned-count lookup and the name lookup.
        int value = ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PropertiesClearItemConfigId).Value;
        int msstoreItemCountById = this.PlayerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, value);
        string nameStrKey = ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(value).NameStrKey;
        string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStrKey);
        this.m_mainCtrl.SetClearItemInfo(stringInDefaultStringTable, msstoreItemCountById);
        // The number of property points the clear would return comes from the basic-properties
        // logic block, and the bind money cost comes from the skill logic block.
        int returnPropertyPointAfterClearProperties = this.LbCharBasicProperties.GetReturnPropertyPointAfterClearProperties();
        this.m_mainCtrl.SetClearPropertyPointCount(returnPropertyPointAfterClearProperties);
        int totalBindMoneyCost = this.LbCharSkill.GetTotalBindMoneyCost();
        this.m_mainCtrl.SetClearRollbackSkillBindMoneyCost(totalBindMoneyCost);
      }
      // The show animation plays only when the init flag was added in OnStart or OnResume for this
      // pipeline.
      if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_initWindowFlagIndex))
      {
        base.PlayUIProcess(this.m_mainCtrl.CreatPanelAnimtionProcess(true, false, true), true, null, false);
      }
    }

    private void OnCancelButtonClick()
    {
      // The task pauses only after the close animation finishes.
      base.PlayUIProcess(this.m_mainCtrl.CreatPanelAnimtionProcess(false, false, true), true, delegate(UIProcess p, bool r)
      {
        this.Pause();
      }, false);
    }

    private void OnConfirmButtonClick()
    {
      // Ignores clicks while input is disabled, so a second click cannot send a second request
      // while one is pending.
      if (!base.IsUIInputEnable)
      {
        return;
      }
      base.EnableUIInput(false);
      CharBasicPropertiesClearReqNetTask charBasicPropertiesClearReqNetTask = new CharBasicPropertiesClearReqNetTask();
      charBasicPropertiesClearReqNetTask.EventOnStop += delegate(Task task)
      {
        // On a network error the handler returns without re-enabling input or changing the panel.
        if ((task as CharBasicPropertiesClearReqNetTask).IsNetworkError)
        {
          return;
        }
        int result = (task as CharBasicPropertiesClearReqNetTask).m_result;
        // A non-zero result is an error code: input is re-enabled so the player can try again, and
        // the code is shown in a tip window.
        if (result != 0)
        {
          base.EnableUIInput(true);
          TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
        }
        else
        {
          base.PlayUIProcess(this.m_mainCtrl.CreatPanelAnimtionProcess(false, false, true), true, delegate(UIProcess p, bool r)
          {
            this.Pause();
            // After the close animation, the character info task is found by name and told to
            // refresh so it shows the cleared properties.
            CharacterInfoUITask characterInfoUITask = UIManager.Instance.FindUITaskWithName(CharacterInfoUITask.TaskName, true) as CharacterInfoUITask;
            characterInfoUITask.RefreshCharacterPropertyInfo();
          }, false);
        }
      };
      charBasicPropertiesClearReqNetTask.Start(null, null);
    }

    private CharacterClearPropertyPointsPanelUIController m_mainCtrl;

    private UITaskBase.LayerDesc[] m_layerDescArray;

    private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

    private LogicBlockCharacterBasicPropertiesBase m_lbCharBasicProperties;

    private LogicBlockCharacterSkillBase m_lbCharSkill;

    /// <summary>
    /// Bit index added to the pipeline update mask in OnStart and OnResume and tested in UpdateView
    /// to decide whether to play the show animation.
    /// </summary>
    private int m_initWindowFlagIndex = 4;

    public const string TaskName = "CharacterClearPropertyPointsUITask";

    /// <summary>
    /// Compared by string value against m_currMode in UpdateView.
    /// </summary>
    public static string CharacterClearPropertyPointsUITaskMode_Normal = "CharacterClearPropertyPointsUITaskMode_Normal";
  }
}
