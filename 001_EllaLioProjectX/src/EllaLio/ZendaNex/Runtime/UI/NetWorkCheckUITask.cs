/*
 * Runs network-dependent work from a UI task only after a reachability probe passes, and loops
 * through an error message box until it does. ExecuteNetWorkUntilSucess starts the CheckNetwork
 * coroutine, which resolves the configured check hosts on background threads with a five-second
 * limit. On failure, RetryExecuteNetWorkUntilSuccess shows the subclass's error box; once it is
 * confirmed, the whole sequence reruns one tick later. Subclasses supply the box, its text and a
 * hook that runs at the start of each retry. A small intent type carries a callback for a relogin
 * confirmation mode.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Threading;
using System.Collections;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.Utils;
using System.Net;
using System.Net.Sockets;

namespace EllaLio.ZendaNex.Runtime.UI
{
    public abstract class NetWorkCheckUITask : UITaskBase
    {
        /// <summary>
        /// Start of the current 0.5 second window in unscaled time. CheckNetwork sets it on entry
        /// and moves it again each time a window has passed.
        /// </summary>
        float m_netLoseConnectFlagTime = 0;
        const float NetLoseConnectWaitInterval = 0.5f;

        public NetWorkCheckUITask(string name) : base(name)
        {
        }

        protected abstract void OnStartRetryExecuteNetWork();

        /// <summary>
        /// Passes the action as the end callback with no network step. It runs once a probe
        /// succeeds, which may come after several error-box rounds.
        /// </summary>
        protected void ExecuteNetWorkOnNetReachable(System.Action netAction)
        {
            ExecuteNetWorkUntilSucess(null, netAction);
        }

        /// <summary>
        /// netAction reports its outcome through its bool callback. False leads to the error box
        /// and a full retry that starts with a fresh probe. onEnd may be null and runs only after
        /// success.
        /// </summary>
        protected void ExecuteNetWorkUntilSucess(Action<Action<bool>> netAction, Action onEnd)
        {
            m_corutineHelper.StartCorutine(CheckNetwork((res) =>
            {
                if (!res)
                {
                    RetryExecuteNetWorkUntilSuccess(netAction, onEnd);
                    return;
                }
                if (netAction == null)
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                    return;
                }
                netAction(lres =>
                {
                    if (!lres)
                    {
                        RetryExecuteNetWorkUntilSuccess(netAction, onEnd);
                        return;
                    }
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                });

            }));
        }

        protected void RetryExecuteNetWorkUntilSuccess(Action<Action<bool>> netAction, Action onEnd)
        {
            OnStartRetryExecuteNetWork();
            // EnableUIInput gets true before the box opens and false once it is confirmed, before
            // the rerun is posted one tick later.
            EnableUIInput(true);
            ShowNetworkErrorMsgBox(GetNetworkErrorMsg(), () =>
            {
                EnableUIInput(false);
                PostDelayTicksExecuteAction(() =>
                {
                    ExecuteNetWorkUntilSucess(netAction, onEnd);
                }, 1);
            });
        }

        /// <summary>
        /// Reruns the action once after confirmation, with no network probe in front of it.
        /// </summary>
        protected void RetryExecuteNetWork(Action netAction)
        {
            OnStartRetryExecuteNetWork();
            EnableUIInput(true);
            ShowNetworkErrorMsgBox(GetNetworkErrorMsg(), () =>
            {
                EnableUIInput(false);
                PostDelayTicksExecuteAction(netAction, 1);
            });
        }

        protected abstract void ShowNetworkErrorMsgBox(string msg, System.Action onConfirm);

        protected abstract string GetNetworkErrorMsg();

        /// <summary>
        /// onEnd(false) needs an elapsed window, and the first pass cannot have one because the
        /// flag was just set. Example: the probe starts at 0s and no host resolves, so the first
        /// wait ends at about 5s and the loop goes round. The second pass sees 5 &gt; 0.5, so it
        /// fails at once if unreachable, or after another 5s timeout.
        /// </summary>
        protected IEnumerator CheckNetwork(System.Action<bool> onEnd)
        {
            m_netLoseConnectFlagTime = UnityEngine.Time.unscaledTime;
            if (SceneManager.Instance == null)
            {
                yield return null;
            }
            while (true)
            {
                var isNetLostConnect = Time.unscaledTime - this.m_netLoseConnectFlagTime > 0.5f;

                // Moves the window start only once a window has elapsed, so the next pass measures
                // from this point.
                m_netLoseConnectFlagTime = isNetLostConnect ? Time.unscaledTime : m_netLoseConnectFlagTime;

                if (Application.internetReachability == NetworkReachability.NotReachable && isNetLostConnect)
                {
                    Debug.LogError("CheckNetwork Connect Error: network Not Reachable");
                    onEnd(false);
                    yield break;
                }
                // Starts one resolver thread per configured host. Any single non-empty address is
                // enough for the wait below to end.
                Hostname2Ip[] h2Is = Array.ConvertAll(GameManager.Instance.GameClientSetting.NetworkSetting.NetworkCheckHosts, host => new Hostname2Ip(host));
                float t = Time.unscaledTime + 5;
                yield return WaitUntil(() =>
                {
                    foreach (var h2I in h2Is)
                    {
                        if (h2I.isDone && !string.IsNullOrEmpty(h2I.ip))
                        {
                            return true;
                        }
                    }
                    if (Time.unscaledTime > t)
                    {
                        return true;
                    }
                    return false;
                });
                // Stops the resolvers whether a host succeeded or the wait timed out.
                foreach (var h2I in h2Is)
                {
                    h2I.Destroy();
                }
                // Being before the deadline means the wait ended on a resolved host rather than on
                // the timeout.
                if (Time.unscaledTime < t)
                {
                    Debug.Log("CheckNetwork Connect Success");
                    onEnd(true);
                    yield break;
                }
                if (isNetLostConnect)
                {
                    Debug.LogError("CheckNetwork Connect Error: Out Time");
                    onEnd(false);
                    yield break;
                }
                // The timeout fell inside the first window, so the loop waits a frame and probes
                // again.
                yield return null;
            }
        }

        IEnumerator WaitUntil(Func<bool> predicate)
        {
            while (!predicate())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Resolves one hostname on a thread that the constructor starts. Callers poll isDone and
        /// ip, then call Destroy.
        /// </summary>
        class Hostname2Ip
        {
            Thread m_thread;
            bool m_isThreadExit;
            string m_ip;
            readonly string m_hostname;

            public Hostname2Ip(string hostname)
            {
                m_hostname = hostname;
                m_thread = new Thread(ThreadProc);
                m_thread.Start();
            }

            /// <summary>
            /// Aborts the thread if it is still set and marks the lookup done, leaving ip as it is.
            /// </summary>
            public void Destroy()
            {
                var thread = m_thread;
                if (thread != null)
                    thread.Abort();
                m_thread = null;
                m_isThreadExit = true;
            }

            public bool isDone
            {
                get
                {
                    return m_isThreadExit;
                }
            }

            public string ip
            {
                get
                {
                    return m_ip;
                }
            }

            void ThreadProc()
            {
                m_ip = Hostname2IP(m_hostname);
                m_thread = null;
                m_isThreadExit = true;
            }

            /// <summary>
            /// Returns the first address DNS lists, or an empty string on any exception, which
            /// callers treat as unresolved.
            /// </summary>
            string Hostname2IP(string hostname)
            {
                try
                {
                    IPAddress ipAddress = null;
                    // 如果是IP地址，则可以转换成功
                    bool parsed = IPAddress.TryParse(hostname, out ipAddress);
                    if (parsed)
                    {
                        return ipAddress.ToString();
                    }
                    return Dns.GetHostEntry(hostname).AddressList[0].ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Carries a callback for a successful relogin. targetMode defaults to WaitForReloginConfirm.
    /// </summary>
    public class ReloginBySessionUIIntent : UIIntent
    {
        public System.Action m_onReloginSuccessCallBack;

        public ReloginBySessionUIIntent(string targetTaskName, System.Action onReloginSuccess, string targetMode = "WaitForReloginConfirm") : base(targetTaskName, targetMode)
        {
            m_onReloginSuccessCallBack = onReloginSuccess;
        }
    }
}
