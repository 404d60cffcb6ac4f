/*
 * Runs the user settings screen as a returnable UI task. It has one prefab layer and one
 * UserSettingUIController, and it wires that controller's buttons and toggles to handlers that
 * write choices into the player's user-setting logic block, reached through the UserSettingCtx
 * property. Start and resume push the main layer and turn on the 3D layer blur; pause and stop
 * turn the blur off. The pipeline seeds the graphic quality level, plays the panel's show process
 * and fills the panel from the current settings. Toggle events that fire while the pipeline is
 * running are ignored, so only changes made after it finishes reach the settings.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Misc;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class UserSettingUITask : UITaskBase
    {
         /// <summary>
         /// Set from the first entry of m_uiCtrlArray in InitAllUIControllers. The handlers and
         /// UpdateView use it without a null check, so they rely on that cast having succeeded.
         /// </summary>
         UserSettingUIController m_mainCtrl;
         /// <summary>
         /// Holds the language picked in the language list until the relogin confirm button applies
         /// it. Until a pick is made it keeps the enum's default value.
         /// </summary>
         LanguageType m_languageType;

#region UITaskWrapper virtual method

        /// <summary>
        /// The base receives the type's name, which equals TaskName, the name that
        /// StartUserSettingUITask puts in its intent.
        /// </summary>
        public UserSettingUITask(string name)
            : base(typeof(UserSettingUITask).Name)
        {
        }

        /// <summary>
        /// m_currPipeLineCtx is assigned before base.OnStart because overrides such as
        /// IsNeedUpdateDataCache read it during the pipeline. The blur is enabled only when the
        /// base start succeeds; on failure the method returns false and leaves the blur unchanged.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            InitPipeLineCtx();

            bool resultBase = base.OnStart(intent, onPipelineEnd);
            if (!resultBase)
            {
                Debug.LogError("MailUITask base.OnStart fail");
                return false;
            }

            SceneManager.Instance.Enable3DLayerBlur(true);
            return true;
        }

        /// <summary>
        /// Stop and pause both clear the blur, so whatever is shown next is not blurred. OnResume
        /// turns it back on.
        /// </summary>
        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        void InitPipeLineCtx()
        {
            return;
        }

        /// <summary>
        /// The main layer is pushed again before the base resume runs, in case it left the stack
        /// while paused. PushAllNeedUILayer skips the push when the layer is still stacked.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitPipeLineCtx();
            PushAllNeedUILayer();
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent,onPipelineEnd);
        }

        /// <summary>
        /// The InStack check lets both InitLayerStateOnLoadAllResCompleted and OnResume call this
        /// without pushing the same layer twice.
        /// </summary>
        void PushAllNeedUILayer()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return;
        }

        /// <summary>
        /// The data cache is refreshed only on the initializing pipeline run, not on later
        /// refreshes of an already started task.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return m_currPipeLineCtx.m_isInitPipeLine;
        }

        /// <summary>
        /// A graphic quality level of 0 is treated as unset. If the level is 0 and PlayerPrefs
        /// holds an int under "GraphicQualityLevel", that int is cast to the enum and stored. If
        /// the level is 0 and there is no such key, Medium is stored. A non-zero level is left as
        /// it is.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (UserSettingCtx.GetGraphicQualityLevel() == 0)
            {
                if (PlayerPrefs.HasKey("GraphicQualityLevel"))
                {
                    UserSettingCtx.SetGraphicQualityLevel((LogicBlockUserSettingClient.GraphicQualityLevel)PlayerPrefs.GetInt("GraphicQualityLevel"));
                }
                else
                {
                    UserSettingCtx.SetGraphicQualityLevel(LogicBlockUserSettingClient.GraphicQualityLevel.Medium);
                }
            }
        }

        /// <summary>
        /// The screen loads no dynamic resources, so CollectAllDynamicResForLoad returns an empty
        /// list.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            return resPathList;
        }

        /// <summary>
        /// Once resources are loaded, the single main layer is pushed so the panel can be shown.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            PushAllNeedUILayer();
        }

        /// <summary>
        /// The base creates the controllers described by UICtrlDescArray, and only the first one is
        /// used. If the array is empty or that controller is not a UserSettingUIController,
        /// m_mainCtrl stays null and no listener is attached. Each on/off pair uses two toggles
        /// with one handler each, and a handler writes only when its own toggle turns on.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as UserSettingUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_languageButton", OnLanguageSwitchOpenButtonClick);
                m_mainCtrl.SetButtonClickListener("m_GMButton", OnGMClick);
                m_mainCtrl.SetButtonClickListener("m_quitButton", OnQuitButtonClick);
                m_mainCtrl.SetToggleValueChangedListener("m_troopOpenToggle", OnTroopInviteOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_troopOffToggle", OnTroopInviteOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_musicOpenToggle", OnMusicOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_musicOffToggle", OnMusicOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_soundEffectOpenToggle", OnSoundEffectOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_soundEffectOffToggle", OnSoundEffectOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_illegaAttackOpenToggle", OnIllegaAttackOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_illegaAttackOffToggle", OnIllegaAttackOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_frameRateOpenToggle", OnLowFrameRateOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_frameRateOffToggle", OnLowFrameRateOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_shipOpenToggle", OnShipStateOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_shipOffToggle", OnShipStateOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_specialEffectsOpenToggle", OnSpecialEffectsOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_specialEffectsOffToggle", OnSpecialEffectsOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_shadowOpenToggle", OnShadowOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_shadowOffToggle", OnShadowOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_damageNumberOpenToggle", OnDamageNumberOpenToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_damageNumberOffToggle", OnDamageNumberOffToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_graphicQualityLowToggle", OnGraphicQualityLevelLowToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_graphicQualityMediumToggle", OnGraphicQualityLevelMediumToggleClick);
                m_mainCtrl.SetToggleValueChangedListener("m_graphicQualityHighToggle", OnGraphicQualityLevelHighToggleClick);

                // The recorder toggles start or stop a separate screen recorder task instead of
                // writing to the setting block.
                m_mainCtrl.SetToggleValueChangedListener("m_recorderOn", OnRecordOn);
                m_mainCtrl.SetToggleValueChangedListener("m_recorderOff", OnRecordOff);

                m_mainCtrl.SetButtonClickListener("m_explainButton", OnExplainButtonClick);
                m_mainCtrl.SetButtonClickListener("m_hintGroupCloseButton", OnHintGroupCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_languageConfirmBoxReloginButton", OnLanguageGroupConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("m_languageConfirmBoxCancelButton", OnLanguageGroupCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_helpButton", OnHelpButtonClick);
                m_mainCtrl.SetButtonClickListener("m_administrationButton", OnAdministrationButonClick);
                m_mainCtrl.SetButtonClickListener("m_giftButton", OnGiftOpenButtonClick);
                m_mainCtrl.SetButtonClickListener("m_logButtonGroup", OnLogButtonClick);
                m_mainCtrl.SetButtonClickListener("m_serveButton", OnServerButtonClick);
                m_mainCtrl.SetButtonClickListener("m_privacyButton", OnPrivacyButtonClick);

                // The log-upload sub-panel has its own confirm and close buttons, registered on
                // its own controller.
                m_mainCtrl.m_uploadClientLogUICtrl.SetButtonClickListener("m_confirmBtn",OnUploadLogConfirmButtonClick);
                m_mainCtrl.m_uploadClientLogUICtrl.SetButtonClickListener("m_closeButton",OnUploadLogPanelCloseButtonClick);
            }
            
            // These sub-controller events pass data (the chosen language, the typed gift code)
            // instead of a controller.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.m_userSettingSwitchLanguageUIController.EventOnSwitchLanguageItemClick += OnLanguageAplayButtonClick;
                m_mainCtrl.m_giftCodeCtrl.EventOnUseGiftCodeClick += OnUseGiftCodeBtnClick;
            }
        }

        /// <summary>
        /// The show process is played first. Then the panel's widgets are set from the stored
        /// settings, which is done inside the pipeline, so the toggle handlers ignore the resulting
        /// events.
        /// </summary>
        protected override void UpdateView()
        {
            PlayUIProcess(m_mainCtrl.GetUIProcess(true));
            InitPanelFromCurrentSetting();
        }

        protected override void PostUpdateView()
        {
            return;
        }
#endregion

#region ButtonClick

        /// <summary>
        /// Does nothing while UI input is disabled. Settings are flushed before Stop so the choices
        /// are saved before the task ends. The return only happens when the task was opened with a
        /// UIIntentReturnable, which StartUserSettingUITask always uses.
        /// </summary>
        void OnCloseButtonClick(UIControllerBase obj)
        {
            Debug.Log("UserSettingUITask::OnSettingUICloseButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            FlushSetting2File();
            Stop();

            var currIntentExt = m_currIntent as UIIntentReturnable;
            if (currIntentExt != null)
            {
                UIManager.Instance.ReturnUITask(currIntentExt.PrevTaskIntent);
            }
        }

        /// <summary>
        /// Same close sequence as the close button. The GM panel is opened in the callback of
        /// ReturnUITask, so it appears only after the previous task has been restored. If the
        /// intent is not returnable, no GM panel opens.
        /// </summary>
        void OnGMClick(UIControllerBase ctrl)
        {
            Debug.Log("UserSettingUITask::OnSettingUICloseButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            FlushSetting2File();
            Stop();

            var currIntentExt = m_currIntent as UIIntentReturnable;
            if (currIntentExt != null)
            {
                UIManager.Instance.ReturnUITask(currIntentExt.PrevTaskIntent, (bo) =>
                {
                    GMPanelUITask.OpenGMPanel();
                });
            }
        }

        /// <summary>
        /// Only shows the logout confirmation box; this task stays open.
        /// </summary>
        void OnQuitButtonClick(UIControllerBase obj)
        {
            LogOutBoxUITask.ShowLogOutGameBox(0);
        }

        /// <summary>
        /// The pattern shared by the setting toggles: skip while the pipeline runs, act only when b
        /// is true, then write one value to the setting block. Writing to file happens later, on
        /// close or on language confirm.
        /// </summary>
        void OnTroopInviteOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetTroopInvitePromptState(true);
                }
            }
        }

        void OnTroopInviteOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetTroopInvitePromptState(false);
                }
            }
        }

        /// <summary>
        /// Music is recorded in two places, the setting block and the client PlayerPrefs key
        /// "BackgroundMusicState" as 1 or 0. AudioUtility.SetMuteState is then called so the change
        /// applies at once.
        /// </summary>
        void OnMusicOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetMusicState(true);
                    CommonUIUtil.SetClientPlayerPrefsInt("BackgroundMusicState", 1);
                    AudioUtility.SetMuteState();
                }
            }
        }

        void OnMusicOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetMusicState(false);
                    CommonUIUtil.SetClientPlayerPrefsInt("BackgroundMusicState", 0);
                    AudioUtility.SetMuteState();
                }
            }
        }

        /// <summary>
        /// Same as music, using the key "SoundEffectState".
        /// </summary>
        void OnSoundEffectOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetSoundEffectState(true);
                    CommonUIUtil.SetClientPlayerPrefsInt("SoundEffectState", 1);
                    AudioUtility.SetMuteState();
                }
            }
        }

        void OnSoundEffectOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetSoundEffectState(false);
                    CommonUIUtil.SetClientPlayerPrefsInt("SoundEffectState", 0);
                    AudioUtility.SetMuteState();
                }
            }
        }

        void OnIllegaAttackOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetIllegalAttackPromptState(true);
                }
            }
        }

        void OnIllegaAttackOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetIllegalAttackPromptState(false);
                }
            }
        }

        /// <summary>
        /// Besides storing the flag, this changes Application.targetFrameRate right away: the low
        /// level's rate when limiting is on, the high level's rate when it is off.
        /// </summary>
        void OnLowFrameRateOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetFrameRateLimitState(true);
                    Application.targetFrameRate = LogicBlockUserSettingClient.GetFrameRateByLevel(LogicBlockUserSettingClient.FrameRateLevel.Low);
                }
            }
        }

        void OnLowFrameRateOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetFrameRateLimitState(false);
                    Application.targetFrameRate = LogicBlockUserSettingClient.GetFrameRateByLevel(LogicBlockUserSettingClient.FrameRateLevel.High);
                }
            }
        }

        /// <summary>
        /// The ship, special effect, shadow and damage number toggles only store a flag; nothing
        /// here applies it to the scene.
        /// </summary>
        void OnShipStateOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetShipDisplayState(true);
                }
            }
        }

        void OnShipStateOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetShipDisplayState(false);
                }
            }
        }

        void OnSpecialEffectsOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetSpecialEffectState(true);
                }
            }
        }

        void OnSpecialEffectsOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetSpecialEffectState(false);
                }
            }
        }

        void OnShadowOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetShadowDisplayState(true);
                }
            }
        }

        void OnShadowOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetShadowDisplayState(false);
                }
            }
        }

        void OnDamageNumberOpenToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetDamageTextDisplayState(true);
                }
            }
        }

        void OnDamageNumberOffToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetDamageTextDisplayState(false);
                }
            }
        }

        /// <summary>
        /// The graphic quality toggles only store the level; nothing in this class applies it to
        /// rendering.
        /// </summary>
        void OnGraphicQualityLevelLowToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetGraphicQualityLevel(LogicBlockUserSettingClient.GraphicQualityLevel.Low);
                }
            }
        }

        void OnGraphicQualityLevelMediumToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetGraphicQualityLevel(LogicBlockUserSettingClient.GraphicQualityLevel.Medium);
                }
            }
        }

        void OnGraphicQualityLevelHighToggleClick(UIControllerBase obj, bool b)
        {
            if (m_currPipeLineCtx.m_isRuning == false)
            {
                if (b)
                {
                    UserSettingCtx.SetGraphicQualityLevel(LogicBlockUserSettingClient.GraphicQualityLevel.High);
                }
            }
        }

        /// <summary>
        /// Unlike the setting toggles, these handlers have no pipeline check. Any event with b true
        /// starts or stops the recorder task and updates the controller's record display.
        /// </summary>
        void OnRecordOn(UIControllerBase obj, bool b)
        {
            if (b)
            {
                ScreenRecorderUITask.StartTask();
                m_mainCtrl.SetScreenRecordOn(true);
            }
        }
        void OnRecordOff(UIControllerBase obj, bool b)
        {
            if (b)
            {
                ScreenRecorderUITask.StopTask();
                m_mainCtrl.SetScreenRecordOn(false);
            }
        }

        /// <summary>
        /// Shows or hides the explanatory hint group on the main controller.
        /// </summary>
        void OnExplainButtonClick(UIControllerBase obj)
        {
            m_mainCtrl.SetHintGroupShowOrHide(true);
        }

        void OnHintGroupCloseButtonClick(UIControllerBase obj)
        {
            m_mainCtrl.SetHintGroupShowOrHide(false);
        }

        /// <summary>
        /// Picking a language only remembers it and opens the confirm box. Nothing changes until
        /// OnLanguageGroupConfirmButtonClick runs.
        /// </summary>
        void OnLanguageAplayButtonClick(LanguageType type)
        {
            m_languageType = type;
            m_mainCtrl.SetSwitchLanguagePanelShowOrHide(true);
        }

        /// <summary>
        /// The order is: store the language id, flush the user settings, stop this task, flush the
        /// player data sections, then switch localization. This way everything is saved before the
        /// language changes.
        /// </summary>
        void OnLanguageGroupConfirmButtonClick(UIControllerBase obj)
        {
            Debug.Log("UserSettingUITask::OnLanguageGroupConfirmButtonClick");

            UserSettingCtx.SetLanguageCodeId(m_languageType);
            UserSettingCtx.FlushUserSettings();

            Stop();
            
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.FlushDataSections();

            // The language config is looked up by the enum's integer value, and its SimpleName is
            // passed to both the SDK and GameManager. The result is used without a null check.
            var languageInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataLanguageInfo((int)m_languageType);

            // The SDK is told only when login goes through the SDK, as set in the client login
            // settings.
            if (GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK)
            {
                // The SDK is given the newly chosen language.
                SDKHelper.SetSdkLangueType(languageInfo.SimpleName);
            }

            GameManager.Instance.SetLocalization(languageInfo.SimpleName);
        }

        void OnLanguageGroupCloseButtonClick(UIControllerBase obj)
        {
            m_mainCtrl.SetSwitchLanguagePanelShowOrHide(false);
        }

        /// <summary>
        /// Opens the gift code sub-panel. Redeeming is handled by OnUseGiftCodeBtnClick through the
        /// controller's event.
        /// </summary>
        void OnGiftOpenButtonClick(UIControllerBase ctrl)
        {
            m_mainCtrl.m_giftCodeCtrl.Show(true);
        }

        /// <summary>
        /// An empty or null code sends no request; the gift panel shows the string-table prompt
        /// asking for a code. Otherwise the code is sent in an ExchangeGiftCDKeyNetTask.
        /// </summary>
        void OnUseGiftCodeBtnClick(string cdKey)
        {
            if (string.IsNullOrEmpty(cdKey))
            {
                var strId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InputGiftCDKey);
               m_mainCtrl.m_giftCodeCtrl.UpdateView(strId);
                return;
            }

            var netTask = new ExchangeGiftCDKeyNetTask(cdKey);

            // When the task stops: a wrong task type or a network error shows nothing. Result 0
            // shows the check-your-mail tip and clears the panel message. A non-zero result with
            // an error-tip config entry shows that localized text inside the gift panel. Without
            // an entry, a generic error-code tip window is shown.
            netTask.EventOnStop += (task) =>
            {
                var netWork = task as ExchangeGiftCDKeyNetTask;
                if (netWork == null || netWork.IsNetworkError)
                    return;
                if (netWork.Result == 0)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CheckYourEMail);
                    m_mainCtrl.m_giftCodeCtrl.UpdateView(string.Empty);

                }
                else
                {
                    var loader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    var tip = loader.GetConfigDataErrorCodeTip(netWork.Result);
                    if (tip == null)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(netWork.Result);
                        return;
                    }
                    var manger = GameManager.Instance.StringTableManager;
                    var errorString = manger.GetStringInDefaultStringTable(tip.ValueStrKey);
                    m_mainCtrl.m_giftCodeCtrl.UpdateView(errorString);
                }

               
            };

            netTask.Start();


        }


        /// <summary>
        /// The current localization's simple name is mapped back to a LanguageType, so the switch
        /// panel opens with the active language selected.
        /// </summary>
        void OnLanguageSwitchOpenButtonClick(UIControllerBase obj)
        {
            var localization = GameManager.Instance.CurrLocalization;
            var type = CommonUIUtil.GetLangueTypeByLangeueSimpleName(localization);
            m_mainCtrl.UpdateLanguageSelectedPanel(type);
            m_mainCtrl.SetLanguageSwitchPanelShowOrHide(true);
        }


        /// <summary>
        /// The upload panel's show process is played, then its state is reset so each opening
        /// starts fresh.
        /// </summary>
        void OnLogButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_mainCtrl.m_uploadClientLogUICtrl.GetUIProcess(true));
            m_mainCtrl.m_uploadClientLogUICtrl.InitUIState();
        }

        void OnUploadLogPanelCloseButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_mainCtrl.m_uploadClientLogUICtrl.GetUIProcess(false));
        }

        /// <summary>
        /// The issue description typed in the panel goes with the upload. The panel then closes and
        /// the success tip follows straight away; no upload result is checked here.
        /// </summary>
        void OnUploadLogConfirmButtonClick(UIControllerBase ctrl)
        {
            BGWatchingUITask.UploadClientLogFile(m_mainCtrl.m_uploadClientLogUICtrl.GetIssueDescString());

            PlayUIProcess(m_mainCtrl.m_uploadClientLogUICtrl.GetUIProcess(false));

            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_UpLoadClientLogSuccess);

        }


        /// <summary>
        /// A PlayerUserInfoOpenReqNetTask must succeed before the SDK web view opens. A network
        /// error shows nothing, and a non-zero result shows an error-code tip.
        /// </summary>
        void OnHelpButtonClick(UIControllerBase obj)
        {
            var netTask = new PlayerUserInfoOpenReqNetTask();

            netTask.EventOnStop += (task) =>
            {
                var netWork = task as PlayerUserInfoOpenReqNetTask;

                if (netWork == null)
                    return;

                if (netWork.IsNetworkError)
                    return;

                if (netWork.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netWork.Result);
                }
                else
                {
                    // Opens the SDK's "userInfo" web view with a JSON argument selecting tab "3".
                    PDSDK.Instance.callWebView("", 0, 0, "userInfo",
                        "{\"tab\":\"3\"}");
                }

            };
            netTask.Start();
        }

        /// <summary>
        /// Opens the SDK's user center directly, with no server request.
        /// </summary>
        void OnAdministrationButonClick(UIControllerBase obj)
        {
            PDSDK.Instance.userCenter();
        }

        /// <summary>
        /// The service and privacy buttons open SDK web views named "agreement" and "privacy", with
        /// no extra arguments.
        /// </summary>
        void OnServerButtonClick(UIControllerBase obj)
        {
            PDSDK.Instance.callWebView("", 0, 0, "agreement", "");
        }

        void OnPrivacyButtonClick(UIControllerBase obj)
        {
            PDSDK.Instance.callWebView("", 0, 0, "privacy", "");
        }

#endregion

#region UI Task jump api

        /// <summary>
        /// Must match the name given to the base constructor, since it is the name UIManager starts
        /// from the intent.
        /// </summary>
        public const string TaskName = "UserSettingUITask";
        

        /// <summary>
        /// The caller's intent is wrapped in a UIIntentReturnable, so the close and GM buttons can
        /// return to it. The result is null if the started task is not a UserSettingUITask. isShow
        /// is not passed on here.
        /// </summary>
        public static UserSettingUITask StartUserSettingUITask(UIIntent returnToIntent, bool isShow = true, Action<bool> onEnd = null)
        {
            var newIntent = new UIIntentReturnable(returnToIntent, UserSettingUITask.TaskName);
            var uiTask = UIManager.Instance.StartUITask(newIntent, true, false, null, onEnd);
            return uiTask as UserSettingUITask;
        }

        /// <summary>
        /// The panel refresh runs between two SetVolumeToZero calls: the first sets only the second
        /// flag, and the second clears all four.
        /// </summary>
        void InitPanelFromCurrentSetting()
        {
            GameManager.Instance.AudioManager.SetVolumeToZero(false, true, false, false);
            m_mainCtrl.UpdateUserSettingPanel();
            GameManager.Instance.AudioManager.SetVolumeToZero(false, false, false, false);
        }


        /// <summary>
        /// Called by the close and GM buttons before Stop. The language confirm flushes through
        /// UserSettingCtx directly.
        /// </summary>
        void FlushSetting2File()
        {
            UserSettingCtx.FlushUserSettings();
        }

        /// <summary>
        /// Looked up again on every access from GameManager's current player context, so nothing is
        /// cached between handlers. The as cast means a context of another type would give null
        /// here.
        /// </summary>
        LogicBlockUserSettingClient UserSettingCtx
        {
            get
            {
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                return playerCtx.GetLBUserSetting();
            }
        }
#endregion
        
        // layer
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }
        /// <summary>
        /// The single layer is named with nameof(MainLayer), which matches the MainLayer property
        /// and the LayerPath "MainLayer" in the controller description. It sits at z 1000 and is
        /// marked as a UI layer.
        /// </summary>
        LayerDesc[] m_layerDescArray =
        {
            new LayerDesc()
            {
                m_layerName = nameof(MainLayer), m_position = new Vector3(0,0,1000),
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/UserSettingPanel.prefab", m_isUILayer = true,
            }
        };

        // panel
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
        /// <summary>
        /// InitAllUIControllers reads this entry as the first controller, so it must stay first,
        /// and its CtrlType must stay UserSettingUIController for the cast to work.
        /// </summary>
        UIControllerDesc[] m_uiCtrlDescArray =
        {
            new UIControllerDesc()
            {
                PrefabName = "UserSettingPanel", LayerPath = "MainLayer", CtrlType = typeof(UserSettingUIController)
            }
        };

    }
}
