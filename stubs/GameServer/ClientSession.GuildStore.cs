// Stand-in for the game server: the guild store's requests of one client connection.
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildItemStoreInfoReq -> GuildItemStoreInfoNtf (the store) and GuildItemStoreInfoAck
    ///   GuildCompensationConfirmReq -> GuildCompensationConfirmAck: the guild makes a compensation
    ///       good out of its store (AccountStore.ConfirmCompensation); the owner, if online, gets
    ///       his items (StoreItemUpdateNtf)
    ///   GuildCompensationDonateReq -> GuildCompensationDonateAck: a member gives one lost item out
    ///       of his own store (AccountStore.DonateCompensation)
    /// </summary>
    public partial class ClientSession
    {
        private void OnGuildItemStoreInfoReq(GuildItemStoreInfoReq req)
        {
            var ntf = new GuildItemStoreInfoNtf();
            var ack = new GuildItemStoreInfoAck { Result = m_store.ListGuildStore(m_account, ntf.ItemList) };
            var items = ntf.ItemList.Count > 0 ? ntf.ItemList[0].ItemList.FindAll(i => !i.Deleted).Count : 0;
            m_log(string.Format("{0}: GuildItemStoreInfoReq -> {1}, {2} items", m_name, ack.Result, items));
            if (ntf.ItemList.Count > 0)
            {
                Send(ntf);
            }
            Send(ack);
        }

        private void OnGuildCompensationConfirmReq(GuildCompensationConfirmReq req, DateTime now)
        {
            ProLossCompensation compensation;
            var ownerUpdates = new List<ProStoreItemUpdateInfo>();
            var ack = new GuildCompensationConfirmAck { Result = m_store.ConfirmCompensation(m_account, req.InstanceId, now, out compensation, ownerUpdates) };
            ack.Compensation = compensation;
            m_log(string.Format("{0}: GuildCompensationConfirmReq {1} -> {2}, {3} items given", m_name, req.InstanceId, ack.Result, ownerUpdates.Count));
            Send(ack);
            if (ack.Result == 0)
            {
                SendItemUpdatesTo(compensation.PlayerUserId, ownerUpdates);
            }
        }

        private void OnGuildCompensationDonateReq(GuildCompensationDonateReq req, DateTime now)
        {
            ProLossCompensation compensation;
            var donorUpdates = new List<ProStoreItemUpdateInfo>();
            var ownerUpdates = new List<ProStoreItemUpdateInfo>();
            var ack = new GuildCompensationDonateAck { Result = m_store.DonateCompensation(m_account, req.InstanceId, req.ItemIndex, now, out compensation, donorUpdates, ownerUpdates) };
            ack.Compensation = compensation;
            m_log(string.Format("{0}: GuildCompensationDonateReq {1} item {2} -> {3}", m_name, req.InstanceId, req.ItemIndex, ack.Result));
            SendItemUpdates(donorUpdates);
            Send(ack);
            if (ack.Result == 0)
            {
                SendItemUpdatesTo(compensation.PlayerUserId, ownerUpdates);
            }
        }

        private void SendItemUpdatesTo(string gameUserId, List<ProStoreItemUpdateInfo> updates)
        {
            var session = gameUserId == m_account.GameUserId ? this : m_store.FindOnlineSession(gameUserId) as ClientSession;
            if (session != null)
            {
                session.SendItemUpdates(updates);
            }
        }
    }
}
