/*
 * Runs the space station's 3D background scene as a UI task: it picks the lobby art prefab for its
 * single scene layer, pushes that layer onto the scene stack, and binds a scene controller and a
 * camera operation controller. Clicks reported by the camera controller play a building animation
 * and are then raised at most once per frame through EventOnStationBuildingClicked. A list of
 * function-open entries, built once before the manager starts the task, maps each system function
 * to a building unlock toggle. The list is refreshed on init or resume, and its unlock effects are
 * played after each view update. Static helpers let other code pause or resume this task by name.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityObject = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationBGTask : UITaskBase
    {
        /// <summary>
        /// Describes the one non-UI scene layer; its resource path starts empty and is filled in by
        /// CollectAllStaticResDescForLoad before loading.
        /// </summary>
        UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc()
            {
                m_layerName = "SpaceStationUI3DSceneLayer",
                m_layerResPath = string.Empty,
                m_isUILayer = false,
            }
        };

        /// <summary>
        /// Order matters: InitAllUIControllers casts the controller at index 0 to the scene
        /// controller, so the scene controller description must stay first.
        /// </summary>
        UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "SpaceStationUI3DSceneLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationUI3DSceneController"),
                m_ctrlName = "SpaceStationUI3DSceneController",               
            },

            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "SpaceStationUI3DSceneLayer",
                m_attachPath = "./CameraPlatformRoot",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationUICameraOperationController"),
                m_ctrlName = "SpaceStationUICameraOperationController",
            },
        };

        /// <summary>
        /// Set once in InitAllUIControllers; the building, input and unlock methods below
        /// dereference it without a null check, so they assume initialization has run.
        /// </summary>
        public SpaceStationUI3DSceneController m_spaceStationUI3DSceneCtrl = null;

        public event Action<SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType> EventOnStationBuildingClicked;

        /// <summary>
        /// Starts at int.MinValue so it can never equal Time.frameCount, which lets the first click
        /// through.
        /// </summary>
        private int m_pressedEventFrameIndex = int.MinValue;

        public const string TaskName = "SpaceStationBGTask";

        public SpaceStationBGTask(string name) : base(name)
        {

        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnResume(intent, onPipelineEnd);
        }
        protected override void OnStop()
        {
            UnRegisterUIControllerEvent();
            base.OnStop();
        }

        /// <summary>
        /// Writes the layer path before calling the base method, so the descriptions the base
        /// returns already carry the prefab chosen for the current station.
        /// </summary>
        protected override List<LayerDesc> CollectAllStaticResDescForLoad()
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // An empty lobby art name logs an error and falls back to a fixed indoor prefab
            // instead of leaving the path empty.
            if (string.IsNullOrEmpty(ctx.CurrClentSpaceStationContext.ResInfo.LobbyArtResName))
            {
                Debug.LogError("SpaceStationBGTask CollectAllStaticResDescForLoad error: CurrClentSpaceStationContext.ResInfo.LobbyArtResName is null");
                m_layerDescArray[0].m_layerResPath = "Assets/GameProject/RuntimeAssets/Scenes/N_Buildings/N_SpaceStationIndoor_001_ABS/N_SpaceStationIndoor_001_Pfb.prefab";
            }
            else
            {
                m_layerDescArray[0].m_layerResPath =
                CommonLogicUtil.GetSpaceStationArtResFullPath(
                    "Assets/GameProject/RuntimeAssets/Scenes/"
                   , ctx.CurrClentSpaceStationContext.ResInfo.LobbyArtResName);
            }
            return base.CollectAllStaticResDescForLoad();
        }

        /// <summary>
        /// Also called from UpdateView, so the InStack check keeps repeated calls from pushing the
        /// same layer twice.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if(m_layerArray == null ||
                m_layerArray.Length < 1)
            {
                Debug.LogError("SpaceStationBGTask error: m_layerArray == null || m_layerArray.Length < 1");
                return;
            }
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
        }
        /// <summary>
        /// The base call fills m_uiCtrlArray; the length check then guards the index 0 read against
        /// fewer controllers than the descriptions list.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if(m_uiCtrlArray == null || 
                m_uiCtrlArray.Length < m_uiCtrlDescArray.Length)
            {
                Debug.LogError("SpaceStationBGTask InitAllUIControllers error: m_uiCtrlArray == null || m_uiCtrlArray.Length < m_uiCtrlDescArray.Length");
                return;
            }
            // The cached field means the scene controller is looked up, and its prefab child
            // controllers created, only on the first initialization.
            if (m_spaceStationUI3DSceneCtrl == null)
            {
                m_spaceStationUI3DSceneCtrl = m_uiCtrlArray[0] as SpaceStationUI3DSceneController;
                PrefabControllerCreater.CreateAllControllers(m_spaceStationUI3DSceneCtrl.gameObject);
            }

            // Subscribes to the camera controller's click event; OnStop removes the same handler.
            RegisterUIControllerEvent();
            
        }             

        protected override void UpdateView()
        {
            InitLayerStateOnLoadAllResCompleted();
            // The function-open display is refreshed only on the first pipeline or on resume, not
            // on every view update.
            if (m_currPipeLineCtx.m_isInitPipeLine || 
                m_currPipeLineCtx.m_isTaskResume)
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_functionOpenStateDisplayInfos);
            }
        }

        /// <summary>
        /// Returns true only when the task was found and running and has now been paused, so a
        /// caller can tell whether a later ResumeStationBgTask is needed.
        /// </summary>
        public static bool PauseStationBgTask()
        {
            UITaskBase stationBgTask = UIManager.Instance.FindUITaskWithName(TaskName,true);
            if (stationBgTask != null && stationBgTask.State == Task.TaskState.Running)
            {
                stationBgTask.Pause();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resumes with a null intent and callback whenever the task exists, whatever its current
        /// state.
        /// </summary>
        public static void ResumeStationBgTask()
        {
            UITaskBase stationBgTask = UIManager.Instance.FindUITaskWithName(TaskName, true);
            if(stationBgTask != null)
            {
                stationBgTask.Resume(null, null);
            }
        }

        /// <summary>
        /// Turns UI input and camera rotation on or off together, so a disabled station can be
        /// neither clicked nor rotated.
        /// </summary>
        public void SetStationInputEnable(bool isEnable)
        {
            EnableUIInput(isEnable);
            m_spaceStationUI3DSceneCtrl.CameraOperationCtrl.CameraRotationEnable = isEnable;
        }

        public GameObject GetSpaceStationBuilding(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType type)
        {
            var buildingDesc = m_spaceStationUI3DSceneCtrl.GetSpaceStationBuildingDesc(type);
            if(buildingDesc != null)
            {
                return buildingDesc.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Projects the centre of the building's BoxCollider, moved from local to world space,
        /// through the main layer camera; the building and its BoxCollider must exist, since
        /// neither is null-checked.
        /// </summary>
        public Vector3 GetSpaceStateionBuildingScreenPos(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType type)
        {
            var buildingObj = GetSpaceStationBuilding(type);
            var box = buildingObj.GetComponent<BoxCollider>();
            var screenPoint = MainLayer.LayerCamera.WorldToScreenPoint(buildingObj.transform.TransformPoint(box.center));
            return screenPoint;
        }

        public void SetHeadQuarterQuestState(bool hasQuest2Accept, bool hasQuest2Complete)
        {
            if(m_spaceStationUI3DSceneCtrl != null)
            {
                m_spaceStationUI3DSceneCtrl.SetHeadQuarterQuestState(hasQuest2Accept, hasQuest2Complete);
            }
        }
        
        /// <summary>
        /// Clicks are dropped while UI input is off; otherwise the first Animator under the
        /// building gets the "Click" trigger before the click is forwarded.
        /// </summary>
        private void OnSpaceStationUI3DSceneObjectClick(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType objType)
        {
            if (IsUIInputEnable)
            {
                var building = m_spaceStationUI3DSceneCtrl.GetSpaceStationBuildingDesc(objType);
                var buildingObj = building.gameObject;
                var anim = buildingObj.GetComponentInChildren<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("Click");
                }

                OnBuildingClicked(objType);
                return;
            }
        }

        /// <summary>
        /// The frame check makes this run at most once per frame: if two clicks arrive in frame
        /// 120, the first stores 120 and raises the event, and the second finds 120 stored and
        /// returns.
        /// </summary>
        protected void OnBuildingClicked(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType)
        {

            if (!IsUIInputEnable)
            {
                return;
            }

            if (IsPressEventRaisedThisFrame())
            {
                return;
            }
            OnPressEventRaised();

            if (EventOnStationBuildingClicked != null)
            {                
                EventOnStationBuildingClicked(buildingType);
            }

        }
        private void RegisterUIControllerEvent()
        {
            m_spaceStationUI3DSceneCtrl.CameraOperationCtrl.EventOnSpaceStationUI3DSceneClick += OnSpaceStationUI3DSceneObjectClick;
        }

        private void UnRegisterUIControllerEvent()
        {
            m_spaceStationUI3DSceneCtrl.CameraOperationCtrl.EventOnSpaceStationUI3DSceneClick -= OnSpaceStationUI3DSceneObjectClick;
        }

        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos
          = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();

        /// <summary>
        /// Builds six entries, one per system function type, each pairing a building unlock toggle
        /// with an unlock action that unlocks the building and then calls onEnd when one is given.
        /// Called only from InitlizeBeforeManagerStartIt, so the list is filled once.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos()
        {
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_NpcShop,
                m_enableAction = EnableBuildingShop,
                m_unLockAction = delegate (Action onEnd) {
                    EnableBuildingShop(true);
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });

            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_Trade,
                m_enableAction = EnableBuildingBillboard,
                m_unLockAction = delegate (Action onEnd) {
                    EnableBuildingBillboard(true);
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });

            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_HeadQuarter,
                m_enableAction = EnableBuildingHeadQuarter,
                m_unLockAction = delegate (Action onEnd) {
                    EnableBuildingHeadQuarter(true);
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });

            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_Rank,
                m_enableAction = EnableBuildingRanking,
                m_unLockAction = delegate (Action onEnd) {
                    EnableBuildingRanking(true);
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });

            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_TradeCenter,
                m_enableAction = EnableBuildingTradingCenter,
                m_unLockAction = delegate (Action onEnd) {
                    EnableBuildingTradingCenter(true);
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });

            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_BlackMarket,
                m_enableAction = EnableBuildingBlackMarket,
                m_unLockAction = delegate (Action onEnd) {
                    EnableBuildingBlackMarket(true);
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });

        }

        /// <summary>
        /// Each Enable method forwards a fixed building type to the scene controller's unlock
        /// setter and needs m_spaceStationUI3DSceneCtrl to be assigned.
        /// </summary>
        public void EnableBuildingShop(bool enable)
        {
            m_spaceStationUI3DSceneCtrl.SetSpaceStationBuildingUnlock(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Shop, enable);
        }

        public void EnableBuildingBillboard(bool enable)
        {
            m_spaceStationUI3DSceneCtrl.SetSpaceStationBuildingUnlock(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Billboard, enable);
        }

        public void EnableBuildingHeadQuarter(bool enable)
        {
            m_spaceStationUI3DSceneCtrl.SetSpaceStationBuildingUnlock(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.HeadQuarter, enable);
        }

        public void EnableBuildingRanking(bool enable)
        {
            m_spaceStationUI3DSceneCtrl.SetSpaceStationBuildingUnlock(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Ranking, enable);
        }

        public void EnableBuildingTradingCenter(bool enable)
        {
            m_spaceStationUI3DSceneCtrl.SetSpaceStationBuildingUnlock(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.TradingCenter, enable);
        }

        public void EnableBuildingBlackMarket(bool enable)
        {
            m_spaceStationUI3DSceneCtrl.SetSpaceStationBuildingUnlock(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.BlackMarket, enable);
        }

        /// <summary>
        /// Fills the function-open list before the manager starts the task, so UpdateView and
        /// BuildUnlockCheck find it populated.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            InitFunctionOpenStateDisplayInfos();
        }

        /// <summary>
        /// Hands this task and the six entries to the utility that plays the unlock effects for
        /// newly opened functions.
        /// </summary>
        public void BuildUnlockCheck()
        {
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, m_functionOpenStateDisplayInfos);

        }


        /// <summary>
        /// Runs the unlock check after each view update, before the base clears the pipeline
        /// context.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            BuildUnlockCheck();
        }

        protected bool IsPressEventRaisedThisFrame()
        {
            return m_pressedEventFrameIndex == Time.frameCount;
        }

        public void OnPressEventRaised()
        {
            m_pressedEventFrameIndex = Time.frameCount;
        }

        /// <summary>
        /// Supplies the layer array to the base class; the same instance whose path
        /// CollectAllStaticResDescForLoad rewrites.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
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
