/*
 * Sends one alliance-creation request and reports the server's answer as a bool. StartTask packs
 * the UI logo choice into the protocol form, builds the task, attaches a stop handler and starts
 * it. RegisterNetworkEvent hooks OnAllianceCreateAck on the player context, StartNetWorking sends
 * the request, and the ack handler records the result code and stops the task, with 0 meaning
 * success.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using GameManager = EllaLio.ZendaNex.Runtime.GameManager;

namespace EllaLio.ProjectX.Runtime
{
    public class AllianceCreateReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Result code from the ack; it stays 0 until an ack sets it.
        /// </summary>
        private int m_result;

        private readonly string                   m_allianceName;
        private readonly int                      m_region;
        private readonly ProAllianceLogoInfo      m_logoInfo;

        public AllianceCreateReqNetworkTask(string allianceName, int region, ProAllianceLogoInfo logoInfo) :
            base(10, true, false)
        {
            m_allianceName = allianceName;
            m_region       = region;
            m_logoInfo     = logoInfo;
        }
        
        public static void StartTask(string name, int region, UI.LogoHelper.LogoInfo logoInfo, System.Action<bool> callBack = null)
        {
            // Each id pair shares one int, background in the high 16 bits and painting in the low
            // 16: BgId 3 with PaintingId 5 gives (3 << 16) | 5 = 196613. Colour ids are packed the
            // same way, so a low value above 0xFFFF would spill into the high half.
            var task = new AllianceCreateReqNetworkTask(name, region, new ProAllianceLogoInfo
            {
                LayerId = (logoInfo.BgId << 16) | logoInfo.PaintingId,
                LayerColor = (logoInfo.BgColorId << 16) | logoInfo.PaintingColorId
            });
            task.EventOnStop += (Task t) =>
            {
                var tk = t as AllianceCreateReqNetworkTask;
                // On a network error the callback is skipped entirely, so a caller waiting on it
                // gets no answer.
                if (tk == null || tk.IsNetworkError)
                {
                    return;
                }

                if (callBack != null)
                {
                    callBack(tk.Result == 0);
                }
            };
            task.Start();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnAllianceCreateAck += OnAllianceCreateAck;
            }

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnAllianceCreateAck -= OnAllianceCreateAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                // True only when a ProjectXPlayerContext exists and it accepted the send;
                // otherwise false.
                if (context.SendAllianceCreateReq(m_allianceName, m_region, m_logoInfo))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnAllianceCreateAck(int result)
        {
            // Stored before Stop() so the stop handler from StartTask reads this ack's code.
            m_result = result;
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }

            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}
