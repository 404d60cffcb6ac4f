/*
 * Sends a batch request for a hangar ship with a list of store item indices, then waits for the
 * acknowledgement event from the player context. The base task calls the overrides in turn:
 * subscribe, send, then unsubscribe. The handler copies the integer result into Result before
 * stopping. Unlike a reference-keeping constructor, this one copies the index list.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipTransformBatchItemToMSStoreReqNetTask : NetWorkTransactionTask
    {
        private int m_hangarShipIndex;
        private List<int> m_storeItemIndexList = new List<int>();
        /// <summary>
        /// Stays int.MinValue until the acknowledgement handler or the public setter writes it.
        /// </summary>
        private int m_result = int.MinValue;

        public HangarShipTransformBatchItemToMSStoreReqNetTask(int hangarShipIndex, List<int> storeItemIndexList) 
            : base(10.0f, true)
        {
            m_hangarShipIndex = hangarShipIndex;
            // AddRange copies the entries, so edits to the caller's list after construction do not
            // change the request. A null list makes AddRange throw ArgumentNullException here.
            m_storeItemIndexList.AddRange(storeItemIndexList);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Attached before the send so the acknowledgement always finds the handler.
            mPlayerCtx.EventOnHangarShipTransformBatchItemToMSStoreAck += 
                OnHangarShipTransformBatchItemToMSStoreAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Detaches the handler added in RegisterNetworkEvent, so later acknowledgements no
            // longer reach this task.
            mPlayerCtx.EventOnHangarShipTransformBatchItemToMSStoreAck -= 
                OnHangarShipTransformBatchItemToMSStoreAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task's start outcome is this send call's return value.
            return mPlayerCtx.SendHangarShipTransformBatchItemToMSStoreReq(m_hangarShipIndex, m_storeItemIndexList);
        }

        private void OnHangarShipTransformBatchItemToMSStoreAck(int result)
        {
            // The result is stored before Stop, so readers after completion see the acknowledged
            // value.
            Result = result;
            Stop();
        }

        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
    }
}
