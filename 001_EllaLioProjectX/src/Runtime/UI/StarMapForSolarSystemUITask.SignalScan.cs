using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The manual signal scan of the solar system star map: the scan probe button asks the
    /// server to scan, the 3D scene plays its scanning animation meanwhile, and the quest signal
    /// list shows what was found; the delegate scan probe's (PVE) scan fills the delegate signal
    /// list the same way.
    /// </summary>
    public partial class StarMapForSolarSystemUITask
    {
        private bool m_isInScanAnim;

        public bool IsInScanAnim()
        {
            return m_isInScanAnim;
        }

        public void ClickMannualSignalButton(Action<bool> onEnd)
        {
            StartManualSignalScan(onEnd);
        }

        private void OnManualScanProbeButtonClick()
        {
            if (!IsUIInputEnable || m_isInScanAnim)
            {
                return;
            }
            StartManualSignalScan(null);
        }

        /// <summary>
        /// onEnd gets whether the scan went through (result 0); a refused scan shows its error.
        /// </summary>
        private void StartManualSignalScan(Action<bool> onEnd)
        {
            m_isInScanAnim = true;
            m_threeDStarMapCtrl.PlayScanningAnimator();
            MannualSignalScanReqNetTask scanTask = new MannualSignalScanReqNetTask();
            scanTask.EventOnStop += (Task task) =>
            {
                m_isInScanAnim = false;
                m_threeDStarMapCtrl.StopScanningAnimator();
                MannualSignalScanReqNetTask endedTask = task as MannualSignalScanReqNetTask;
                bool isSuccess = endedTask != null && !endedTask.IsNetworkError && endedTask.m_signalScanResult == 0;
                if (endedTask != null && !endedTask.IsNetworkError && endedTask.m_signalScanResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(endedTask.m_signalScanResult);
                }
                if (isSuccess && State == TaskState.Running)
                {
                    UpdatePVEScanProbeView();
                    OpenTabList(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_QUESTSIGNAL, null);
                }
                if (onEnd != null)
                {
                    onEnd(isSuccess);
                }
            };
            scanTask.Start();
        }

        private void OnPVEScanProbeButtonClick()
        {
            if (!IsUIInputEnable || m_isInScanAnim)
            {
                return;
            }
            StartDelegateSignalScan(null);
        }

        /// <summary>
        /// onEnd gets whether the delegate scan went through (result 0); a refused scan shows its
        /// error.
        /// </summary>
        private void StartDelegateSignalScan(Action<bool> onEnd)
        {
            m_isInScanAnim = true;
            m_threeDStarMapCtrl.PlayScanningAnimator();
            DelegateSignalScanReqNetTask scanTask = new DelegateSignalScanReqNetTask();
            scanTask.EventOnStop += (Task task) =>
            {
                m_isInScanAnim = false;
                m_threeDStarMapCtrl.StopScanningAnimator();
                bool isSuccess = !scanTask.IsNetworkError && scanTask.m_signalScanResult == 0;
                if (!scanTask.IsNetworkError && scanTask.m_signalScanResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(scanTask.m_signalScanResult);
                }
                if (isSuccess && State == TaskState.Running)
                {
                    UpdatePVEScanProbeView();
                    OpenTabList(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_DELEGATESIGNAL, null);
                }
                if (onEnd != null)
                {
                    onEnd(isSuccess);
                }
            };
            scanTask.Start();
        }

        /// <summary>
        /// The probe buttons start hidden: the delegate and manual scan probes' show the probes left,
        /// as the starfield map's do, once the character has the probe.
        /// </summary>
        private void UpdatePVEScanProbeView()
        {
            LBScanProbe probe = ((LogicBlockSignalClient)PlayerContext.GetLBSignal()).DelegateScanProbe;
            m_mainCtrl.m_commonButtonGroupCtrl.m_pveScanProbeButton.gameObject.SetActive(probe != null);
            if (probe != null)
            {
                m_mainCtrl.m_commonButtonGroupCtrl.SetPVEScanProbeInfo(probe.GetCurrentCount(), 0, 0);
            }
            LBScanProbe manualProbe = ((LogicBlockSignalClient)PlayerContext.GetLBSignal()).ManualScanProbe;
            m_mainCtrl.m_commonButtonGroupCtrl.m_manualSignalScanProbeButton.gameObject.SetActive(manualProbe != null);
            if (manualProbe != null)
            {
                m_mainCtrl.m_commonButtonGroupCtrl.SetManualSignalScanProbeInfo(manualProbe.GetCurrentCount(), 0, 0);
            }
        }
    }
}
