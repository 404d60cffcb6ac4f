using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Tools;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Static;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class LoginUITask : LoginUITaskBase
    {
        private ConfigData.LanguageType m_languageType;
        private LoginUIController m_mainCtrl;
        public UserSettingSwitchLanguageUIController m_userSettingSwitchLanguageUIController;
        private string m_password;
        private bool m_hasUserSettingChanged = false;
        private string m_currSdkType = SdkTypePdSdk;
        private const string SdkTypePdSdk = "PdSdk";
        
        private string m_pdsdkLoginReturnData = null;
        private string m_pdsdkLoginReturnOpcode = null;
        private string m_pdsdkLoginReturnChannelId = null;
        private string m_pdsdkLoginReturnCustomParams = null;

        private string m_loginAgentReturnAuthToken = null;
        private string m_loginAgentReturnGameUserId = null;

        private float m_netLoseConnectFlagTime = 0;
        private const float NetLoseConnectWaitInterval = 0.5f;
        private const float LoginAgentTimeoutSeconds = 20.0f;

        private string m_loginAnnouncementStr = null;
        private Action m_actionOnloginAnnouncementConfirm = null;
        private string m_lastErrorMessage = null;
        
        private class Hostname2Ip
        {
            public Hostname2Ip(string hostname)
            {
                m_hostname = hostname;
                m_thread = new Thread(ThreadProc);
                m_thread.Start();
            }

            public void Destroy()
            {
                if (m_thread != null)
                {
                    m_thread.Abort();
                }

                m_thread = null;
                m_isThreadExit = true;
            }

            public bool isDone
            {
                get { return m_isThreadExit; }
            }

            public string ip
            {
                get { return m_ip; }
            }

            void ThreadProc()
            {
                m_ip = Hostname2IP(m_hostname);
                m_thread = null;
                m_isThreadExit = true;
            }

            string Hostname2IP(string hostname)
            {
                try
                {
                    IPAddress ipaddr;
                    if (IPAddress.TryParse(hostname, out ipaddr))
                    {
                        return ipaddr.ToString();
                    }
                    return System.Net.Dns.GetHostEntry(hostname).AddressList[0].ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }


            Thread m_thread;
            bool m_isThreadExit;
            string m_ip;
            readonly string m_hostname;
        }

        private static string m_prefKeyForLastLoginServerIP = "LastLoginServerIP";
        private static string m_prefKeyForLastLoginServerPort = "LastLoginServerPort";
        private static string m_prefKeyForAccountName = "AccountName";
        private static string m_prefKeyForSessionToken = "SessionToken";

        private int m_sendLogClickCountNow = 0;
        private const int SendLogClickNeedCount = 5;

        private int m_loginSessionOutTimeCount = 0;
        private const int LoginSessionOutTimeMaxCount = 3;

        protected string m_serverInfoTxt = string.Empty;
        private LoginBGTask m_bgTask;
        protected bool m_isLoginBGTaskReadyToShow;
        protected const int GetServerInfoFixedTime = 30;

        public LoginUITask(string name) : base(name)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (PlayerPrefs.HasKey("LoginSessionOutTimeCount"))
            {
                m_loginSessionOutTimeCount = PlayerPrefs.GetInt("LoginSessionOutTimeCount");
            }
            else
            {
                m_loginSessionOutTimeCount = 0;
            }
            GraphicSettingHelper.SetShadowDistance(10.0f);
            Debug.Log($"LoginUITask:OnStart m_loginSessionOutTimeCount = {m_loginSessionOutTimeCount}");
            PDSDK.Instance.eventSwitchUserSuccessCallback += OnSwitchUserSuccessCallback;

            var ret = base.OnStart(intent, onPipelineEnd);
            var retLogin = StartLoginBGTask();
            PlayLoginUITaskBGM();
            m_sendLogClickCountNow = 0;
            return ret && retLogin;
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnableUIInput(true);
            var ret = base.OnResume(intent, onPipelineEnd);
            var retLogin = StartLoginBGTask();
            m_sendLogClickCountNow = 0;
            return ret && retLogin;
        }
        protected override bool IsSDKLogin()
        {
            return GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK;
        }

        protected override void ClearContextOnIntentChange(UIIntent newIntent)
        {
            m_loginTaskState = LoginState.SDKInitEnd;
            if (m_mainCtrl != null)
            {
                m_mainCtrl.UpdateLoginMessage(string.Empty);
            }
        }

        protected override void OnStop()
        {
            if (m_bgTask != null)
            {
                m_bgTask.Stop();
            }

            UnRegisterConfigDataInfoEvent();
            PDSDK.Instance.eventSwitchUserSuccessCallback -= OnSwitchUserSuccessCallback;
            base.OnStop();
        }

        protected override void OnPause()
        {
            if (m_bgTask != null)
            {
                m_bgTask.Pause();
            }
            base.OnPause();
        }

        private void RegisterConfigDataInfoEvent()
        {
            var a_playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (a_playerContext != null)
            {
                a_playerContext.EventOnConfigDataMD5InfoNtf += OnConfigDataMd5InfoNtf;
            }
        }

        private void UnRegisterConfigDataInfoEvent()
        {
            var a_playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (a_playerContext != null)
            {
                a_playerContext.EventOnConfigDataMD5InfoNtf -= OnConfigDataMd5InfoNtf;
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length == 0)
            {
                return;
            }

            m_mainCtrl = m_uiCtrlArray[0] as LoginUIController;
            m_userSettingSwitchLanguageUIController = m_uiCtrlArray[1] as UserSettingSwitchLanguageUIController;
            m_mainCtrl.SetButtonClickListener("SwitchAccountButton", OnChangeAccountButtonClick);
            m_mainCtrl.SetButtonClickListener("MovieButton", OnMovieButtonClick);
            m_mainCtrl.SetButtonClickListener("EnterGameButton", OnEnterGameButtonClick);
            m_mainCtrl.SetButtonClickListener("SendLogBtn", OnSendLogBtnClick);
            m_mainCtrl.SetButtonClickListener("AnnoucementConfirmButton", OnLoginAnnoucementConfirmButtonClick);
            m_mainCtrl.SetButtonClickListener("AnnoucementButton", OnLoginAnnoucementButtonClick);
            m_mainCtrl.SetButtonClickListener("LanguageButton", OnLanguageButtonClick);

            m_userSettingSwitchLanguageUIController.EventOnSwitchLanguageItemClick += OnLanguageAplayButtonClick;
            m_mainCtrl.SetButtonClickListener("m_languageConfirmBoxReloginButton", OnLanguageGroupConfirmButtonClick);
            m_mainCtrl.SetButtonClickListener("m_languageConfirmBoxCancelButton", OnLanguageGroupCloseButtonClick);
        }

        protected override void UpdateView()
        {
            Debug.Log("loginUITask UpdateView()");
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);

                RegUpdateViewPlayingEffect(null, 0, null);
                m_mainCtrl.EventOnLogoAnimationFinished += OnLogoAnimationFinished;

                m_mainCtrl.SetVersionText(string.Format(
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GameVersion),
                    Application.version, ResourceManager.Instance.GetBundleDataBasicVersion(), ResourceManager.Instance.GetBundleDataVersion()));
                m_mainCtrl.SwitchMode("ShowLogoAnimation");
            }
        }

        private void OnLogoAnimationFinished()
        {
            Debug.Log("LoginUITask::OnLogoAnimationFinished");
            UnregUpdateViewPlayingEffect(null, false);
            m_mainCtrl.EventOnLogoAnimationFinished -= OnLogoAnimationFinished;
        }

        protected override void PostOnLoadAllResCompleted()
        {
            m_bgTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            base.PostOnLoadAllResCompleted();
        }

        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted() && m_isLoginBGTaskReadyToShow;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        protected override void MakeSDKLogout()
        {
            Debug.Log("LoginUITask::MakeSDKLoginOut");
            
            base.MakeSDKLogout();

            ShowLoadingState(true);
            m_mainCtrl.OutputDebugMsg("Sdk登出中...");

            if (s_sdkLogined)
            {
                StartPdSdkLogout();
            }
            else
            {
                OnSDKLogout(true);
            }
        }

        protected override void OnSDKLogout(bool isSuccess)
        {
            Debug.Log("LoginUITask::OnSDKLoginOut");
            ShowLoadingState(false);
            base.OnSDKLogout(isSuccess);
        }

        protected override IEnumerator DownloadGameServerLoginAnnouncementBeforeSDKLogin(bool loginSDk, Action<bool, bool> onEnd)
        {
            Debug.Log("LoginUITask：DownloadGameServerLoginAnnouncementBeforeSDKLogin");
            m_mainCtrl.OutputDebugMsg("sdk登录前下载公告...");

            if (IsSDKLogin())
            {
                EnableUIInput(false);
                ShowLoadingState(true);
                bool isDownLoadComplete = false;
                bool isDownLoadSuccess = false;
                m_corutineHelper.StartCorutine(HttpUtil.DownloadFileFromHttp(GetLoginAnnouncementUrl(), (res, www) =>
                {
                    isDownLoadComplete = true;
                    isDownLoadSuccess = res;
                    if (isDownLoadSuccess)
                    {
                        m_loginAnnouncementStr = www.text;
                    }
                    else
                    {
                        m_loginAnnouncementStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginAgentLoginDataError);
                    }
                }));
                while (!isDownLoadComplete)
                {
                    yield return null;
                }

                Debug.Log($"DownloadGameServerLoginAnnouncementBeforeSDKLogin {isDownLoadSuccess}");

                if (isDownLoadSuccess)
                {
                    SDKHelper.SDKDebug("21","");
                    ShowLoadingState(false);  
                    if (onEnd != null)
                    {
                        onEnd(loginSDk, isDownLoadSuccess);
                    }
                }
                else
                {
                    EnableUIInput(true);
                    ShowLoadingState(false);
                    MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DownloadAnnouncementFailed), false, () =>
                    {
                        EnableUIInput(false);
                        SDKHelper.SDKDebug("21", "");
                        if (onEnd != null)
                        {
                            onEnd(loginSDk, isDownLoadSuccess);
                        }
                    });

                }
            }
        }
        
        protected string GetLoginAnnouncementUrl()
        {
            string url= GameTXTConfig.LoginAnnouncementURL;
            int index = url.Length - 4;

            string newUrl = url.Insert(index, string.Format("_{0}", GameManager.Instance.CurrLocalization));
            Debug.Log($"GetLoginAnnouncementUrl :{newUrl}, url:{url}");
            return newUrl;
        }

        protected override void OnDownloadGameServerLoginAnnouncementEndBeforeSDKLogin(bool loginSDK, bool isSuccess)
        {
            ShowLoadingState(false);
            base.OnDownloadGameServerLoginAnnouncementEndBeforeSDKLogin(loginSDK, isSuccess);     
        }

        protected override void StartSDKLogin()
        {
            Debug.Log("LoginUITask::StartSDKLogin");
            m_mainCtrl.OutputDebugMsg("Sdk登陆中...");
            
            base.StartSDKLogin();

            StartPdSdkLogin();
        }

        protected override void OnSDKLoginEnd(bool isSuccess)
        {
            base.OnSDKLoginEnd(isSuccess);
        }

        protected override void PostSDKLogin()
        {
            Debug.Log("LoginUITask::PostSDKLogin");            
            LogOutBoxUITask.CloseLogOutGameBox();
            bool bSuccess = PostPdSdkLogin();
            if (!bSuccess)
            {
                Debug.LogError("LoginUITask::sdk登录成功，但是数据出错，可能需要重新登录sdk");
                m_lastErrorMessage = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginAgentLoginDataError);
                RetryExecuteNetWork(MakeSDKLogout);
                return;
            }
            base.PostSDKLogin();
        }

        protected override void LaunchEnterGameUIWithGameSettingTokenAndServer()
        {
            Debug.Log("LoginUITask::LaunchEnterGameUIWithGameSettingTokenAndServer");
            var setting = GameManager.Instance.GameClientSetting;
            if (string.IsNullOrEmpty(setting.LoginSetting.GameServerAddress) ||
                (setting.LoginSetting.GameServerPort == 0) || string.IsNullOrEmpty(setting.LoginSetting.LoginAccount))
            {
                Debug.LogError("setting.GameServerAddress or setting.GameServerPort or setting.LoginAccount error");
                return;
            }

            m_authLoginServerAddress = setting.LoginSetting.GameServerAddress;
            if (PlayerPrefs.HasKey(m_prefKeyForLastLoginServerIP))
            {
                var ip = PlayerPrefs.GetString(m_prefKeyForLastLoginServerIP);
                if (ip != m_authLoginServerAddress)
                {
                    m_hasUserSettingChanged = true;
                }
            }
            m_authLoginServerPort = setting.LoginSetting.GameServerPort;
            if (PlayerPrefs.HasKey(m_prefKeyForLastLoginServerPort))
            {
                var port = PlayerPrefs.GetInt(m_prefKeyForLastLoginServerPort);
                if (port != m_authLoginServerPort)
                {
                    m_hasUserSettingChanged = true;
                }
            }

            m_gameUserId = setting.LoginSetting.LoginAccount;
            if (PlayerPrefs.HasKey(m_prefKeyForAccountName))
            {
                var account = PlayerPrefs.GetString(m_prefKeyForAccountName);
                if (account != m_gameUserId)
                {
                    m_hasUserSettingChanged = true;
                }
            }

            m_authtoken = PlayerContextBase.CreateFakeAuthToken(m_gameUserId, "passwd");

            LaunchEnterGameUI();
        }

        protected override void LaunchEnterGameUIWithUIInputAccountAndServer()
        {
            InitAuthLoginServerInfo();
            LaunchEnterGameUI();
        }

        protected override IEnumerator DownloadGameServerLoginAnnouncement(Action<bool> onEnd)
        {
            EnableUIInput(false);
            yield return null;

            onEnd(false);
        }

        protected override void ShowGameServerLoginAnnouncementUI(Action onEnd = null)
        {
            m_mainCtrl.SetAnnouncement(m_loginAnnouncementStr);
            m_mainCtrl.SetAnnouncementActivity(true);

            m_actionOnloginAnnouncementConfirm = onEnd;
        }

        protected override void ShowEnterGameUI()
        {
            EnableUIInput(true);
            base.ShowEnterGameUI();

            if (m_mainCtrl != null)
            {
                m_mainCtrl.OutputDebugMsg("等待EnterGame中...");
                SetLoginUICtrlMode();
                if(!IsSDKLogin() && !IsEditorTestLogin())
                {
                    m_mainCtrl.SetServerIpAndPort(m_authLoginServerAddress, m_authLoginServerPort);
                    m_mainCtrl.SetAccountInput(m_gameUserId);
                }
            }
        }

        protected override bool IsNeedSelectServer()
        {
            return true;
        }
        
        protected override IEnumerator DownloadServerList(Action<bool> onEnd)
        {
            Debug.Log("LoginUITask:::DownloadServerList 下载服务器信息文本");
            m_mainCtrl.OutputDebugMsg("下载服务器列表中...");

            EnableUIInput(false);
            ShowLoadingState(true);

            // 重置数据
            m_serverInfoTxt = string.Empty;

            // 获取数据
            yield return HttpUtil.DownloadFileFromHttp(GameTXTConfig.ServerInfoTxtURL, (res, www) =>
            {
                Debug.Log($"LoginUITask:::DownloadServerList 下载结果: {res}");
                m_serverInfoTxt = www.text;
                if (onEnd != null)
                {
                    onEnd(res);
                }
            });
        }

        protected override void OnDownloadServerListEnd(bool isSuccess)
        {
            Debug.Log("LoginUITask:::OnDownloadServerListEnd");
            EnableUIInput(true);
            ShowLoadingState(false);

            if (isSuccess)
            {
                Debug.Log("LoginUITask:::OnDownloadServerListEnd 初始化服务器本地信息");
                ServerInfoTxtConfig.Instance.InitServerInfoConfig(m_serverInfoTxt);
                OnGameServerConfirmed(string.Empty);
            }

            FixedTimeForGetServerInfo();
  
        }

        protected override string GetLastLoginedServerId()
        {
            return string.Empty;
        }

        protected override void InitServerCtxByServerId(string serverId)
        {
        }

        protected override IEnumerator StartLoginAgentLogin(Action<int, string, string> onEnd)
        {
            Debug.Log("LoginUITask::StartLoginAgentLogin");
            m_loginTaskState = LoginState.StartLoginAgentLogin;
            m_mainCtrl.OutputDebugMsg("EnterGame-LoginAgent中...");
            var inLoginStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StartConnectGameServer);
            m_mainCtrl.UpdateLoginMessage(inLoginStr);

            bool? ret = null;
            if (IsSDKLogin())
            {
                yield return StartSdkLoginAgentLogin((lret) => ret = lret);

                if (ret != null && ret == false)
                {
                    ClearGameServerLoginState();
                    onEnd(-1, string.Empty, string.Empty);
                    yield break;
                }

                m_authLoginServerAddress = GameTXTConfig.GameServerAddress;
                m_authLoginServerPort = GameTXTConfig.GameServerPort;
                m_authLoginServerDomain = GameTXTConfig.GameServerDomain;
                m_gameUserId = m_loginAgentReturnGameUserId;
                m_authtoken = m_loginAgentReturnAuthToken;
                Debug.Log($"LoginUITask::OnLoginAgentLoginSuccess userId:{m_gameUserId}");
            }


            // LoginAgent 登录成功，检查 sdk 账号切换
            if (PlayerPrefs.HasKey(LoginUITask.m_prefKeyForAccountName))
            {
                var preUserId= PlayerPrefs.GetString(LoginUITask.m_prefKeyForAccountName);
                if (preUserId != m_gameUserId)
                {
                    Debug.Log($"LoginUITask::sdk登录过程中切换账号 preUserId = {preUserId} : m_gameUserId = {m_gameUserId} ");
                    m_hasUserSettingChanged = true;
                }
            }
            yield return null;
            onEnd(0, m_gameUserId, m_authtoken);
        }

        protected IEnumerator StartSdkLoginAgentLogin(Action<bool> onEnd)
        {
            m_lastErrorMessage = string.Empty;

            // 发起get请求
            var loginAgentUrl = GetLoginAgentUrlFromSdk();
            Debug.Log($"LoginUITask::StartSdkLoginAgentLogin url: {loginAgentUrl}");
            var www = new WWW(loginAgentUrl);

            float timeoutTime = Time.unscaledTime + LoginAgentTimeoutSeconds;
            bool isTimeout=false;
            yield return CommonUIUtil.WaitUntil(() =>
            {
                var now = Time.unscaledTime;
                if (now > timeoutTime)
                {
                    www.Dispose();
                    isTimeout = true;
                    return true;
                }
                else
                {
                    return www.isDone;
                }
            });

            if (isTimeout)
            {
                Debug.LogError($"LoginUITask::StartSdkLoginAgentLogin Failure : {loginAgentUrl} out off time {LoginAgentTimeoutSeconds}");
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogErrorFormat("LoginUITask::StartSdkLoginAgentLogin Failure www error : {0} {1}", loginAgentUrl, www.error);
            }
            else
            {
                // 解析返回值
                Debug.Log($"LoginUITask::StartSdkLoginAgentLogin Success : {loginAgentUrl}");
                var status = string.Empty;
                var platformName = string.Empty;
                var userId = string.Empty;
                var token2 = string.Empty;
                var error = string.Empty;

                if (ParseLoginAgentAck(www.text, ref status, ref platformName, ref userId, ref token2, ref error))
                {
                    if (status.Equals("ok"))
                    {
                        Debug.Log($"LoginUITask::StartSdkLoginAgentLogin Successed\r\nplatformName={platformName} userID={userId}\r\nerror={error}-");
                        m_loginAgentReturnAuthToken = token2;
                        m_loginAgentReturnGameUserId = userId;
                        if (onEnd != null)
                        {
                            onEnd(true);
                        }
                        yield break;
                    }
                    else
                    {
                        var converterror = GetConvertErrorCode(error);
                        m_lastErrorMessage = StringFormatUtil.GetStringInStringTableWithId(converterror);
                        Debug.LogError($"LoginUITask::StartSdkLoginAgentLogin http ERROR org = {error} Type = {converterror}");
                    }
                }
                else
                {
                    Debug.LogError("LoginUITask::StartSdkLoginAgentLogin ParseLoginAgentAck ERROR!!!");
                }
            }

            if (String.IsNullOrEmpty(m_lastErrorMessage))
            {
                m_lastErrorMessage = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginConnectServerError);
            }

            if (onEnd != null)
            {
                onEnd(false);
            }
            yield break;
        }



        private string GetLoginAgentUrlFromSdk()
        {
            switch (m_currSdkType)
            {
                case SdkTypePdSdk:
                {
                    var result = $"{GameTXTConfig.LoginAgent}?opcode={WWW.EscapeURL(m_pdsdkLoginReturnOpcode)}&channelId={WWW.EscapeURL(m_pdsdkLoginReturnChannelId)}&data={WWW.EscapeURL(m_pdsdkLoginReturnData)}&deviceId={WWW.EscapeURL(PDSDK.Instance.GetDeviceID())}";
                    return result;
                }
            }
            return string.Empty;
        }

        protected override void LoginAgentLoginEnd(int errCode,string loginUserId, string authToken)
        {
        
            Debug.Log("LoginUITask::LoginAgentLoginEnd");
            base.LoginAgentLoginEnd(errCode, loginUserId,authToken);
            if(errCode!=0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginConnectServerError));
                ShowEnterGameUI();                
            }
        }

        protected override void StartAuthLogin()
        {
            RecordUserLoginInfo();
            
            Debug.Log("LoginUITask::StartAuthLogin");
            m_mainCtrl.OutputDebugMsg("EnterGame-AuthLogin中...");

            base.StartAuthLogin();

            GameManager.Instance.IsLoginUserSettingChanged = m_hasUserSettingChanged;
            Debug.Log("LoginUITask:: StartAuthLogin m_hasUserSettingChanged = false");
            m_hasUserSettingChanged = false;
        }

        protected override bool StartGameAuthLogin()
        {
            var ret = base.StartGameAuthLogin();

            return ret;
        }

        protected override bool OnLoginByAuthTokenAck(int ret, string sessionToken, bool needRedirect)
        {
            Debug.Log("LoginUITask::OnLoginByAuthTokenAck");
            var retValue = base.OnLoginByAuthTokenAck(ret, sessionToken, needRedirect);
            if (retValue && ret == 0)
            {
                try
                {
                    Debug.Log("LoginUITask::OnLoginByAuthTokenAck save sessionToken");
                    PlayerPrefs.SetString(m_prefKeyForSessionToken, sessionToken);
                    PlayerPrefs.Save();
                }
                catch (Exception ex)
                {
                    Debug.LogError($"LoginUITask::OnLoginByAuthTokenAck Exception: {ex.Message}");
                }
            }
            else
            {
                if (ret == -11)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_LoginAuthTokenFail_ErrorCode_11);

                    PostDelayTimeExecuteAction(() =>
                    {
                        ClearSessionTokenCache();
                        MakeSDKLogout();
                    }, 2.0f);

                    return retValue;
                }

                if (!retValue)
                {
                    Debug.LogError("OnLoginByAuthTokenAck error: " + ret);

                    if (ret == -10)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ServerIsFull);
                    }
                    else if (ret == -7)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SameAccountLogin);
                    }
                    else if (ret == -8)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AccountNameOrPasswordWrong);
                    }
                    else if (ret == -9)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AccountBan);
                    }
                    else if (ret == -4)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InvalidClientVersion);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ConnectServerFailed);
                    }

                    ShowEnterGameUI();
                }
            }

            return retValue;
        }

        protected override bool StartGameSessionLogin()
        {
            Debug.Log("LoginUITask::StartGameSessionLogin");
            m_mainCtrl.OutputDebugMsg("EnterGame-SessionLogin中...");

            var playerCtx = GameManager.Instance.PlayerContext;
            return playerCtx.StartGameSessionLogin();
        }

        protected override bool OnLoginBySessionTokenAck(int ret)
        {
            var retValue = base.OnLoginBySessionTokenAck(ret);
            
            if (!retValue)
            {
                Debug.LogError($"LoginUITask::OnLoginBySessionTokenAck error: {ret}");

                ClearSessionTokenCache();

                UIManager.Instance.StopUITask("ScreenFadeInOutUITask");
                if (ret == -10)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ServerIsFull);
                }
                else if (ret == -5)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_WaitingLoginMsgAckOutTime);
                }
                else if (ret == -6)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InvalidClientVersion);
                }
                else if (ret == -7)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AccountBan);
                }
                else if (ret == -4)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_LoginErrorAccountAlreadyOnline);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ConnectServerFailed);
                }

                ShowEnterGameUI();
            }
            else
            {
                m_loginSessionOutTimeCount = 0;
                PlayerPrefs.SetInt("LoginSessionOutTimeCount", 0);
                PlayerPrefs.Save();
                RegisterConfigDataInfoEvent();
            }
            return retValue;
        }

        protected override void OnConfigDataMd5InfoNtf(string fileNameWithErrorMd5, string localMd5, string serverMd5)
        {
            base.OnConfigDataMd5InfoNtf(fileNameWithErrorMd5, localMd5, serverMd5);
        }

        protected override void OnPlayerInfoInitEnd()
        {
            Debug.Log("LoginUITask::OnPlayerInfoInitEnd");
            GameManager.Instance.IsLoginUserSettingChanged = false;
            if (IsSDKLogin())
            {
                PDSDK.Instance.StartGame(SDKHelper.PDSDKStartGameJsonString);
                Debug.Log($"PDSDK.Instance.StartGame(PDSDKStartGameJsonString) : {SDKHelper.PDSDKStartGameJsonString}");
            }

            SendEnterWorldReq();
        }

        protected override void StartPlayerInfoInitReq()
        {
            Debug.Log("LoginUITask::StartPlayerInfoInitReq");

            var playerInfoInitStr =
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InitializingPlayerInfo);
            m_mainCtrl.UpdateLoginMessage(playerInfoInitStr);
            m_loginTaskState = LoginState.StartPlayerInfoInit;

            SetClientSystemPushInfoSyncNtf();
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.InitDataSections();
            var task = new PlayerInfoInitReqNetTask(true);
            task.EventOnStop += stoppedTask =>
            {
                var returnTask = stoppedTask as PlayerInfoInitReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    Debug.Log("LoginUITask::StartPlayerInfoInitReq returnTask.IsNetworkError");
                    ClearGameServerLoginState();
                    ShowEnterGameUI();
                    return;
                }

                switch (returnTask.InitReqState)
                {
                    case PlayerInfoInitReqNetTask.InitReqResultState.CreateCharactor:
                        CreateTempCharacterAndEnterSpace();
                        break;
                    case PlayerInfoInitReqNetTask.InitReqResultState.InitEndNtf:
                        OnPlayerInfoInitEnd();
                        PlayerPrefs.SetInt("SavedGrandFaction", (int)playerContext.m_motherLand);
                        break;
                }
            };
            task.Start();
        }

        protected void CreateTempCharacterAndEnterSpace()
        {
            var factionID = GrandFaction.GrandFaction_NEF;

            ProfessionType profession = (ProfessionType)UnityEngine.Random.Range(1, 4);

            var faction2AvatarIDDict = CharacterUITask.GetFactionProf2ResIdDict();
            var avatarIDs = faction2AvatarIDDict[CharacterUITask.GetFactionProfKey(factionID, profession)];

            var avatarID = 0;
            var gender = GenderType.GenderType_Male;
            if (avatarIDs.Count == 0)
            {
                Debug.LogError($"Invalid empty avatar list! faction = {factionID}, profession = {profession}");
            }
            else
            {
                var avatarIDIndex = UnityEngine.Random.Range(0, avatarIDs.Count);
                avatarID = avatarIDs[avatarIDIndex];
                var npcTalkerResInfo = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(avatarID);
                gender = npcTalkerResInfo.Gender;
            }

   
            var id = System.Guid.NewGuid();
            var name = id.ToString();
            var task = new CreateCharactorReqNetTask(name, factionID, profession, avatarID, gender);
            task.EventOnStop += stoppedTask =>
            {
                var returnTask = stoppedTask as CreateCharactorReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    ClearGameServerLoginState();
                    ShowEnterGameUI();
                    return;
                }

                if (returnTask.CreateCharactorResult == (int)(CreateCharactorReq.CreateCharactorResult.OKResult))
                {
                    StartPlayerInfoInitReq();
                }
                else
                {
                    Debug.LogError("CreateTempCharacter failed, ack res = " + returnTask.CreateCharactorResult);
                    ClearGameServerLoginState();
                    ShowEnterGameUI();
                }
            };
            task.Start();
        }

        protected void SendEnterWorldReq()
        {
            Debug.Log("LoginUITask::SendEnterWorldReq 11");
            var task = new WorldEnterReqNetTask(true);
            task.EventOnStop += stoppedTask =>
            {
                var returnTask = stoppedTask as WorldEnterReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    Debug.Log("LoginUITask::SendEnterWorldReq returnTask.IsNetworkError");
                    ClearGameServerLoginState();
                    ShowEnterGameUI();
                    return;
                }

                if (returnTask.ResultState == WorldEnterReqNetTask.WorldEnterReqResultState.EnterWorldFailed)
                {
                    if (returnTask.m_result == -3)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil
                            .GetStringInStringTableWithId(StringTableId.StringTableId_EnterWorldErrorSolarSystemFull));
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindow(
                            StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginEnterWorldError));
                    }

                    ClearGameServerLoginState();
                    ShowEnterGameUI();
                    return;
                }

                if (GameManager.Instance.IsMemoryRich())
                {
                    var reserveSet = SolarSystemTask.CollectResPathForReserve();// 星系预生成资源
                    var c = SpaceStationUITask.CollectResPathForReserve();// 空间站界面预加载资源
                    reserveSet.UnionWith(c);

                    const int duration = 1800;
                    const bool isLod = true;
                    // 两段淡入淡出使用 80%
                    const float rate0 = 0.8f;
                    // 使用 eventOnAssetLoaded 驱动进度计算
                    const int resMaxLoadCount = 6;
                    int reserveAssetTotalCount = reserveSet.Count * resMaxLoadCount;
                    int loadedAssetCount = 0;
                    Action onAssetLoaded = () =>
                    {
                        loadedAssetCount += 1;
                        var t = loadedAssetCount / (float)reserveAssetTotalCount;
                        t = t > 1 ? 1 : t;
                        ScreenFadeInOutUITask.UpdateProcessValue(rate0 * t);
                    };
                

                    ScreenFadeInOutUITask.StartFadeOut(false, () =>
                    {
                        ResourceManager.Instance.EventOnAssetLoaded += onAssetLoaded;

                        ResourceManager.Instance.StartReserveAssetsCorutine(reserveSet, 
                            new Dictionary<string, UnityEngine.Object>(), 
                            () =>
                            {
                                ResourceManager.Instance.EventOnAssetLoaded -= onAssetLoaded;
                                OnEnterWorldAck(returnTask);
                            }, isLod: isLod, durationTime: duration);
                   
                    }, true, true);
                }
                else
                {
                    OnEnterWorldAck(returnTask);
                }
            };
            task.Start();
        }


        /// <summary>
        /// 进入游戏 EnterWorldAck, 根据 m_space03ServerID, m_solarSystemServerID 判断当前所属的Space (封装代码版)
        /// </summary>
        /// <param name="task"></param>
        protected void OnEnterWorldAck(WorldEnterReqNetTask task)
        {
            switch (task.ResultState)
            {
                case WorldEnterReqNetTask.WorldEnterReqResultState.SpaceEnter:
                    Stop();
                    SolarSystemTask.StartSolarSystemTask(EnterSolarSystemType.FromLogin);
                    CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
                    SendNecessaryReqToServer();
                    break;

                case WorldEnterReqNetTask.WorldEnterReqResultState.SpaceStationEnter:
                    var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    var lb = context.GetLBUserGuide() as LogicBlockUserGuideClient;
   
                    if (!lb.IsStepGroupAlreadyCompleted(ResetCharacterInfoUITask.ResetCharacterUserGuideGroupId) 
                        )
                    {
                        Pause();
#if UNITY_ANDROID || UNITY_IOS
                        SDKHelper.SDKDebug("26", "");
#endif
                        CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
                        CGPlayerUITask.StartPlayCG("camera_All_720P.usm", () =>
                        {
                            var intent = new UIIntentCustom(ResetCharacterInfoUITask.UITaskName,
                                CharacterUITask.UIMODE_CREATECHARACTER);
                            UIManager.Instance.StartUITask(intent);
                        }, EllaLio.ProjectX.Runtime.UI.CGPlayerUITask.CGLogicType.Prelude);
                    }
                    else
                    {
                        Stop();
                        CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
                        SendNecessaryReqToServer();
                        SpaceStationUITask.StartSpaceStationUITaskWithPrepare((res) =>
                        {
                            if (!res)
                            {
                                GameManager.Instance.Return2Login(false, true);
                                Debug.LogError("StartSpaceStationUITask error: start SpaceStationMainTask fail");
                            }
                        });
                    }
                    break;
            }

            CommonUITaskHelper.ApplyUserSettings();
        }

        protected void SendNecessaryReqToServer()
        {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (!playerContext.SendTeamInfoReq())
            {
                Debug.LogError("ReloginUITask.SendNecessaryReqToServer failed, SendTeamInfoReq error!");
            }
        }

        protected override void LauncheMainUI()
        {
        }

        protected void LaunchCharacterUI(string intentMode)
        {
            Pause();
            var intent = new UIIntentCustom(CharacterUITask.UITaskName, intentMode);
            intent.SetParam("UserID", m_gameUserId);
            UITaskBase newTask = UIManager.Instance.StartUITask(intent);
            if (newTask == null)
            {
                Debug.Log($"{CharacterUITask.UITaskName} start fail");
            }
        }

        protected override void OnWaitingMsgAckOutTime()
        {
            bool errorNeedTip = false;
            switch (m_loginTaskState)
            {
                case LoginState.StartAuthLogin:
                    Debug.LogError("wait for AuthLoginAckMsg out of time");
                    errorNeedTip = true;
                    var c1 = StringFormatUtil
                                .GetStringInStringTableWithId(StringTableId.StringTableId_WaitingLoginMsgAckOutTime);
                    TipWindowUITask.ShowTipWindow(c1);

                    m_mainCtrl.UpdateLoginMessage(c1);
                    break;

                case LoginState.StartSessionLogin:
                    Debug.LogError("wait for SessionLoginAckMsg out of time");
                    errorNeedTip = true;
                    var c2 = StringFormatUtil
                                .GetStringInStringTableWithId(StringTableId.StringTableId_WaitingLoginMsgAckOutTime);
                    TipWindowUITask.ShowTipWindow(c2);

                    m_mainCtrl.UpdateLoginMessage(c2);

                    m_loginSessionOutTimeCount += 1;

                    if(m_loginSessionOutTimeCount >= LoginSessionOutTimeMaxCount)
                    {
                        m_loginSessionOutTimeCount = 0;
                        ClearSessionTokenCache();
                    }
                    PlayerPrefs.SetInt("LoginSessionOutTimeCount", m_loginSessionOutTimeCount);
                    PlayerPrefs.Save();

                    break;
                default:
                    break;
            }

            if (errorNeedTip)
            {
                ClearGameServerLoginState();
                ShowEnterGameUI();
            }
        }

        protected void StartPdSdkLogout()
        {

            Debug.Log("LoginUITask::StartPdSdkLoginOut");
            m_mainCtrl.OutputDebugMsg("PdSdk登出中...");
            PDSDK.Instance.m_eventLogoutCallback += OnPdSdkLoginOutEnd;
            ExecuteNetWorkOnNetReachable(() =>
            {
                PDSDK.Instance.Logout("YOUR_PD_SDK_APP_NAME");
            });
        }

        protected void OnPdSdkLoginOutEnd(bool isSuccess)
        {
            Debug.Log($"LoginUITask::StartPdSdkLoginOut isSuccess: {isSuccess}");
            PDSDK.Instance.m_eventLogoutCallback -= OnPdSdkLoginOutEnd;
            if(isSuccess)
            {
                OnSDKLogout(true);
            }
            else
            {
                Debug.LogError("LoginUITask:::OnPdSdkLoginOutEnd  faild, RetryExecuteNetWork MakeSDKLoginOut");
                m_lastErrorMessage = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginConnectServerError);
                RetryExecuteNetWork(StartPdSdkLogout);
            }
        }

        protected void StartPdSdkLogin()
        {
            Debug.Log("LoginUITask::StartPDSDKLogin");
            m_mainCtrl.OutputDebugMsg("PdSdk登录中...");
            PDSDK.Instance.m_eventLoginCallback += OnPdSdkLoginEnd;
            SDKHelper.SDKDebug("4", "");
            ExecuteNetWorkOnNetReachable(() =>
            {
                PDSDK.Instance.Login("YOUR_PD_SDK_APP_NAME");
            });
        }

        protected void OnPdSdkLoginEnd(bool isSuccess)
        {
            Debug.Log($"LoginUITask:::OnPDSDKLoginEnd  isSuccess: {isSuccess}");
            if (isSuccess)
            {
                PDSDK.Instance.m_eventLoginCallback -= OnPdSdkLoginEnd;
                OnSDKLoginEnd(true);
            }
            else
            {
                PDSDK.Instance.m_eventLoginCallback -= OnPdSdkLoginEnd;
                OnSDKLoginEnd(false);
            }
        }

        protected bool PostPdSdkLogin()
        {
            Debug.Log("LoginUITask::PostPdSdkLogin");
            if (PDSDK.Instance.m_LoginResult.Count != 4)
            {
                Debug.LogError($"PDSDKLoginSuccess but result error, result count = {PDSDK.Instance.m_LoginResult.Count} ");
                return false;
            }

            SDKHelper.SDKDebug("20", "");
            m_pdsdkLoginReturnData = PDSDK.Instance.m_LoginResult[0];
            m_pdsdkLoginReturnOpcode = PDSDK.Instance.m_LoginResult[1];
            m_pdsdkLoginReturnChannelId = PDSDK.Instance.m_LoginResult[2];
            m_pdsdkLoginReturnCustomParams = PDSDK.Instance.m_LoginResult[3];

            Debug.Log($"PostPDSDKLogin() ok m_pdsdkLoginReturnData={m_pdsdkLoginReturnData}");
            Debug.Log($"PostPDSDKLogin() ok m_pdsdkLoginReturnOpcode={m_pdsdkLoginReturnOpcode}");
            Debug.Log($"PostPDSDKLogin() ok m_pdsdkLoginReturnChannelID={m_pdsdkLoginReturnChannelId}");
            Debug.Log($"PostPDSDKLogin() ok m_pdsdkLoginReturnCustomParams={m_pdsdkLoginReturnCustomParams}");
            
            SDKHelper.SDKDebug("7", "");

            return true;
        }

        protected StringTableId GetPdSdkConvertErrorCode(string errorcode)
        {
            switch (errorcode)
            {
                case "1001":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1001;
                case "1002":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1002;

                case "1099":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1099;
                case "1101":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1101;
                case "1102":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1102;
                case "1103":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1103;
                case "1104":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1104;
                case "1105":
                    return StringTableId.StringTableId_DralelinSDKErrorCode1105;
            }

            return StringTableId.StringTableId_DralelinSDKErrorCode1002;
        }

        protected override void OnGameServerConnected()  // connect to game server after login success
        {
            Debug.Log("LoginUITask::OnGameServerConnected");
            m_mainCtrl.UpdateLoginMessage(
                StringFormatUtil.GetStringInStringTableWithId(StringTableId
                    .StringTableId_ConnectToGameServerSuccess));
        }

        protected override void OnGameServerDisconnected()
        {
            if (m_loginTaskState == LoginState.RedirectWaitDisconnect)
            {
                StartSessionLogin();
            }
            else
            {
                ClearGameServerLoginState();
                ShowEnterGameUI();
            }
        }

        protected override void OnGameServerNetworkError()
        {
        }

        private void OnEnterGameButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnEnterGameButtonClick()");
            if (!IsUIInputEnable)
            {
                Debug.Log("OnEnterGameButtonClick(UIControllerBase controllerBase) !IsUITaskInputEnable()");
                return;
            }

            EnableUIInput(false);
            ShowLoadingState(true);
            CheckBundleDataVersion((res) =>
            {
                if (res)
                {
                    JsonData jd1 = new JsonData();
                    jd1["serverid"] = 0.ToString();
                    var jsonstring = jd1.ToJson();
                    SDKHelper.SDKDebug("25",jsonstring);

                    if (IsSDKLogin())
                    {
                        if (ServerInfoTxtConfig.Instance.IsServerNormal() ||
                            ServerInfoTxtConfig.Instance.IsUserIdValidUnderMaintenance(m_gameUserId))
                        {
                            Debug.Log("LoginUITask::OnEnterGameButtonClick 服务器状态正常 || UserId 正常");
                            ExecuteNetWorkOnNetReachable(EnterGame);
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ServerMaintenance));
                            ShowEnterGameUI();
                            Debug.Log($"LoginUITask::OnEnterGameButtonClick 服务器状态-{ServerInfoTxtConfig.Instance.ServersState}，UserId-{m_gameUserId}");
                        }
                    }
                    else
                    {
                        ExecuteNetWorkOnNetReachable(EnterGame);
                    }
                }
                else
                {
                    ShowLoadingState(false);
                    var mesg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BundleVersionMisMatch);
                    TopLayerMsgBoxUITask.ShowMsgBox(mesg, false, () =>
                    {
                        if (Application.platform == RuntimePlatform.WindowsEditor)
                        {
                            ShowEnterGameUI();
                        }
                        else
                        {
                            Application.Quit();
                        }
                    });
                }

            });
        }

        private void CheckBundleDataVersion(Action<bool> onEnd)
        {
            ExecuteNetWorkOnNetReachable(() =>
            {
                m_mainCtrl.OutputDebugMsg("检查bundle版本号中...");
                ResourceManager.Instance.StartCheckBundleDataVersion(onEnd);
            });
        }

        private void OnSendLogBtnClick(UIControllerBase controller)
        {
        }

   

        private void OnMovieButtonClick(UIControllerBase controllerBase)
        {
            UnityEngine.DynamicGI.UpdateEnvironment();
        }

        private void EnterGame()
        {
            Debug.Log("LoginUITask::EnterGame");
            if (!IsEditorTestLogin() && !IsSDKLogin())
            {
                if (m_mainCtrl.GetAccountInput() != m_gameUserId ||
                    m_mainCtrl.GetServerIp() != m_authLoginServerAddress ||
                    m_mainCtrl.GetServerPort() != m_authLoginServerPort)
                {
                    Debug.Log("LoginUITask::EnterGame  !IsEditorTestLogin()");
                    m_hasUserSettingChanged = true;
                }
            }
            if (m_hasUserSettingChanged)
            {
                ClearSessionTokenCache();
                LoginWithNewUserId();
            }
            else
            {
                var lastSessionToken = GetLastSessionToken();
                Debug.Log($"LoginUITask::EnterGame lastSessionToken present:{!string.IsNullOrEmpty(lastSessionToken)}");
                if (IsSessionTokenValid(lastSessionToken))
                {
                    Debug.Log("LoginUITask::EnterGame  lastSessionToken 有效");// check session token first
                    m_lastSessionToken = lastSessionToken;
                    StartSessionLogin();
                }
                else
                {
                    Debug.Log("LoginUITask::EnterGame  lastSessionToken 无效");
                    ClearSessionTokenCache();
                    LoginWithNewUserId();
                }
            }
        }

        private void LoginWithNewUserId()
        {
            Debug.Log("LoginUITask::LoginWithNewUserID");

            if (!IsSDKLogin() && !IsEditorTestLogin())
            {
                m_gameUserId = m_mainCtrl.GetAccountInput();
                m_password = m_mainCtrl.GetPasswordInput();
                m_authLoginServerAddress = m_mainCtrl.GetServerIp();
                m_authLoginServerPort = m_mainCtrl.GetServerPort();
                m_authtoken = PlayerContextBase.CreateFakeAuthToken(m_gameUserId, m_password);
            }

            OnEnterGameConfirmed();
        }

        private void OnChangeAccountButtonClick(UIControllerBase controllerBase)
        {
            MakeSDKLogout();
        }

        protected void OnLoginAnnoucementButtonClick(UIControllerBase controllerBase)
        {
            if(!IsSDKLogin())
            {
                return;
            }

            m_corutineHelper.StartCorutine(DownloadGameServerLoginAnnouncementBeforeSDKLogin(false,
                OnDownloadGameServerLoginAnnouncementEndBeforeSDKLogin));
  
        }


        protected void OnLoginAnnoucementConfirmButtonClick(UIControllerBase controllerBase)
        {
            m_mainCtrl.SetAnnouncementActivity(false);
            if (m_actionOnloginAnnouncementConfirm != null)
            {
                m_actionOnloginAnnouncementConfirm();
            }

            m_actionOnloginAnnouncementConfirm = null;
        }

        private void OnLanguageButtonClick(UIControllerBase ctrl)
        {
            UpdateLanguageSelectedPanel();
        }

        private void OnSwitchUserSuccessCallback()
        {
            Debug.Log("LoginUITask OnSwitchUserSuccessCallback() ");
            if(State == Task.TaskState.Running)
            {
                //切换账号相当于重新登录，重新执行一遍sdk登录流程
                OnPdSdkLoginEnd(true);
            }

        }

        /// <summary>
        /// 更新语言选择界面的UI
        /// </summary>
        public void UpdateLanguageSelectedPanel()
        {
            LanguageType languageType = CommonUIUtil.GetLangueTypeByLangeueSimpleName(GameManager.Instance.CurrLocalization);
            m_userSettingSwitchLanguageUIController.UpdateContentInfo(languageType);
            m_userSettingSwitchLanguageUIController.SetSwitchLanguagePanelShowOrHide(true);
        }
        private void OnLanguageAplayButtonClick(LanguageType type)
        {
            m_languageType = type;
            m_mainCtrl.SetSwitchLanguagePanelShowOrHide(true);
        }
        private void OnLanguageGroupConfirmButtonClick(UIControllerBase obj)
        {
            Debug.Log("LoginUITask::OnLanguageGroupConfirmButtonClick");
            Stop();
            ConfigDataLanguageInfo info = ConfigDataLoader.GetConfigDataLanguageInfo((int)m_languageType);
            if (GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK)
            {
                SDKHelper.SetSdkLangueType(info.SimpleName);
            }
            GameManager.Instance.SetLocalization(info.SimpleName, null);
        }
        private void OnLanguageGroupCloseButtonClick(UIControllerBase obj)
        {
            m_mainCtrl.SetSwitchLanguagePanelShowOrHide(false);
        }

        protected void FixedTimeForGetServerInfo()
        {
            var interval = 30;
            PostDelayTimeExecuteAction(() =>
            {
                m_corutineHelper.StartCorutine(HttpUtil.DownloadFileFromHttp(GameTXTConfig.ServerInfoTxtURL, (res, www) =>
                {
                    if (res)
                    {
                        Debug.Log("LoginUITask:::FixedTimeForGetServerInfo 成功获取 服务器信息文本");
                        ServerInfoTxtConfig.Instance.InitServerInfoConfig(www.text);
                    }
                    else
                    {
                         Debug.LogError($"[错误]LoginUITask:::TickForGetServerInfo 获取服务器信息文本 失败, 错误信息: {www.error}");
                    }

                    if(m_loginTaskState>=LoginState.DownloadLoginAnnouncement)
                    {
                        ShowEnterGameUI();
                    }

                    FixedTimeForGetServerInfo();
                }));

            }, interval);
        }

        protected bool StartLoginBGTask()
        {
            m_bgTask = LoginBGTask.StartLoginBgTask(OnLoadAllResCompletedInLoginBGTask, (GrandFaction)PlayerPrefs.GetInt("SavedGrandFaction"));
            if (m_bgTask == null)
            {
                Debug.LogError("Start LoginBGTask fail");
                return false;
            }

            return true;
        }

        protected void OnLoadAllResCompletedInLoginBGTask()
        {
            m_isLoginBGTaskReadyToShow = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        protected bool IsSessionTokenValid(string sessionToken)
        {
            if (string.IsNullOrEmpty(sessionToken))
            {
                return false;
            }

            var tokenObject = SessionToken.GetSessionObject(sessionToken);
            if (tokenObject == null || tokenObject.TimeStamp <= EllaLio.ZendaNex.Runtime.Timer.m_currTime || tokenObject.AuthId != m_gameUserId)
            {
                return false;
            }

            return true;
        }

        private string GetLastSessionToken()
        {
            var cacheTxt = string.Empty;
            try
            {
                if (PlayerPrefs.HasKey(m_prefKeyForSessionToken))
                {
                    cacheTxt = PlayerPrefs.GetString(m_prefKeyForSessionToken);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Get SessionTokenCacheFile failed , error :" + ex.Message);
            }

            return cacheTxt;
        }

        private void ClearSessionTokenCache()
        {
            Debug.Log($"LoginUITask::ClearSessionTokenCache");
            m_lastSessionToken = string.Empty;
            PlayerPrefs.DeleteKey(m_prefKeyForSessionToken);
        }

        private void InitAuthLoginServerInfo()
        {
            if (PlayerPrefs.HasKey(m_prefKeyForLastLoginServerIP))
            {
                m_authLoginServerAddress = PlayerPrefs.GetString(m_prefKeyForLastLoginServerIP);
                m_authLoginServerPort = PlayerPrefs.GetInt(m_prefKeyForLastLoginServerPort);
                m_gameUserId = PlayerPrefs.GetString(m_prefKeyForAccountName);
            }
            else
            {
                m_authLoginServerAddress = string.Empty;
                m_authLoginServerPort = 0;
                m_gameUserId = string.Empty;
            }
        }

        private void RecordUserLoginInfo()
        {
            Debug.Log($"RecordUserLoginInfo userId:{m_gameUserId}, ip:{m_authLoginServerAddress}, port:{m_authLoginServerPort}");
            PlayerPrefs.SetString(m_prefKeyForAccountName, m_gameUserId);
            PlayerPrefs.SetString(m_prefKeyForLastLoginServerIP, m_authLoginServerAddress);
            PlayerPrefs.SetInt(m_prefKeyForLastLoginServerPort, m_authLoginServerPort);
            PlayerPrefs.Save();
        }

        private void SetLoginUICtrlMode()
        {
            EnableUIInput(true);
            m_mainCtrl.SetEnterGameButtonText(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Login));
            m_mainCtrl.SetServerInMaintenance(IsSDKLogin() && !ServerInfoTxtConfig.Instance.IsServerNormal() &&
                                              !ServerInfoTxtConfig.Instance.IsUserIdValidUnderMaintenance(m_gameUserId));
            if (IsEditorTestLogin())
            {
                m_mainCtrl.SwitchMode("LoginWithSettings");
            }
            else if (IsSDKLogin())
            {
                m_mainCtrl.SwitchMode("ShowLogoAnimation_SDK");
            }
            else
            {
                m_mainCtrl.SwitchMode("LoginWithIPInput");
            }
        }

        private void PlayLoginUITaskBGM()
        {
            PlayLogicalSoundUtil.PlayBackGroundMusic(
                LogicalSoundResTableID.LogicalSoundResTableID_LoginBGMResFullPath, true);
        }

        private void ShowLoadingState(bool isShow)
        {
            m_mainCtrl.EnableLoadingEffect(isShow);
            m_mainCtrl.SwitchMode("HideAll");
        }

        private void SetClientSystemPushInfoSyncNtf()
        {
            //推送设置
            ClientOSType clientOSType = ClientOSType.PC;
            string clientID = string.Empty;
            if (GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK)
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.WindowsPlayer:
                        break;
                    case RuntimePlatform.Android:
                        clientOSType = ClientOSType.Android;
                        clientID = SDKHelper.GetPushToken();
                        break;
                    case RuntimePlatform.IPhonePlayer:
                        clientOSType = ClientOSType.IOS;
                        clientID = SDKHelper.GetPushToken();
                        break;
                    default:

                        break;
                }
            }


            ConfigData.LanguageType languageType = CommonUIUtil.GetLangueTypeByLangeueSimpleName(GameManager.Instance.CurrLocalization);
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.SendClientSystemPushInfoSyncNtf(clientOSType,clientID, (int)languageType);
        }

        protected override void OnStartRetryExecuteNetWork()
        {
            ShowLoadingState(false);
        }

        protected override void ShowNetworkErrorMsgBox(string msg, Action onConfirm)
        {
            m_mainCtrl.ShowNetworkErrorMsgBox(msg, onConfirm);
        }

        protected override string GetNetworkErrorMsg()
        {
            return m_lastErrorMessage;
        }

  

        private StringTableId GetConvertErrorCode(string errorcode)
        {
            switch(m_currSdkType)
            {
                case SdkTypePdSdk:
                    return GetPdSdkConvertErrorCode(errorcode);

            }
            return StringTableId.StringTableId_DralelinSDKErrorCode1002;
        }

        private bool ParseLoginAgentAck(string ackText, ref string status,ref string platformName,ref string userId,ref string token,ref string error)
        {
            try
            {
                var json = JsonMapper.ToObject(ackText);
                status = json["status"].ToString();
                if (status.Equals("ok"))
                {
                    platformName = json["platformName"].ToString();
                    userId = json["userId"].ToString();
                    token = json["token"].ToString();
                }
                else
                {
                    error = json["error"].ToString();
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError($"ParseLoginAgentAck Exception : {ex}");
                return false;
            }
        }

        protected override SceneLayerBase MainLayer
        {
            get
            {
                return m_layerArray == null || m_layerArray.Length == 0 ? null : m_layerArray[0];
            }
        }

        private LayerDesc[] m_layerDescArray = new LayerDesc[] 
        {
            new LayerDesc()
            {
                m_layerName = "LoginUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Login_ABS/LoginUIPrefabNEW.prefab",
                m_isUILayer = true,
            },
        };

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "LoginUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new EllaLio.ZendaNex.Runtime.TypeDNName("EllaLio.ProjectX.Runtime.UI.LoginUIController"),
                m_ctrlName = "LoginUIController",
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "LoginUILayer",
                m_attachPath = "./SwitchLanguagePanel",
                m_ctrlTypeDNName = new EllaLio.ZendaNex.Runtime.TypeDNName("EllaLio.ProjectX.Runtime.UI.UserSettingSwitchLanguageUIController"),
                m_ctrlName = "UserSettingSwitchLanguageUIController",
            },
        };

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
