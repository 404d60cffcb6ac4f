/*
 * Asks the server to move a ship from a space station to a space signal and waits for the outcome.
 * The constructor stores the ship, solar system and signal ids and passes 10f and three flags to
 * the base task. RegisterNetworkEvent subscribes two player-context events, StartNetWorking sends
 * the request with the stored ids, and UnregisterNetworkEvent removes the same handlers. A nonzero
 * acknowledgement result or any space-enter notification stops the task. Every method defers to
 * its static bridge when that bridge is set.
 */
using EllaLio.ProjectX.PlayerContext;
using System;
using EllaLio.ZendaNex.Runtime;
using IL;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationLeaveForSpaceSignalNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        private static IL.DelegateBridge _c__Hotfix_ctor;
        private static IL.DelegateBridge __Hotfix_RegisterNetworkEvent;
        private static IL.DelegateBridge __Hotfix_UnregisterNetworkEvent;
        private static IL.DelegateBridge __Hotfix_StartNetWorking;
        private static IL.DelegateBridge __Hotfix_OnSpaceStationLeaveForSingalAck;
        private static IL.DelegateBridge __Hotfix_OnSpaceEnterNtf;

        public SpaceStationLeaveForSpaceSignalNetTask(ulong shipInstanceId, int solarSystemId, ulong signalInsId)
            : base(10f, true, false, false)
        {
            this.m_shipInstanceId = shipInstanceId;
            this.m_signalInsId = signalInsId;
            this.m_solarSystemId = solarSystemId;
            // The ids are stored before the bridge check, so a bridge that is set can read them
            // from the fields.
            IL.DelegateBridge hotfixCtor = _c__Hotfix_ctor;
            if (hotfixCtor != null)
            {
                hotfixCtor.__Gen_Delegate_Imp5028(this, shipInstanceId, solarSystemId, signalInsId);
            }
        }

        protected override void RegisterNetworkEvent()
        {
            IL.DelegateBridge hotfixRegisterNetworkEvent = __Hotfix_RegisterNetworkEvent;
            if (hotfixRegisterNetworkEvent != null)
            {
                hotfixRegisterNetworkEvent.__Gen_Delegate_Imp1(this);
                return;
            }
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Both handlers are bound to this instance, so the events keep the task reachable
            // until UnregisterNetworkEvent runs.
            projectXPlayerContext.EventOnSpaceStationLeaveForSpaceSignalAck += new Action<int>(this.OnSpaceStationLeaveForSingalAck);
            projectXPlayerContext.EventOnSpaceEnterNtf += new Action<bool>(this.OnSpaceEnterNtf);
        }

        protected override void UnregisterNetworkEvent()
        {
            IL.DelegateBridge hotfixUnregisterNetworkEvent = __Hotfix_UnregisterNetworkEvent;
            if (hotfixUnregisterNetworkEvent != null)
            {
                hotfixUnregisterNetworkEvent.__Gen_Delegate_Imp1(this);
                return;
            }
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Delegates compare equal by target and method, so these new instances remove exactly
            // the handlers added in RegisterNetworkEvent.
            projectXPlayerContext.EventOnSpaceStationLeaveForSpaceSignalAck -= new Action<int>(this.OnSpaceStationLeaveForSingalAck);
            projectXPlayerContext.EventOnSpaceEnterNtf -= new Action<bool>(this.OnSpaceEnterNtf);
        }

        protected override bool StartNetWorking()
        {
            IL.DelegateBridge hotfixStartNetWorking = __Hotfix_StartNetWorking;
            if (hotfixStartNetWorking != null)
            {
                return hotfixStartNetWorking.__Gen_Delegate_Imp9(this);
            }
            // The base call runs first and its return value is discarded; the task reports whether
            // the request itself was sent.
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return projectXPlayerContext.SendSpaceStationLeaveForSpaceSignalReq(m_shipInstanceId, m_solarSystemId, m_signalInsId);
        }

        private void OnSpaceStationLeaveForSingalAck(int result)
        {
            IL.DelegateBridge hotfixOnSpaceStationLeaveForSingalAck = __Hotfix_OnSpaceStationLeaveForSingalAck;
            if (hotfixOnSpaceStationLeaveForSingalAck != null)
            {
                hotfixOnSpaceStationLeaveForSingalAck.__Gen_Delegate_Imp31(this, result);
                return;
            }
            // A result of 0 keeps the task waiting for the space-enter notification; any other
            // value is kept in the field and stops the task at once.
            this.m_strikeForSpaceSignalAckResult = result;
            if (this.m_strikeForSpaceSignalAckResult == 0)
                return;
            this.Stop();
        }

        private void OnSpaceEnterNtf(bool isLeaveStation)
        {
            IL.DelegateBridge hotfixOnSpaceEnterNtf = __Hotfix_OnSpaceEnterNtf;
            if (hotfixOnSpaceEnterNtf != null)
            {
                hotfixOnSpaceEnterNtf.__Gen_Delegate_Imp18(this, isLeaveStation);
            }
            else
            {
                // The task stops on any space-enter notification, whether isLeaveStation is true
                // or false.
                this.Stop();
            }
        }
        public ulong m_shipInstanceId;
        public ulong m_signalInsId;
        public int m_solarSystemId;
        /// <summary>
        /// Holds the last acknowledgement result and stays at its default of 0 if no
        /// acknowledgement arrives.
        /// </summary>
        public int m_strikeForSpaceSignalAckResult;
    }
}
