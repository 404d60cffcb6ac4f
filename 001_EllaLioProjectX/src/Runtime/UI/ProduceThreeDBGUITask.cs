/*
 * Shows a 3D production-workshop background behind a produce panel, in either a self mode or a
 * guild mode that picks index 0 or 1 of the layer, controller and layer-instance arrays.
 * StartProduce3DBackgroundUITask packs the line state, blueprint id and mode into a
 * UIIntentCustom. UpdateDataCache unpacks them and resolves an icon path from config data. The
 * static and dynamic resource hooks then load only the active mode's background layer, console
 * model and icon. InitAllUIControllers hands the model to the mode's controller, and UpdateView
 * pushes state, icon and ship flag to it. m_isGuildMode must be set before resources load, since
 * every index choice reads it.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Scene;
using UnityEngine.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceThreeDBGUITask : UITaskBase
    {
        /// <summary>
        /// Selects index 1 (guild) or 0 (self) in every array lookup. It is read from the
        /// PanelUIMode intent parameter on resume and in UpdateDataCache.
        /// </summary>
        private bool m_isGuildMode;
        private ProduceLineState m_currState;
        private int m_blueprintId;
        private Sprite m_iconSprite;
        private bool m_isProduceShip;
        /// <summary>
        /// Resolved in UpdateDataCache. When it is empty, CollectAllDynamicResForLoad adds no icon
        /// and UpdateView sets m_iconSprite to null.
        /// </summary>
        private string m_spritePath = string.Empty;
        /// <summary>
        /// Only the controller for the current mode is assigned in InitAllUIControllers, so a
        /// non-null value is what IsInitEnd4SelfProduce and IsInitEnd4GuildProduce report.
        /// </summary>
        private ProduceThreeDBGUIController m_selfProduceBGCtrl;
        private ProduceThreeDBGUIController m_guildProduceBGCtrl;
        /// <summary>
        /// Loaded as a dynamic resource and passed to the controller's InitModelView. The guild
        /// path below plays the same role in guild mode.
        /// </summary>
        private const string ProduceConsoleModelPath = "Assets/GameProject/RuntimeAssets/Scenes/Buildings/Manufacturing_workshop_ABS/Manufacturing_Workshop_Pfb.prefab";
        private const string ProduceConsoleModelPathForGuild = "Assets/GameProject/RuntimeAssets/Scenes/Buildings/Manufacturing_workshop_ABS/GuildManufacturing_Workshop_Pfb.prefab";
        /// <summary>
        /// The values stored under these keys are boxed and unboxed with exact casts in
        /// UpdateDataCache, so callers must store a ProduceLineState, an int and a bool
        /// respectively.
        /// </summary>
        private const string ParamsKey_ModelState = "3dModelState";
        private const string ParamsKey_BlueprintId = "BlueprintId";
        public const string ParamsKey_UIMode = "PanelUIMode";

        /// <summary>
        /// Index 0 is the self background and index 1 the guild one. CollectAllStaticResDescForLoad
        /// rewrites m_isLazyLoad and m_layerResPath on these entries each time it runs.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "Produce3DBGLayer",
                m_layerResPath = string.Empty,
                m_isUILayer = false
            },
            new LayerDesc
            {
                m_layerName = "GuildProduce3DBGLayer",
                m_layerResPath = string.Empty,
                m_isUILayer = false
            }
        };

        /// <summary>
        /// Parallel to m_layerDescArray by index. Both entries create the same controller type
        /// under the same name and differ only in the layer they attach to.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "Produce3DBGLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceThreeDBGUIController"),
                m_ctrlName = "ProduceThreeDBGUICtrl"
            },
            new UIControllerDesc
            {
                m_attachLayerName = "GuildProduce3DBGLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceThreeDBGUIController"),
                m_ctrlName = "ProduceThreeDBGUICtrl"
            }
        };
        
        public const string TaskName = "ProduceThreeDBGUITask";
        
        public ProduceThreeDBGUITask(string name)
            : base(name)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The same shadow distance is applied again in OnResume, so returning to the task
            // restores it.
            GraphicSettingHelper.SetShadowDistance(40.0f);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GraphicSettingHelper.SetShadowDistance(40.0f);
            // Reads the mode from the stored intent before MainLayer is used, so the layer pushed
            // below matches the mode.
            UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
            object paramsObj;
            if (intentCustom != null && intentCustom.TryGetParam(ParamsKey_UIMode, out paramsObj))
            {
                m_isGuildMode = (bool)paramsObj;
            }
            // Pushing only when the layer is not already in the stack keeps it from being pushed
            // twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            // Makes UpdateView skip Update3DBGInfo during this pipeline run, so a resume does not
            // resend state to the controller.
            m_currPipeLineCtx.m_isTaskResume = true;
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        public static ProduceThreeDBGUITask StartProduce3DBackgroundUITask(
            ProduceLineState state,
            int bluePrintId,
            bool isGuildMode,
            Action action)
        {
            UIIntentCustom intent = new UIIntentCustom(ProduceThreeDBGUITask.TaskName);
            intent.SetParam(ParamsKey_ModelState, state);
            intent.SetParam(ParamsKey_BlueprintId, bluePrintId);
            intent.SetParam(ParamsKey_UIMode, isGuildMode);
            // The as-cast yields null if the started task is not a ProduceThreeDBGUITask.
            return UIManager.Instance.StartUITask(intent, false, false, action) as ProduceThreeDBGUITask;
        }

        public void UpdateThreeDBGModelView(ProduceLineState state, int blueprintId)
        {
            // Does nothing before an intent exists. Otherwise it overwrites state and blueprint on
            // the stored intent and reruns the pipeline with a null intent, so UpdateDataCache
            // reads the new values while the mode stays unchanged.
            if (m_currIntent != null)
            {
                UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
                intentCustom.SetParam(ParamsKey_ModelState, state);
                intentCustom.SetParam(ParamsKey_BlueprintId, blueprintId);
                StartUpdatePipeLine(null, false, false, true);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Requires one created controller per descriptor before indexing 0 or 1 by mode.
            if (m_uiCtrlArray != null
                && m_uiCtrlArray.Length == m_uiCtrlDescArray.Length)
            {
                UnityEngine.Object assetObj;
                if (m_isGuildMode)
                {
                    m_guildProduceBGCtrl = m_uiCtrlArray[1] as ProduceThreeDBGUIController;
                    m_dynamicResCacheDict.TryGetValue(ProduceConsoleModelPathForGuild, out assetObj);
                }
                else
                {
                    m_selfProduceBGCtrl = m_uiCtrlArray[0] as ProduceThreeDBGUIController;
                    m_dynamicResCacheDict.TryGetValue(ProduceConsoleModelPath, out assetObj);
                }
                // MainCtrl returns the field just assigned. If the model path is missing from the
                // cache, assetObj is null and InitModelView receives null.
                MainCtrl.InitModelView(assetObj as GameObject);
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes every pipeline run re-read the intent parameters.
            return true;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
            if (intentCustom != null)
            {
                object paramsObj;
                // Only keys that are present overwrite fields. A missing key keeps the value from
                // the previous run.
                if (intentCustom.TryGetParam(ParamsKey_ModelState, out paramsObj))
                {
                    m_currState = (ProduceLineState)paramsObj;
                }
                if (intentCustom.TryGetParam(ParamsKey_BlueprintId, out paramsObj))
                {
                    m_blueprintId = (int)paramsObj;
                }
                if (intentCustom.TryGetParam(ParamsKey_UIMode, out paramsObj))
                {
                    m_isGuildMode = (bool)paramsObj;
                }
            }
            // A blueprint id of 0 means no product: the icon path is cleared and the ship flag is
            // reset.
            if (m_blueprintId != 0)
            {
                string itemIconResFullPath = string.Empty;
                if (m_isGuildMode)
                {
                    ConfigDataGuildProduceTempleteInfo guildProduceTempleteInfo =
                            ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(m_blueprintId);
                    if (guildProduceTempleteInfo != null)
                    {
                        // Ship products take their icon from the large ship icon folder via the
                        // space ship config. Every other category uses the generic store item icon
                        // path.
                        m_isProduceShip = guildProduceTempleteInfo.ProduceCategory == StoreItemType.StoreItemType_Ship;
                        if (m_isProduceShip)
                        {
                            ConfigDataSpaceShipInfo spaceShipInfo = 
                                ConfigDataLoader.GetConfigDataSpaceShipInfo(guildProduceTempleteInfo.ProductId);
                            itemIconResFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                                       "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/",
                                       spaceShipInfo.IconResPath);
                        }
                        else
                        {
                            itemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                                guildProduceTempleteInfo.ProduceCategory,
                                guildProduceTempleteInfo.ProductId);  
                        }
                    }
                }
                else
                {
                    // Self mode reads the produce blueprint table rather than the guild template
                    // table, but takes the same ship/other branch.
                    ConfigDataProduceBlueprintInfo produceBlueprintInfo =
                           ConfigDataLoader.GetConfigDataProduceBlueprintInfo(m_blueprintId);
                    if (produceBlueprintInfo != null)
                    {
                        m_isProduceShip = produceBlueprintInfo.ProductType == StoreItemType.StoreItemType_Ship;
                        if (m_isProduceShip)
                        {
                            ConfigDataSpaceShipInfo spaceShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(produceBlueprintInfo.ProductId);
                            itemIconResFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                                       "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/",
                                       spaceShipInfo.IconResPath);
                        }
                        else
                        {
                            itemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                                produceBlueprintInfo.ProductType, produceBlueprintInfo.ProductId);
                        }
                    }
                }
                // If the config lookup returned null, the path stays empty but m_isProduceShip
                // keeps its earlier value.
                m_spritePath = itemIconResFullPath;
            }
            else
            {
                m_spritePath = string.Empty;
                m_isProduceShip = false;
            }
        }

        protected override bool IsNeedLoadStaticRes()
        {
            // Static resources load only while the current mode's layer has not been created. A
            // null layer array always needs loading.
            if (m_layerArray != null)
            {
                if (m_isGuildMode)
                {
                    return m_layerArray[1] == null;
                }
                else
                {
                    return m_layerArray[0] == null;
                }
            }
            return true;
        }

        protected override List<LayerDesc> CollectAllStaticResDescForLoad()
        {
            // The inactive mode's layer is marked lazy so only the active background is loaded.
            // The guild background path is fixed.
            if (m_isGuildMode)
            {
                m_layerDescArray[0].m_isLazyLoad = true;
                m_layerDescArray[1].m_isLazyLoad = false;
                m_layerDescArray[1].m_layerResPath = "Assets/GameProject/RuntimeAssets/Scenes/N_Buildings/N_SpaceStationShowRoom_001_ABS/N_GuildManufacturing_Workshop_BG_Pfb.prefab";
            }
            else
            {
                m_layerDescArray[1].m_isLazyLoad = true;
                m_layerDescArray[0].m_isLazyLoad = false;
                ProjectXPlayerContext pxPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;                
                // The self background comes from the current space station's art path. When that
                // is empty, an error is logged and a default workshop background is used.
                if (string.IsNullOrEmpty(pxPlayerCtx.CurrClentSpaceStationContext.ResInfo.ProduceArtResPath))
                {
                    Debug.LogError("Produce3D BGUITask CollectAllStaticResDescForLoad error: CurrClentSpaceStationContext.ResInfo.ProduceArtResPath is null");
                    m_layerDescArray[0].m_layerResPath = "Assets/GameProject/RuntimeAssets/Scenes/Buildings/Manufacturing_workshop_ABS/N_Manufacturing_Workshop_BG_Pfb.prefab";
                }
                else
                {
                    m_layerDescArray[0].m_layerResPath = CommonLogicUtil.GetPrdouce3DBgArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/",
                                                                                                      pxPlayerCtx.CurrClentSpaceStationContext.ResInfo.ProduceArtResPath);               
                }
            }          
            // Exactly one descriptor is returned, the one for the current mode.
            List<LayerDesc> layerDescList = new List<LayerDesc>();
            if (m_isGuildMode)
            {
                layerDescList.Add(m_layerDescArray[1]);
            }
            else
            {
                layerDescList.Add(m_layerDescArray[0]);
            }
            return layerDescList;
        }
        
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            // The console model is always requested. The icon is added only when UpdateDataCache
            // produced a path.
            if (m_isGuildMode)
            {
                resPathList.Add(ProduceConsoleModelPathForGuild);
            }
            else
            {
                resPathList.Add(ProduceConsoleModelPath);
            }
            if (!string.IsNullOrEmpty(m_spritePath))
            {
                resPathList.Add(m_spritePath);
            }
            return resPathList;
        }

        protected override void UpdateView()
        {
            if (string.IsNullOrEmpty(m_spritePath))
            {
                m_iconSprite = null;
            }
            else
            {
                // The sprite is taken from the dynamic resource cache filled by the load of
                // CollectAllDynamicResForLoad's paths.
                m_iconSprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, m_spritePath, false);
            }
            // On resume, OnResume sets this flag, so the controller keeps its current display.
            if (!m_currPipeLineCtx.m_isTaskResume)
            {
                MainCtrl.Update3DBGInfo(m_currState, m_iconSprite, m_isProduceShip);
            }
        }

        public bool IsInitEnd4SelfProduce()
        {
            return m_selfProduceBGCtrl != null;
        }

        public bool IsInitEnd4GuildProduce()
        {
            return m_guildProduceBGCtrl != null;
        }

        protected override SceneLayerBase MainLayer
        {
            get
            {
                // Null until layers exist. Otherwise it is the layer for the current mode, which
                // OnResume pushes.
                return m_layerArray == null ? null : 
                      (m_isGuildMode ? m_layerArray[1] : m_layerArray[0]);
            }
        }

        public ProduceThreeDBGUIController MainCtrl
        {
            get
            {
                // Null when the controller for the current mode has not been initialized, for
                // example right after switching modes.
                return m_isGuildMode ? m_guildProduceBGCtrl : m_selfProduceBGCtrl;
            }           
        }

        public UIIntentCustom CurrIntent
        {
            get
            {
                // Null when the stored intent is not a UIIntentCustom.
                return m_currIntent as UIIntentCustom;
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                // The base class reads the layer and controller descriptors through these
                // overrides. Mutations made in CollectAllStaticResDescForLoad are therefore what
                // it sees.
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
