/*
 * Sends hired-captain requests to the server and handles the acknowledgement for adding a captain.
 * Each Send method builds one protocol request from its arguments and passes it to
 * m_networkClient.SendMessage. If that call fails, the method logs an error and returns false;
 * otherwise it returns true. A true return only means the network client accepted the message, and
 * the server's answer arrives later in an ack. For the add request, OnHiredCaptinAddAck converts
 * the returned captain, stores it in m_lbHiredCaptainManagement on success, and raises
 * EventHiredCaptainAddAck.
 */
using System;
using Debug = UnityEngine.Debug;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Carries the server result and the added captain's instance id. The id is 0 whenever the
        /// result is not OK.
        /// </summary>
        public event Action<int, UInt64> EventHiredCaptainAddAck;

        /// <summary>
        /// Unlike the other senders, this one logs nothing before sending and logs only on failure.
        /// Both arguments are copied into the request as given, and nothing here chooses between a
        /// predefined and a random captain.
        /// </summary>
        public bool SendHiredCaptainAddReq(int predefineNpcCaptainId, bool randomAdd)
        {
            var req = new HiredCaptinAddReq();
            req.PredefineNpcCaptainId = predefineNpcCaptainId;
            req.RandomAdd = randomAdd;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send HiredCaptinAddReq fail");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Asks for shipId to become the current ship of the captain with instance id capInsId.
        /// This method changes no local state itself.
        /// </summary>
        public bool SendHiredCaptainSetCurrShipReq(UInt64 capInsId, int shipId)
        {
            Debug.Log(string.Format("SendMessage send SendHiredCaptainSetCurrShipReq CaptainInstanceId:{0} CaptainShipId:{1}", capInsId, shipId));
            var req = new HiredCaptainSetCurrShipReq();
            req.CaptainInstanceId = capInsId;
            req.CaptainShipId = shipId;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendHiredCaptainSetCurrShipReq fail");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the same request shape as the set-current-ship call: the captain instance id and
        /// the ship id together pick the ship to unlock.
        /// </summary>
        public bool SendHiredCaptainUnlockShipReq(UInt64 capInsId, int shipId)
        {
            Debug.Log(string.Format("SendMessage send SendHiredCaptainUnlockShipReq CaptainInstanceId:{0} CaptainShipId:{1}", capInsId, shipId));
            var req = new HiredCaptainUnlockShipReq();
            req.CaptainInstanceId = capInsId;
            req.CaptainShipId = shipId;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send HiredCaptainUnlockShipReq fail");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sends the captain and ship pair for repair. Like the other senders, it checks neither id
        /// before sending.
        /// </summary>
        public bool SendHiredCaptainRepairShipReq(UInt64 capInsId, int shipId)
        {
            Debug.Log(string.Format("SendMessage send SendHiredCaptainRepairShipReq CaptainInstanceId:{0} CaptainShipId:{1}", capInsId, shipId));
            var req = new HiredCaptainRepairShipReq();
            req.CaptainInstanceId = capInsId;
            req.CaptainShipId = shipId;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send HiredCaptainRepairShipReq fail");
                return false;
            }
            return true;
        }
        /// <summary>
        /// itemCnt is sent exactly as given. No experience amount is computed on this side.
        /// </summary>
        public bool SendHiredCaptainAddExpByItemReq(UInt64 capInsId, int itemId, int itemCnt)
        {
            Debug.Log(string.Format("SendMessage send SendHiredCaptainAddExpByItemReq CaptainInstanceId:{0} AddExpItemId:{1} ItemCount:{2}", 
                capInsId, itemId, itemCnt));
            var req = new HiredCaptainAddExpByItemReq();
            req.CaptainInstanceId = capInsId;
            req.ItemId = itemId;
            req.ItemCount = itemCnt;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendHiredCaptainAddExpByItemReq fail");
                return false;
            }
            return true;
        }
        /// <summary>
        /// The feats book is identified by an item index, not by an item id, unlike the experience
        /// request above.
        /// </summary>
        public bool SendHiredCaptainLearnFeatsBookReq(UInt64 capInsId, int featsBookItemIndex )
        {
            Debug.Log(string.Format("SendMessage send SendHiredCaptainLearnFeatsBookReq CaptainInstanceId:{0} FeatsBookItemIndex:{1}", capInsId, featsBookItemIndex));
            var req = new HiredCaptainLearnFeatsBookReq();
            req.CaptainInstanceId = capInsId;
            req.FeatsBookItemIndex = featsBookItemIndex;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendHiredCaptainLearnFeatsBookReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the captain to retire, together with the chosen feats id and the number of extra
        /// items to spend.
        /// </summary>
        public bool SendHiredCaptainRetireReq(UInt64 capInsId, int featsId, int extraItemCount)
        {
            Debug.Log(string.Format("SendMessage send SendHiredCaptainRetireReq CaptainInstanceId:{0} SelectedFeatsId:{1},UseExtraItemCount:{2}",
                capInsId, featsId, extraItemCount));
            var req = new HiredCaptainRetireReq();
            req.CaptainInstanceId = capInsId;
            req.SelectedFeatsId = featsId;
            req.UseExtraItemCount = extraItemCount;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendHiredCaptainRetireReq fail");
                return false;
            }
            return true;
        }
        /// <summary>
        /// The parameters arrive in the order source, destination, captain. The log line prints the
        /// captain id first.
        /// </summary>
        public bool SendHiredCaptainSetWingManReq(int srcIdx, int dstIndex, UInt64 captainInstanceId)
        {
            Debug.Log(string.Format("SendMessage send SendHiredCaptainSetWingManReq CaptainInstanceId:{0} SrcIndex:{1},DestIndex:{2}",
                captainInstanceId, srcIdx, dstIndex));
            var req = new HiredCaptainWingManSetReq();
            req.CaptainInstanceId = captainInstanceId;
            req.SrcIndex = srcIdx;
            req.DestIndex = dstIndex;
            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendHiredCaptainSetWingManReq fail");
                return false;
            }
            return true;
        }

        void OnHiredCaptinAddAck( HiredCaptinAddAck ack )
        {
            // Stays 0 on failure, so subscribers should check the result before using the id.
            UInt64 capInsId = 0;
            if (ack.Result != (int)ErrorCodes.OK)
            {
                Debug.LogError(string.Format("OnHiredCaptinAddAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // The protocol captain data is converted first. This lets the instance id be read
                // from the converted object, and the same object is then stored locally.
                var npcCap = CommonLogicUtil.Convert2NpcCaptainInfo(ack.CaptainInfo);
                capInsId = npcCap.GetInstanceId();
                //更新本地数据对象
                m_lbHiredCaptainManagement.HiredCaptinAdd(npcCap);
            }
            // This is logged after processing, so on success it shows the id of the captain just
            // added.
            Debug.Log(string.Format("OnHiredCaptinAddAck msg.Result == {0} captainInsId == {1}", ack.Result, capInsId));
            // The null check skips raising the event when nobody has subscribed. The event fires
            // on failure too, with a result code that is not OK and an id of 0.
            if(EventHiredCaptainAddAck != null)
            {
                EventHiredCaptainAddAck(ack.Result, capInsId);
            }
        }
    }
}
