/*
 * Drives a 3D crack-box background: one non-UI scene layer holding one CrackBGController, whose
 * animation state is picked from the task mode and from pipeline update masks. Callers use
 * UpdateCrackBG, which writes the box prefab path, a show-animation flag and the target mode into
 * the current intent, sets masks and starts the update pipeline. The overrides feed that pipeline:
 * UpdateDataCache turns intent params into masks, the dynamic-resource overrides name the box
 * prefab to load, and UpdateView reads the masks to rebuild the model and set the controller
 * state. Controller animation-end events are re-raised as this task's own events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CrackBGTask : UITaskBase
    {
        /// <summary>
        /// Intent parameter keys: UpdateCrackBG writes both and UpdateDataCache reads both.
        /// </summary>
        public static string ParamKey_CrackBoxResPath = "CrackBoxResPath";
		public static string ParamKey_IsShowPlatAnimation = "IsShowPlatAnimation";
		
		/// <summary>
		/// UpdateCrackBG sets one of these as the intent's TargetMode, and UpdateView switches on
		/// m_currMode; a mode matching no case leaves the controller state unchanged.
		/// </summary>
		public const string BGTaskMode_NoBox = "NoCrackBox";
        public const string BGTaskMode_Cracking = "Cracking";
    	public const string BGTaskMode_Cracked = "Cracked";
        public const string BGTaskMode_WaitForCrack = "WaitForCracked";

		/// <summary>
		/// Each value is cast to int and used as a mask index in the current pipeline context, so
		/// BoxModelChanged is 0, IsShowAnimation 1 and PlatAnimationInit 2.
		/// </summary>
		protected enum PipeLineStateMaskType
        {
            BoxModelChanged = 0,
            IsShowAnimation,
            PlatAnimationInit,
        }
        
        /// <summary>
        /// Assigned once in InitAllUIControllers; UpdateView and StartOpenBoxAnimation use it
        /// without a null check, so they need the controllers initialised first.
        /// </summary>
        CrackBGController m_mainCtrl;
        /// <summary>
        /// Box prefab path last applied; UpdateDataCache compares the intent path against it to
        /// decide whether the model must be rebuilt.
        /// </summary>
        protected string m_currCrackBoxResPath;

        public event Action EventOnPlatformMoveEnd;

		public event Action EventOnStartCrackEnd;
		
        public event Action EventOnEmptyToWaitEnd;
        
        public event Action EventOnCrackBoxOpenAnimationEnd;

        /// <summary>
        /// Exactly one 3D layer; InitLayerStateOnLoadAllResCompleted pushes element 0.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "CrackUI3DBGLayer", 
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/DecipheringSource_ABS/Deciphering_Pfb.prefab", 
				m_isUILayer = false
            },
        };

        /// <summary>
        /// One controller at the layer root; InitAllUIControllers casts element 0 to
        /// CrackBGController.
        /// </summary>
        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "CrackUI3DBGLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CrackBGController"),
                m_ctrlName = "CrackBGController",
            },
		};
  
        public CrackBGTask(string name) 
            : base(name)
        {
        }
		
		/// <summary>
		/// Requires the current intent to be a UIIntentCustom, since the cast result is used
		/// without a null check.
		/// </summary>
		public void UpdateCrackBG(
            string modelResPath,
            string taskMode,
            bool isNew = false,
            bool isFristCracked = false)
		{
            UIIntentCustom uiIntentCustom = m_currIntent as UIIntentCustom;
            uiIntentCustom.SetParam(ParamKey_CrackBoxResPath, modelResPath);
            uiIntentCustom.SetParam(ParamKey_IsShowPlatAnimation, isFristCracked);
            uiIntentCustom.TargetMode = taskMode;

            // isNew wins over isFristCracked here, but the flag is still stored as a param, so
            // UpdateDataCache can enable IsShowAnimation anyway. For example, isNew=false,
            // isFristCracked=true with mode Cracking makes UpdateView call SetCrackState(Cracking,
            // true); isNew=true gives StartCrack instead.
            if(isNew)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.PlatAnimationInit);
            }
            else if(isFristCracked)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowAnimation);
            }

            StartUpdatePipeLine(uiIntentCustom);
        }
		
		/// <summary>
		/// The end of this animation comes back through EventOnCrackBoxOpenAnimationEnd via
		/// OnCrackBoxOpenAnimationEnd.
		/// </summary>
		public void StartOpenBoxAnimation()
        {
            m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.OpenBox);
        }
		
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // NoBox is passed together with the other three mode names to the base mode registry.
            RegisterModesDefine(
                BGTaskMode_NoBox,
                new string[]
                {
                    BGTaskMode_WaitForCrack,
                    BGTaskMode_Cracking,
                    BGTaskMode_Cracked
                });
        }

        protected override void OnPause()
        {		
            // Clearing the path means that after pause any non-null path in the next
            // UpdateDataCache differs from it, so BoxModelChanged is set and the model is rebuilt
            // after Clear3DModel emptied it.
            m_currCrackBoxResPath = string.Empty;
            if (m_mainCtrl != null)
            {
                m_mainCtrl.StopSound();
                m_mainCtrl.Clear3DModel();
            }
			
			base.OnPause();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Start and resume both set a shadow distance of 40 for this 3D scene.
            GraphicSettingHelper.SetShadowDistance(40f);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GraphicSettingHelper.SetShadowDistance(40f);
            // Pushes the main layer again only if it has left the stack, so a resume never pushes
            // it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes every pipeline run re-read the intent params in
            // UpdateDataCache.
            return true;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;

            object param;
            // A missing key changes nothing; an explicit null clears the path and still forces a
            // rebuild, which hands the controller a null prefab.
            if(intent.TryGetParam(ParamKey_CrackBoxResPath, out param))
            {
                if(param != null)
                {
                    // A non-string value becomes null through the cast; if the current path is
                    // set, they differ, the mask is set and the path becomes null.
                    string curChaKeyBindSFXResPath = param as string;
                    if (m_currCrackBoxResPath != curChaKeyBindSFXResPath)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.BoxModelChanged);
                        m_currCrackBoxResPath = curChaKeyBindSFXResPath;
                    }
                }
                else
                {
                    m_currCrackBoxResPath = null;
                    EnablePipelineStateMask(PipeLineStateMaskType.BoxModelChanged);
                }
            }

            // The flag is read on every run, so a true value stored by UpdateCrackBG asks
            // UpdateView for the animated variant.
            if(intent.GetStructParam<bool>(ParamKey_IsShowPlatAnimation))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShowAnimation);
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // With no path, for example after a null param or a pause, no dynamic load is
            // requested.
            return !string.IsNullOrEmpty(m_currCrackBoxResPath);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> dynamicResVec = new List<string>();
            {
                if (!string.IsNullOrEmpty(m_currCrackBoxResPath))
                {
                    dynamicResVec.Add(m_currCrackBoxResPath);
                }
            }
            return dynamicResVec;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            // With no layer the method logs and returns without pushing anything.
            if (m_layerArray == null || m_layerArray.Length < 1)
            {
                Debug.LogError("CrackBGTask error: m_layerArray == null || m_layerArray.Length < 1");
                return;
            }

            SceneLayerBase layer = m_layerArray[0];
            if (layer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(layer);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Needs at least one controller per descriptor, because element 0 is cast and used
            // below.
            if (m_uiCtrlArray == null || m_uiCtrlArray.Length < m_uiCtrlDescArray.Length)
            {
                Debug.LogError("CrackBGTask InitAllUIControllers error: m_uiCtrlArray == null || m_uiCtrlArray.Length < m_uiCtrlDescArray.Length");
                return;
            }
            // The null check keeps the four subscriptions from being added twice; OnPause never
            // clears m_mainCtrl.
            if (m_mainCtrl == null)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CrackBGController;
                m_mainCtrl.EventOnPlatformMoveEnd += OnPlatformMoveEnd;
                m_mainCtrl.EventOnBoxOpenAnimationEnd += OnCrackBoxOpenAnimationEnd;
                m_mainCtrl.EventOnStartCrackEnd += OnStartCrackEnd;
                m_mainCtrl.EventOnEmptyToWaitEnd += OnEmptyToWaitEnd;
            }
			
        }

        protected override void UpdateView()
        {
            // Rebuilds only when the mask is set; obj stays null when the path is empty or the
            // prefab is missing from the dynamic cache.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.BoxModelChanged))
            {
                UnityEngine.GameObject obj = null;
                if (!string.IsNullOrEmpty(m_currCrackBoxResPath))
                {
                    UnityEngine.Object prefabObj;
                    if (m_dynamicResCacheDict.TryGetValue(m_currCrackBoxResPath, out prefabObj))
                    {
                        obj = prefabObj as UnityEngine.GameObject;
                    }
                }
                m_mainCtrl.InitWith3DModelPrefab(obj);
            }
			
			switch(m_currMode)
			{
				case BGTaskMode_NoBox:
				{
					m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.NoBox);
				}
				break;
				case BGTaskMode_Cracking:
				{
					// With PlatAnimationInit set, each mode plays its entry transition: Cracking
					// gives StartCrack, Cracked gives StandToCracked and WaitForCrack gives
					// EmptyToWait; otherwise the steady state is used, and the IsShowAnimation
					// mask is passed as the animation flag.
					if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PlatAnimationInit))
					{
						m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.StartCrack);
					}
					else
					{
						m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.Cracking, 
							IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowAnimation)
							);
					}
				}
				break;
				case BGTaskMode_Cracked:
				{
					if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PlatAnimationInit))
					{
						m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.StandToCracked);
					}
					else
					{
						m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.Cracked, 
							IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowAnimation)
							);
					}
				}
				break;
				case BGTaskMode_WaitForCrack:
				{
					if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PlatAnimationInit))
					{
						m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.EmptyToWait);
					}
					else
					{
						m_mainCtrl.SetCrackState(CrackBGController.PlatformAnimMode.WaitForCrack, 
							IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowAnimation)
							);
					}
				}
				break;
			}
        }

        /// <summary>
        /// Casts the enum to its int index in the current pipeline context's mask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Each relay forwards a controller event to this task's matching event; with no
        /// subscribers it does nothing.
        /// </summary>
        protected void OnPlatformMoveEnd()
        {
            if (EventOnPlatformMoveEnd != null)
            {
                EventOnPlatformMoveEnd();
            }
        }
		
		protected void OnStartCrackEnd()
        {
            if (EventOnStartCrackEnd != null)
            {
                EventOnStartCrackEnd();
            }
        }
		
		protected void OnEmptyToWaitEnd()
        {
            if (EventOnEmptyToWaitEnd != null)
            {
                EventOnEmptyToWaitEnd();
            }
        }

        protected void OnCrackBoxOpenAnimationEnd()
        {
            if (EventOnCrackBoxOpenAnimationEnd != null)
            {
                EventOnCrackBoxOpenAnimationEnd();
            }
        }

        /// <summary>
        /// Returns the layer and controller descriptor arrays declared above.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}
