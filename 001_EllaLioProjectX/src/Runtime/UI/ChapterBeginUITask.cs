/*
 * Shows a chapter-opening screen with two localized text lines, then closes itself about five
 * seconds later. StartChapterBeginUITask packs the chapter index and an end callback into an
 * intent, starts the task through UIManager and sets audio volume to zero. OnStart copies both
 * parameters into fields and sets a deadline five seconds past Timer.m_currTime. UpdateView blocks
 * input, fades in and shows the lines. OnTick waits for the deadline, then fades out; 0.3 seconds
 * later it restores volume, runs the callback, stops the task and turns input back on.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChapterBeginUITask : UITaskBase
    {
        private ChapterBeginUIController m_chapterBeginUIController;
        private int m_chapterIndex;
        private DateTime m_lastTime;
        private Action m_onEnd;
        public const string ParamKeyChapterIndexName = "ChapterIndex";
        public const string ParamKeyOnEnd = "OnEnd";

        public ChapterBeginUITask(string name)
            : base(name)
        {
            // DateTime.MinValue means no deadline is pending, and OnTick skips its close sequence
            // while the field holds it.
            m_lastTime = DateTime.MinValue;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            if (intentCustom != null)
            {
                m_chapterIndex = intentCustom.GetStructParam<int>(ParamKeyChapterIndexName);
                m_onEnd = intentCustom.GetClassParam<Action>(ParamKeyOnEnd);
                // The callback is cleared from the intent once copied, so the intent no longer
                // references it and m_onEnd holds the only copy the task uses.
                intentCustom.SetParam(ParamKeyOnEnd, null);
            }

            // This is the deadline for closing: if Timer.m_currTime is t, the first OnTick after t
            // + 5 s begins the fade-out.
            m_lastTime = Timer.m_currTime.AddSeconds(5f);

            return base.OnStart(intent, onPipelineEnd);
        }


        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "ChapterBeginUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/ChapterBeginUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                // This name matches m_layerName in m_layerDescArray, which attaches the controller
                // to the single prefab layer.
                m_attachLayerName = "ChapterBeginUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChapterBeginUIController"),
                m_ctrlName = "ChapterBeginUIController",
            },
        };

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Index 0 is the only descriptor in m_uiCtrlDescArray; the as cast leaves null if the
            // created controller is of another type.
            m_chapterBeginUIController = m_uiCtrlArray[0] as ChapterBeginUIController;
        }

        protected override void UpdateView()
        {
            // Input stays off until the close sequence in OnTick turns it back on.
            EnableUIInput(false, false);
            ScreenFadeInOutUITask.StartFadeIn(isImmediate: false);

            ConfigDataCutInfo cutInfo = ConfigDataLoader.GetConfigDataCutInfo(m_chapterIndex);

            // Lines are shown only when the cut lists exactly two text ids. With any other count
            // nothing is shown, but the timed close still runs.
            if (cutInfo.TextList != null && 2 == cutInfo.TextList.Count)
            {
                ConfigDataCutTextInfo itemInfo = ConfigDataLoader.GetConfigDataCutTextInfo(cutInfo.TextList[0]);
                string Line1 = StringTableProvider.GetStringInDefaultStringTable(itemInfo.DescStrKey);
                itemInfo = ConfigDataLoader.GetConfigDataCutTextInfo(cutInfo.TextList[1]);
                string Line2 = StringTableProvider.GetStringInDefaultStringTable(itemInfo.DescStrKey);

                m_chapterBeginUIController.ShowLine(Line1, Line2);
            }
        }

        protected override void UpdateDataCache()
        {

        }

        protected override void OnTick()
        {
            base.OnTick();

            if (m_lastTime != DateTime.MinValue && Timer.m_currTime > m_lastTime)
            {
                // The deadline is reset before the fade starts, so ticks during the fade and the
                // delay do not start a second close.
                m_lastTime = DateTime.MinValue;
                ScreenFadeInOutUITask.StartFadeOut(true, () =>
                {
                    PostDelayTimeExecuteAction(() =>
                    {
                        GameManager.Instance.AudioManager.SetVolumeToZero(false, false, false, false);
                        // The callback runs at most once and is cleared afterwards, so a later
                        // pass cannot repeat it.
                        if (m_onEnd != null)
                        {
                            m_onEnd();
                            m_onEnd = null;
                        }

                        Stop();
                        EnableUIInput(true, true);
                    }, 0.3f);
                }, true, false);
            }
        }


        public static ChapterBeginUITask StartChapterBeginUITask(int chapterIndex, Action onEnd)
        {
            UIIntentCustom intent = new UIIntentCustom("ChapterBeginUITask", null);
            intent.SetParam(ParamKeyChapterIndexName, chapterIndex);
            intent.SetParam(ParamKeyOnEnd, onEnd);

            ChapterBeginUITask newTask =
                UIManager.Instance.StartUITask(intent) as ChapterBeginUITask;
            if (newTask == null)
            {
                Debug.LogError("Start ChapterBeginUITask failed!");
            }

            // This runs after StartUITask even when the start failed and null is returned. The
            // close sequence later calls SetVolumeToZero with all flags false.
            GameManager.Instance.AudioManager.SetVolumeToZero(true, true, true, true);

            return newTask;
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
