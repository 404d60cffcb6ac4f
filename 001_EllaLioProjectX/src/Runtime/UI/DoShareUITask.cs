/*
 * Captures the current screen, previews it and lets the user send the image to one of several
 * social platforms through the SDK. StartDoShareUITask starts the task in screenshot mode with an
 * end callback, and OnStart stores that callback and subscribes to the SDK share events. After the
 * first view update, PostUpdateView runs a coroutine that grabs the frame into m_screenTexture and
 * reruns the pipeline in preview mode, which hands the texture to the controller. Each share
 * button starts a DoShare coroutine that locks UI input until a result arrives. Closing destroys
 * the texture, stops the task and runs the end callback.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.SDK;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DoShareUITask : UITaskBase
    {
        /// <summary>
        /// Assigned from index 0 of m_uiCtrlArray in AutomationInitUIControllers and stays null
        /// until InitAllUIControllers has run.
        /// </summary>
        protected DoShareUIController m_doShareUIController;
        protected Action m_onEndAction;
        /// <summary>
        /// Frame captured by DoScreenShoot; ClosePanel destroys it, since a Texture2D is not freed
        /// by dropping the reference.
        /// </summary>
        protected Texture2D m_screenTexture;

        /// <summary>
        /// These strings are the values UpdateView and PostUpdateView compare m_currMode against;
        /// ModeScreenShoot is the mode every start uses.
        /// </summary>
        public const string ModeScreenShoot = "ScreenShoot";
        public const string ModePreview = "PreView";

        readonly static LayerDesc[] s_layerDescArray = new LayerDesc[]
        {
            new LayerDesc("UIBackground", UILayerType.BackgroundLayer),
            new LayerDesc("UIScene", UILayerType.SceneLayer),
            new LayerDesc("UICommon", UILayerType.CommonLayer),
            new LayerDesc("UITip", UILayerType.TipLayer),
            new LayerDesc("UIForbiddenInput", UILayerType.ForbiddenInputLayer),
        };

        /// <summary>
        /// Only one controller is declared, and AutomationInitUIControllers reads it back as
        /// element 0 of m_uiCtrlArray.
        /// </summary>
        readonly static UIControllerDesc[] s_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc(1, "DoShareUIPrefab", typeof(DoShareUIController)),
        };

        /// <summary>
        /// The name argument is ignored; the base always receives the class name, the same name
        /// StartDoShareUITask puts in its intent.
        /// </summary>
        public DoShareUITask(string name)
            : base(typeof(DoShareUITask).Name)
        {

        }

        public static void StartDoShareUITask(Action onEnd)
        {
            var intent = new UIIntentCustom(typeof(DoShareUITask).Name, ModeScreenShoot);
            // The callback travels inside the intent under ParamKey_OnEndAciton and is read back
            // in OnStart.
            intent.SetParam(ParamKey_OnEndAciton, onEnd);

            UIManager.Instance.StartUITask(intent);
        }

        /// <summary>
        /// Key shared by StartDoShareUITask, which writes the parameter, and OnStart, which reads
        /// it.
        /// </summary>
        public static string ParamKey_OnEndAciton = "OnEndAciton";

        #region Task Overiade

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers ModePreview under ModeScreenShoot, the two modes this task switches
            // between.
            RegisterModesDefine(ModeScreenShoot, new[] { ModePreview });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Paired with UnRegisterSdkEvent in OnStop, so the SDK handlers are attached only
            // between start and stop.
            RegisterSdkEvent();

            var intentCustom = intent as UIIntentCustom;
            // The cast expects a UIIntentCustom as built by StartDoShareUITask; any other intent
            // type leaves intentCustom null.
            m_onEndAction = intentCustom.GetClassParam<Action>(ParamKey_OnEndAciton);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            UnRegisterSdkEvent();
            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// The task keeps no data cache and loads no dynamic resources, so these overrides report
        /// false or return nothing.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override void UpdateDataCache()
        {
            return;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            AutomationInitUIControllers();

            // Each handler is bound by the button name string passed to the controller, so these
            // strings must match the controller's button names.
            m_doShareUIController.SetButtonClickListener("m_doShare4WeiBoButton", OnDoShare4WeiBoButtonClick);
            m_doShareUIController.SetButtonClickListener("m_doShare4QQButton", OnDoShare4QQButtonClick);
            m_doShareUIController.SetButtonClickListener("m_doShare4WeChatFriendButton", OnDoShare4WeChatFriendButtonClick);
            m_doShareUIController.SetButtonClickListener("m_doShare4FaceBookButton", OnDoShare4FaceBookButtonClick);
            m_doShareUIController.SetButtonClickListener("m_doShare4TwitterButton", OnDoShare4TwitterButtonClick);
            m_doShareUIController.SetButtonClickListener("m_doShare4InsButton", OnDoShare4InsButtonClick);
            m_doShareUIController.SetButtonClickListener("m_colseButton", OnCloseButtonClick);
        }

        private void AutomationInitUIControllers()
        {
            // With an empty controller array the field stays null.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_doShareUIController = m_uiCtrlArray[0] as DoShareUIController;
            }
        }

        protected override void UpdateView()
        {
            // A mode matching neither constant leaves the view unchanged.
            switch (m_currMode)
            {
                case ModePreview:
                    {
                        UpdateView4ModePreview();
                    }
                    break;
                case ModeScreenShoot:
                    {
                        UpdateView4ModeScreenShoot();
                    }
                    break;
            }
        }

        private void UpdateView4ModePreview()
        {
            m_doShareUIController.Update4Preview(m_screenTexture);
        }

        private void UpdateView4ModeScreenShoot()
        {
            m_doShareUIController.Update4ScreenShoot();
        }

        protected override void PostUpdateView()
        {
            // Only the screenshot pass starts a capture. Its callback sets TargetMode to
            // ModePreview and reruns the pipeline, so the second pass shows the captured texture
            // and this check is false.
            if (m_currMode == ModeScreenShoot)
            {
                m_doShareUIController.StartCoroutine(DoScreenShoot(() =>
                    {
                        m_currIntent.TargetMode = ModePreview;
                        StartUpdatePipeLine(m_currIntent);
                    }));
            }
        }

        #endregion

        #region Event Handler

        private void OnDoShare4WeiBoButtonClick(UIControllerBase ctrl)
        {
            m_doShareUIController.StartCoroutine(
                DoShare(SDKHelper.SharePlatform.WeiBo));
        }

        private void OnDoShare4QQButtonClick(UIControllerBase ctrl)
        {
            m_doShareUIController.StartCoroutine(
                DoShare(SDKHelper.SharePlatform.QQ));
        }

        private void OnDoShare4WeChatFriendButtonClick(UIControllerBase ctrl)
        {
            m_doShareUIController.StartCoroutine(
                DoShare(SDKHelper.SharePlatform.WeChatFriend));
        }

        private void OnDoShare4FaceBookButtonClick(UIControllerBase ctrl)
        {
            m_doShareUIController.StartCoroutine(
                DoShare(SDKHelper.SharePlatform.FaceBook));
        }

        private void OnDoShare4TwitterButtonClick(UIControllerBase ctrl)
        {
            m_doShareUIController.StartCoroutine(
                DoShare(SDKHelper.SharePlatform.Twitter));
        }

        private void OnDoShare4InsButtonClick(UIControllerBase ctrl)
        {
            m_doShareUIController.StartCoroutine(
                DoShare(SDKHelper.SharePlatform.Instagram));
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            ClosePanel();
        }

        #endregion

        #region Logic

        protected void RegisterSdkEvent()
        {
            PDSDK.Instance.EventOnDoShareCallBack += OnDoShareCallBack;
            PDSDK.Instance.EventOnDoShareCancel += OnDoShareCancel;
        }

        protected void UnRegisterSdkEvent()
        {
            PDSDK.Instance.EventOnDoShareCallBack -= OnDoShareCallBack;
            PDSDK.Instance.EventOnDoShareCancel -= OnDoShareCancel;
        }

        protected void ClosePanel()
        {
            if (m_doShareUIController != null)
            {
                // Cleanup runs before Stop so the controller and texture are released while the
                // task still owns them.
                m_doShareUIController.ClearUpData();
            }

            if (m_screenTexture != null)
            {
                UnityEngine.Object.Destroy(m_screenTexture);
                m_screenTexture = null;
            }

            Stop();
            GC.Collect();

            // The callback runs last and is cleared, so a second ClosePanel call does not invoke
            // it again.
            if (m_onEndAction != null)
            {
                m_onEndAction();
                m_onEndAction = null;
            }
        }

        protected IEnumerator DoScreenShoot(Action onEnd)
        {
            // Input stays blocked from the start of the capture until the texture exists.
            EnableUIInput(false);
            // CaptureScreenshotAsTexture needs the frame to be fully rendered, which
            // WaitForEndOfFrame guarantees.
            yield return new WaitForEndOfFrame();
            // A superSize of 1 captures at the screen's native resolution.
            m_screenTexture = ScreenCapture.CaptureScreenshotAsTexture(1);
            
            EnableUIInput(true);
            if (onEnd != null)
            {
                onEnd();
            }
        }


        /// <summary>
        /// Builds a fixed file name inside Unity's temporary cache folder, so every access returns
        /// the same path.
        /// </summary>
        public static string ShareImagePath
        {
            get
            {
                return Application.temporaryCachePath + @"/ShareImage.jpg";
            }
        }

        public static string ShareThumbImagePath
        {
            get
            {
                return Application.temporaryCachePath + @"/ThumbShareImage.jpg";
            }
        }

        protected IEnumerator DoShare(SDKHelper.SharePlatform platform)
        {
            Debug.Log("DoShare to platform:" + platform);
            // When the SDK is not in use, the coroutine only logs and ends without changing input
            // state.
            if (SDKHelper.IsUseSdk())
            {
                EnableUIInput(false);

                // Waits one frame after disabling input before handing the texture to the SDK.
                yield return null;

                // The result callback re-enables input at once on failure. On success it
                // re-enables input after a delay of 5, and OnDoShareCallBack or OnDoShareCancel
                // may re-enable it earlier.
                yield return
                    SDKHelper.DoShare(platform, m_screenTexture,
                        ret =>
                            {
                                Debug.Log("DoShareEnd ret:" + ret);
                                if (!ret)
                                {
                                    TipWindowUITask.ShowTipWindowWithStringTableId(
                                        StringTableId.StringTableId_DoShareFailed);
                                    EnableUIInput(true);
                                }
                                else
                                {
                                    PostDelayTimeExecuteAction(() => { EnableUIInput(true); }, 5);
                                }
                            });

                yield return null;
            }
        }

        /// <summary>
        /// 分享成功回掉
        /// </summary>
        /// <param name="isSuccess">是否成功</param>
        private void OnDoShareCallBack(bool isSuccess)
        {
            // Runs on the SDK share event, separately from the DoShare callback, and shows the
            // matching success or failure tip before unlocking input.
            TipWindowUITask.ShowTipWindowWithStringTableId(isSuccess
                ? StringTableId.StringTableId_DoShareSucceed
                : StringTableId.StringTableId_DoShareFailed);
            EnableUIInput(true);
        }

        /// <summary>
        /// 取消分享
        /// </summary>
        private void OnDoShareCancel()
        {
            // A cancelled share only shows the cancel tip and unlocks input; the panel stays open
            // for another attempt.
            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_DoShareCancel);
            EnableUIInput(true);
        }

        #endregion

        /// <summary>
        /// The base reads the layers for this task from the shared static array, one entry per UI
        /// layer type.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return s_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return s_uiCtrlDescArray;
            }
        }

    }
}
