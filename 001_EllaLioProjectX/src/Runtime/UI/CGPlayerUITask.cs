/*
 * Plays a full-screen CG video as a UI task. StartPlayCG records a logic type, packs the video
 * sub-path and an end callback into an intent, and starts the task. OnStart unpacks them and
 * rebuilds a sub-path-to-bundle map from config, and UpdateView fades in, resolves the file path
 * and hands playback to the controller. When the video ends or is skipped by a double-click,
 * OnCGEnd fades out, waits 0.3 seconds, stops the task and then runs the caller's callback once.
 * StartPlayCG zeroes the volume, and OnStop calls SetVolumeToZero again with its first flag false.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.SDK;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CGPlayerUITask : UITaskBase
    {
        /// <summary>
        /// These are intent parameter keys written by StartPlayCG and read back in OnStart, so
        /// renaming either side alone loses the parameter.
        /// </summary>
        private static string CGResPath = "CGResPath";

        private static string EndAction = "EndAction";

        private static string TaskName = "CGPlayerUITask";

        /// <summary>
        /// Maps a video sub-path to its bundle name. It is refilled on every OnStart and consulted
        /// only outside the editor.
        /// </summary>
        private Dictionary<string, string> m_videoSubPath2BundleDict = new Dictionary<string, string>();
        /// <summary>
        /// Static, so it is shared by every instance and overwritten by each StartPlayCG call.
        /// </summary>
        private static CGPlayerUITask.CGLogicType curCGLogicType;
        public CGPlayerUITask(string name)
            : base(name)
        {
        }

        public static CGPlayerUITask StartPlayCG(string cgResPath, System.Action endAction, CGLogicType cgType = CGLogicType.None)
        {
            curCGLogicType = cgType;
            UIIntentCustom intent = new UIIntentCustom(TaskName);
            intent.SetParam(CGResPath, cgResPath);

            intent.SetParam(EndAction, endAction);
            // The cast yields null when the start fails; the error is only logged, the volume is
            // still zeroed, and the null is returned.
            CGPlayerUITask task = UIManager.Instance.StartUITask(intent, false, false) as CGPlayerUITask;
            if (task == null)
            {
                Debug.LogError("ShowCGPlayer  Fail");
            }
            GameManager.Instance.AudioManager.SetVolumeToZero(true, false, false,false);
            return task;
        }

        public void StopPlayCG()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.StopPlayCG();
            }
        }
        private static void PrintSDKLog()
        {
            switch (curCGLogicType)
            {
                case CGLogicType.Prelude:
                    SDKHelper.SDKDebug("26", string.Empty);
                    break;
                case CGLogicType.Chapter1:
                    SDKHelper.SDKDebug("36", string.Empty);
                    break;

                case CGLogicType.Chapter9:
                    break;

                case CGLogicType.None:
                    break;
            }
        }
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            // If the path is missing or not a string, m_CGResPath keeps its old value, which is
            // empty on a first start.
            if (intentCustom != null && intentCustom.TryGetParam(CGResPath, out object cgPath))
            {
                this.m_CGResPath = cgPath as string;
            }
            if (intentCustom != null && intentCustom.TryGetParam(EndAction, out object action))
            {
                this.m_endAction = action as System.Action;
                // Clears the callback from the intent so that only this task holds it from now on.
                intentCustom.SetParam(EndAction, null);
            }

            m_videoSubPath2BundleDict.Clear();
            Dictionary<int, ConfigDataVideoSubPathToBundleTable> videoSubPath2BundleDict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataVideoSubPathToBundleTable();
            foreach(KeyValuePair<int, ConfigDataVideoSubPathToBundleTable> kvp in videoSubPath2BundleDict)
            {
                // The indexer overwrites entries, so when two config rows share a sub-path the one
                // enumerated last wins.
                m_videoSubPath2BundleDict[kvp.Value.VideoSubPath] = kvp.Value.BundleName;
            }

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();

            GameManager.Instance.AudioManager.SetVolumeToZero(false,false,false,false);
        }
        protected override void OnTick()
        {
            base.OnTick();

            if (m_mainCtrl != null)
            {
                m_mainCtrl.Tick();
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only the first controller is used, and the descriptor array below declares exactly
            // one.
            if (this.m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CGPlayerUIController;
                if (m_mainCtrl != null)
                {
                    // The name string matches the controller's m_backGroundButton field. A single
                    // click only logs, while a double-click stops playback.
                    m_mainCtrl.SetButtonClickListener("m_backGroundButton", this.OnBackgrondButtoneClick);
                    m_mainCtrl.SetButtonDoubleClickListener("m_backGroundButton", this.OnBackgrondButtoneDoubleClick);
                }
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override void UpdateView()
        {
            ScreenFadeInOutUITask.StartManualFadeIn(0.5f);
            // On an emulator no video plays; OnCGEnd runs directly, so the fade-out, Stop and
            // caller callback still happen.
            if (UnityUtil.IsEmulator())
            {
                OnCGEnd();
            }
            else
            {
                Debug.Log("CGPlayerUITask::PlayCG SubPath: " + m_CGResPath);
                string cgFilePath = GetCRIResourcePath(m_CGResPath);
                Debug.Log("CGPlayerUITask::PlayCG Path: " + cgFilePath);
                // The task's OnCGEnd becomes the controller's end action, so either a natural end
                // or StopPlayCG reaches the fade-out path below.
                m_mainCtrl.PlayCG(cgFilePath, this.OnCGEnd, this.m_dynamicResCacheDict);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnableUIInput(true);
            // The main layer is pushed only when it is not already in the stack, so a repeated
            // resume does not push it twice.
            if (MainLayer.State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected string GetCRIResourcePath(string basePath)
        {
            string fullPath;
            // In the editor the file is read from the project's Assets folder under the configured
            // editor root, and the bundle map is bypassed.
            if (UnityEngine.Application.isEditor)
            {
                fullPath = string.Format("{0}/Assets/{1}/{2}", System.Environment.CurrentDirectory, GameManager.Instance.GameClientSetting.AudioSetting.CRIVideoAssetPathRootForEditor, basePath);
            }
            else
            {
                // The lookup key is m_CGResPath, which UpdateView also passes in as basePath. For
                // example, sub-path "a.usm" mapped to bundle "B" becomes "B/a.usm".
                if (m_videoSubPath2BundleDict.TryGetValue(m_CGResPath, out string bundlePath))
                {
                    basePath = string.Format("{0}/{1}", bundlePath, basePath);
                } else
                {
                    Debug.LogWarning("CGPlayerUITask::VideoSubPath Not Find BundlePath: " + basePath);
                    basePath = string.Format("{0}/{1}", GameManager.Instance.GameClientSetting.AudioSetting.CRIVideoAssetPathRoot, basePath);
                }

                // The persistent-data copy is tried first; if no file exists there, the path falls
                // back to a relative "ResaveFileDestDir/basePath" without any further existence
                // check.
                fullPath = string.Format("{0}/{1}/{2}", UnityEngine.Application.persistentDataPath, GameManager.Instance.GameClientSetting.ResourcesSetting.ResaveFileDestDir, basePath);
                if (!System.IO.File.Exists(fullPath))
                {
                    fullPath = string.Format("{0}/{1}", GameManager.Instance.GameClientSetting.ResourcesSetting.ResaveFileDestDir, basePath);
                }
            }

            return fullPath;
        }
        protected void OnBackgrondButtoneClick(UIControllerBase ctrl) {
            Debug.Log("跳过cg 单机");
        }
        /// <summary>
        /// StopPlayCG reaches the controller only after InitAllUIControllers has set m_mainCtrl;
        /// otherwise the double-click does nothing.
        /// </summary>
        protected void OnBackgrondButtoneDoubleClick(UIControllerBase ctrl)
        {
            Debug.Log("跳过cg 双击");
            StopPlayCG();
        }
        protected void OnCGEnd()
        {
            // The steps run in order: fade out, wait 0.3 seconds after the fade, stop the task,
            // and only then invoke the callback.
            ScreenFadeInOutUITask.StartFadeOut(true, () => 
            {
                PostDelayTimeExecuteAction(() => 
                {
                    // Stop runs before the caller's callback, so when the callback executes, this
                    // task and its OnStop audio call have already finished.
                    Stop();

                    if (m_endAction != null)
                    {
                        m_endAction();
                        m_endAction = null;
                    }
                }, 0.3f);
            });
        }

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

        private string m_CGResPath = string.Empty;
        private System.Action m_endAction;
        private CGPlayerUIController m_mainCtrl = null;
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "CGPlayerUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/CGPlayerUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                // Must equal the layer name above, and the type name must resolve to
                // CGPlayerUIController for the cast in InitAllUIControllers to succeed.
                m_attachLayerName = "CGPlayerUILayer",
                m_attachPath = "CGPlayerUIPrefab",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CGPlayerUIController"),
                m_ctrlName = "CGPlayerUIController",
            },
        };
        public enum CGLogicType
        {
            Prelude = 11,     //序章
            Chapter1 = 1,   //章节1
            Chapter2 =2,    //章节2
            Chapter3 =3,    //章节3
            Chapter4 =4,    //章节4
            Chapter5 =5,    //章节5
            Chapter6 =6,    //章节6
            Chapter7 =7,    //章节7
            Chapter8 =8,    //章节8
            Chapter9 =9,    //章节9
            None = 0,       // 未知
        }
    }
}
