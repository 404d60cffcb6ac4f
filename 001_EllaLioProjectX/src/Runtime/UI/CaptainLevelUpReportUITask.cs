/*
 * Shows a report after a hired captain levels up: the level change plus feats that are new,
 * upgraded and held before. A static starter packs the captain instance id, both levels and the
 * three feat lists into a custom intent and asks the UI manager to start the task. Each data-cache
 * update reads them back and looks up the captain through the player context. When a captain is
 * found, sprite and icon paths are gathered for dynamic loading, then UpdateView hands everything
 * to the single controller and plays its window process. Clicking the background plays the closing
 * process, pauses the task and raises EventOnBGButtonClick.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainLevelUpReportUITask : UITaskBase
    {
        /// <summary>
        /// Keys shared by the starter and GetCacheDataFromUIIntent; the values stored under them
        /// must have the exact types cast there: ulong for the id, int for levels, List of
        /// LBNpcCaptainFeats for feats.
        /// </summary>
        public static string ParamKey_CaptainInstanceId = "CaptainInstanceId";

        public static string ParamKey_PreLevel = "PreLevel";
        /// <summary>
        /// The key string is "UpLevel" while the field says current level; both writer and reader
        /// go through this field, so only the field name matters to callers.
        /// </summary>
        public static string ParamKey_CurrentLevel = "UpLevel";

        public static string ParamKey_NewFeatsList = "NewFeatsList";
        public static string ParamKey_UpFeatsList = "UpFeatsList";
        public static string ParamKey_PreFeatsList = "PreFeatsList";

        /// <summary>
        /// Raised only after the closing process ends and the task is paused; OnStop sets it to
        /// null, dropping all subscribers.
        /// </summary>
        public event Action EventOnBGButtonClick;


        protected CaptainLevelUpReportUIController m_mainCtrl = null;
        /// <summary>
        /// Null after pause or stop, or when the id param is absent; while null,
        /// IsNeedLoadDynamicRes skips resource collection.
        /// </summary>
        protected LBStaticHiredCaptain m_currCaptain = null;
        protected int m_captainPreLevel;
        protected int m_captainCurrentLevel;
        protected List<LBNpcCaptainFeats> m_preFeatsList;
        protected List<LBNpcCaptainFeats> m_newFeatsList;
        protected List<LBNpcCaptainFeats> m_upgradedFeatsList;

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

        /// <summary>
        /// Lists go into the intent as the same references the caller passed. Returns null and logs
        /// an error when the manager does not hand back a task of this type.
        /// </summary>
        public static CaptainLevelUpReportUITask StartCaptainLevelUpReportUITask(
            ulong captainInsId,int preLevel,int currentLevel
            ,List<LBNpcCaptainFeats> preFeats
            ,List<LBNpcCaptainFeats> newFeats
            ,List<LBNpcCaptainFeats> upFeats)
        {
            var intent = new UIIntentCustom(typeof(CaptainLevelUpReportUITask).Name, null);
            intent.SetParam(CaptainLevelUpReportUITask.ParamKey_CaptainInstanceId, captainInsId);
            intent.SetParam(CaptainLevelUpReportUITask.ParamKey_PreLevel, preLevel);
            intent.SetParam(CaptainLevelUpReportUITask.ParamKey_CurrentLevel, currentLevel);

            intent.SetParam(CaptainLevelUpReportUITask.ParamKey_PreFeatsList, preFeats);
            intent.SetParam(CaptainLevelUpReportUITask.ParamKey_NewFeatsList, newFeats);
            intent.SetParam(CaptainLevelUpReportUITask.ParamKey_UpFeatsList, upFeats);

            var ret = UIManager.Instance.StartUITask(intent) as CaptainLevelUpReportUITask;
            if (ret == null)
            {
                Debug.LogError("Fail to start CaptainLevelUpReportUITask!");
            }
            return ret;
        }

        /// <summary>
        /// The name argument is ignored; the base always receives the class name, which matches the
        /// intent name used by the starter.
        /// </summary>
        public CaptainLevelUpReportUITask(string name)
            : base(typeof(CaptainLevelUpReportUITask).Name)
        {
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UnityEngine.Profiling.Profiler.BeginSample("CaptainLevelUpReportUITask.OnResume");
            // Pushes the main layer only when it is not already in the scene stack, so a repeated
            // resume does not push it twice.
            if (this.MainLayer.State != EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(this.MainLayer);
            }
            bool ret = base.OnResume(intent, onPipelineEnd);
            UnityEngine.Profiling.Profiler.EndSample();
            return ret;
        }

        protected override void OnPause()
        {
            UnityEngine.Profiling.Profiler.BeginSample("CaptainLevelUpReportUITask.OnPause");
            // Clearing the captain on pause means a later resume must rebuild it from the intent,
            // which the always-true IsNeedUpdateDataCache ensures.
            this.m_currCaptain = null;
            base.OnPause();
            UnityEngine.Profiling.Profiler.EndSample();
        }

        protected override void OnStop()
        {
            if (this.m_mainCtrl != null)
            {
                // Detaches the background handler before the base stop so no click reaches a
                // stopped task.
                this.m_mainCtrl.SetButtonClickListener("ButtonBG", null);
            }
            this.m_currCaptain = null;
            this.EventOnBGButtonClick = null;
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Always true, so every pipeline run rereads the intent and looks up the captain
            // again.
            return true;
        }

        protected override void UpdateDataCache()
        {
            this.GetCacheDataFromUIIntent();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Guards CollectAllDynamicResForLoad, which dereferences m_currCaptain without
            // checking it.
            return this.m_currCaptain != null;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Each path is added only if non-empty and not already listed; a feat present in both
            // new and upgraded lists with the same icon yields one path.
            var resPathList = new List<string>();

            //角色身体素材
            var resId = this.m_currCaptain.GetResId();
            // The captain's resource id selects a config row whose ResPath is joined onto the
            // Character image folder.
            var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            var tmpResPath = CommonLogicUtil.GetNpcBodySpriteResFullPath
                ("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", cfg.ResPath);
            if (!string.IsNullOrEmpty(tmpResPath) && !resPathList.Contains(tmpResPath))
            {
                resPathList.Add(tmpResPath);
            }

            //角色头像素材--职业icon
            tmpResPath = NpcUIHelper.GetNpcProfessionIconResPath(this.m_currCaptain.GetProfession());
            if (!string.IsNullOrEmpty(tmpResPath) && !resPathList.Contains(tmpResPath))
            {
                resPathList.Add(tmpResPath);
            }

            // New feats then upgraded feats; both lists must be non-null here, since foreach over
            // a null list throws. The previous feats list adds no icons.
            foreach(var feat in m_newFeatsList)
            {
                int featsId = feat.GetFeatsId();
                var featCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featsId);
                tmpResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", featCfg.IconResPath);
                if (!string.IsNullOrEmpty(tmpResPath) && !resPathList.Contains(tmpResPath))
                {
                    resPathList.Add(tmpResPath);
                }
            }

            foreach (var feat in m_upgradedFeatsList)
            {
                int featsId = feat.GetFeatsId();
                var featCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featsId);
                tmpResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", featCfg.IconResPath);
                if (!string.IsNullOrEmpty(tmpResPath) && !resPathList.Contains(tmpResPath))
                {
                    resPathList.Add(tmpResPath);
                }
            }

            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            UnityEngine.Profiling.Profiler.BeginSample("CaptainLevelUpReportUITask.InitAllUIControllers");
            // Only the first controller is taken as the main one; the descriptor below declares
            // exactly one.
            if (this.m_uiCtrlArray.Length > 0)
            {
                this.m_mainCtrl = this.m_uiCtrlArray[0] as CaptainLevelUpReportUIController;
            }
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetButtonClickListener("ButtonBG", this.OnBGButtonClick);
            }

            UnityEngine.Profiling.Profiler.EndSample();
        }

        protected override void UpdateView()
        {
            // Passes the dynamic resource cache so the controller can use the sprites loaded from
            // the paths collected above.
            m_mainCtrl.SetCaptainLevelUpReportInfo(m_currCaptain, m_captainPreLevel, m_captainCurrentLevel, m_preFeatsList, m_newFeatsList, m_upgradedFeatsList,m_dynamicResCacheDict);
            // The first argument is true here and false in OnBGButtonClick, the only difference
            // between the opening and closing processes.
            var process = this.m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel);
            this.PlayUIProcess(process, true, null, false);
            // The greeting voice and level-up sound play only on the first pipeline run or on a
            // resume, not on other view refreshes.
            if(m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {

                CharacterUIHelper.PlayCaptainGreetingAudio(m_currCaptain);
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_CaptainLevelUpAudioResFullPath, null, 1f);
            }
        }

        protected void OnBGButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("CaptainLevelUpReportUITask OnBGButtonClick");
            // Clicks are dropped while UI input is disabled.
            if (!this.IsUIInputEnable)
            {
                return;
            }
            var process = this.m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel);


            // The callback runs when the process ends: the task pauses first, clearing the
            // captain, and only then are subscribers notified.
            this.PlayUIProcess(process, true, (p,r) =>
            {
                this.Pause();
                if(EventOnBGButtonClick!=null)
                {
                    EventOnBGButtonClick();
                }
            }, false);

        }



        /// <summary>
        /// Single layer named "Normal"; the controller descriptor refers to it by that name, so the
        /// two strings must match.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "Normal",
                m_defaultUILayer = UILayer.Normal
            }
        };

        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                // One controller of type CaptainLevelUpReportUIController loaded from this prefab,
                // with sum and maximum both 1.
                m_layerName = "Normal",
                m_ctrlTypeDNName = new TypeDNName("CaptainLevelUpReportUIController"),
                m_prefabResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainLevelUpReportUIPrefab.prefab",
                m_sumControllers=1,
                m_loadedMaxControllers=1
            }
        };


        private void GetCacheDataFromUIIntent()
        {
            // A non-custom intent returns early and leaves every cached field as it was.
            var intent = this.CurrentIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if(intent.TryGetParam(CaptainLevelUpReportUITask.ParamKey_CaptainInstanceId, out object captainInsIdObj))
            {
                // Unboxing needs the stored object to be exactly ulong; a boxed int here would
                // throw, which the starter's ulong parameter prevents.
                ulong captainInsId = (ulong)captainInsIdObj;

                // The captain is looked up again from hired-captain management by id rather than
                // carried in the intent.
                m_currCaptain = playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainInsId);
            }
            if (intent.TryGetParam(CaptainLevelUpReportUITask.ParamKey_PreLevel, out object preLevelObj))
            {
                int preLevel = (int)preLevelObj;
                m_captainPreLevel = preLevel;
            }
            if (intent.TryGetParam(CaptainLevelUpReportUITask.ParamKey_CurrentLevel, out object curLevelObj))
            {
                int curLevel = (int)curLevelObj;
                m_captainCurrentLevel = curLevel;
            }
            if (intent.TryGetParam(CaptainLevelUpReportUITask.ParamKey_PreFeatsList, out object preFeatsObj))
            {
                // The as cast yields null for a wrong type instead of throwing, unlike the level
                // casts above.
                m_preFeatsList = preFeatsObj as List < LBNpcCaptainFeats>;
            }
            if (intent.TryGetParam(CaptainLevelUpReportUITask.ParamKey_NewFeatsList, out object newFeatsObj))
            {
                m_newFeatsList = newFeatsObj as List < LBNpcCaptainFeats>;
            }
            if (intent.TryGetParam(CaptainLevelUpReportUITask.ParamKey_UpFeatsList, out object upFeatsObj))
            {
                m_upgradedFeatsList = upFeatsObj as List < LBNpcCaptainFeats>;
            }
        }
    }
}
