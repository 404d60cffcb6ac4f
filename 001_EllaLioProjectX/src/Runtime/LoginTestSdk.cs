/*
 * A Unity component that stands in for a login SDK during testing, with Inspector flags deciding
 * whether init, login and logout succeed. Each operation waits one second through DelayExecute and
 * then raises its matching event with a success flag. Login first shows a message box and only
 * continues when that box's callback runs. All state lives on one instance reached through
 * Instance. Handlers must be attached before the delayed callback fires, because an event with no
 * subscribers is skipped.
 */
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    public class LoginTestSdk : MonoBehaviour
    {
        /// <summary>
        /// A successful login fills this with three entries, plus a fourth unless
        /// m_sdkLoginResultError is set, so the count (3 or 4) is how a result error shows up; a
        /// failed login leaves it empty.
        /// </summary>
        public List<string> m_loginResultList = new List<string>();

        [Header("SDK初始化结果")]
        public bool m_sdkInitFailed = false;

        [Header("SDK登录结果")]
        public bool m_sdkLoginFailed = false;

        [Header("SDK登录返回结果信息错误")]
        public bool m_sdkLoginResultError = false;

        [Header("SDK登出结果")]
        public bool m_sdkLogoutFailed = false;

        [Header("SDK userId")]
        public string m_loginUserId = "testuser000001";

        [Header("SDK LoginAgent www下载结果")]
        public bool m_loginAgentLoginWWWResultError = false;

        [Header("SDK LoginAgent www 错误字符串")]
        public string m_loginAgentLoginWWWErrorStr = string.Empty;

        [Header("SDK LoginAgent 结果解析")]
        public bool m_loginAgentLoginResultParseError = false;
        
        [Header("SDK LoginAgent 结果")]
        public bool m_loginAgentLoginResultStateError = false;

        [Header("Bundle版本号检查失败")]
        public bool m_bundleVersionCheckFailed = false;

        [Header("服务器不可用")]
        public bool m_serverDisactive = false;

        [Header("发送LoginAuthToken 错误")]
        public bool m_sendLoginAuthTokenFailed = false;

        [Header("LoginAuthToken 登录错误")]
        public bool m_loginAuthTokenFailed = false;

        [Header("LoginAuthToken 登录错误码")]
        public int m_loginAuthTokenErrorCode = 0;

        [Header("发送LoginSessionToken 错误")]
        public bool m_sendLoginSessionTokenFailed = false;

        [Header("LoginSessionToken 登录错误")]
        public bool m_loginSessionTokenFailed = false;

        [Header("LoginSessionToken 登录错误码")]
        public int m_loginSessionTokenErrorCode = 0;

        [Header("EnterWorld错误")]
        public bool m_enterWorldFailed = false;


        public void Init()
        {
            // IsInit is assigned before EventOnInitEnd is raised, so handlers that read IsInit
            // already see the new value.
            StartCoroutine(DelayExecute(new Action(() =>
            {
                IsInit = !m_sdkInitFailed;
                if (EventOnInitEnd != null)
                {
                    EventOnInitEnd(!m_sdkInitFailed);
                }
            })));
        }

        public void Login()
        {
            LoginImp();
        }

        /// <summary>
        /// Runs when the message box callback fires, then after one second rebuilds the result list
        /// and raises EventOnLoginEnd. While m_sdkLoginFailed is set, it calls itself again and
        /// shows a new box, so the prompt keeps returning until the flag is cleared.
        /// </summary>
        void LoginImp()
        {
            Debug.LogWarning("LoginTestSdk LoginImp");
            MsgBoxUITask.ShowMsgBox("sdk登录测试", false, new Action(() =>
            {
                Debug.LogWarning("LoginTestSdk 登录按钮点击");
                StartCoroutine(DelayExecute(new Action(() =>
                {
                    Debug.LogWarning(string.Format("LoginTestSdk 登录完成 loginError:{0}, loginResultError:{1}",
                        m_sdkLoginFailed, m_sdkLoginResultError));

                    if (!m_sdkLoginFailed)
                    {
                        m_loginResultList.Clear();
                        m_loginResultList.Add("1");
                        m_loginResultList.Add("2");
                        m_loginResultList.Add("3");

                        if (!m_sdkLoginResultError)
                        {
                            m_loginResultList.Add("4");
                        }
                    }
                    else
                    {
                        m_loginResultList.Clear();
                    }

                    if (EventOnLoginEnd != null)
                    {
                        EventOnLoginEnd(!m_sdkLoginFailed);
                    }

                    // The retry runs after the event, so handlers see the failure before the next
                    // prompt appears; there is no retry limit.
                    if (m_sdkLoginFailed)
                    {
                        Debug.LogWarning("LoginTestSdk LoginImp sdkLoginResultError , reLoginImp");
                        LoginImp();
                    }
                })));
            }));
        }

        /// <summary>
        /// Logout changes neither IsInit nor m_loginResultList; it only reports !m_sdkLogoutFailed
        /// after the delay.
        /// </summary>
        public void Logout()
        {
            StartCoroutine(DelayExecute(new Action(() =>
            {
                if (EventOnLogoutEnd != null)
                {
                    EventOnLogoutEnd(!m_sdkLogoutFailed);
                }
            })));
        }

        /// <summary>
        /// Runs as a coroutine on this component, so deactivating or destroying its GameObject
        /// drops any pending callback; a null action just waits and does nothing.
        /// </summary>
        IEnumerator DelayExecute(Action action)
        {
            yield return new WaitForSeconds(1f);
            if (action != null)
            {
                action();
            }
        }

        #region event

        public event Action<bool> EventOnInitEnd;

        public event Action<bool> EventOnLoginEnd;

        public event Action<bool> EventOnLogoutEnd;

        #endregion event


        #region Singleton

        private static LoginTestSdk m_instance = null;

        /// <summary>
        /// Resolved lazily: a LoginTestSdk already in the scene is used first, and a new GameObject
        /// is created only when none is found.
        /// </summary>
        public static LoginTestSdk Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = FindObjectOfType<LoginTestSdk>();
                    if (m_instance == null)
                    {
                        GameObject go = new GameObject("LoginTestSdk");
                        m_instance = go.AddComponent<LoginTestSdk>();
                    }
                }
                return m_instance;
            }
        }

        #endregion Singleton

        #region status

        /// <summary>
        /// Starts false, so IsInit reads false until Init's delayed callback assigns it.
        /// </summary>
        private bool m_isInit = false;

        public bool IsInit
        {
            get
            {
                return m_isInit;
            }

            set
            {
                m_isInit = value;
            }
        }

        #endregion status

    }
}
