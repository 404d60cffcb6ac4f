using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Guild loss compensations: one compensation, the list, creating one from a kill record,
    /// donating to it, confirming and closing it, and the guild's automatic compensation switch.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public void OnGuildCompensationAck(GuildCompensationAck ack)
        {
            Debug.Log(string.Format("OnGuildCompensationAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.LossCompensation != null)
            {
                m_lbGuild.UpdateCompensation(CommonLogicUtil.Convert2LossCompensation(ack.LossCompensation));
            }
            m_eventOnGuildCompensationAck?.Invoke(ack);
        }

        /// <summary>
        /// The owner accepted what was donated; the compensation takes the state the server gives.
        /// </summary>
        public void OnGuildCompensationConfirmAck(GuildCompensationConfirmAck ack)
        {
            Debug.Log(string.Format("OnGuildCompensationConfirmAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.Compensation != null)
            {
                m_lbGuild.UpdateCompensation(CommonLogicUtil.Convert2LossCompensation(ack.Compensation));
            }
            m_eventOnGuildCompensationConfirmAck?.Invoke(ack);
        }

        public void OnGuildCompensationCreateAck(GuildCompensationCreateAck ack)
        {
            Debug.Log(string.Format("OnGuildCompensationCreateAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.Compensation != null)
            {
                LossCompensation compensation = CommonLogicUtil.Convert2LossCompensation(ack.Compensation);
                m_lbGuild.AddCompensation(compensation);
                m_lbKillRecord.UpdateKillRecord(compensation);
            }
            m_eventOnGuildCompensationCreateAck?.Invoke(ack);
        }

        /// <summary>
        /// A donation counts towards the player's contribution and today's donations, and the
        /// compensation takes its new state.
        /// </summary>
        public void OnGuildCompensationDonateAck(GuildCompensationDonateAck ack)
        {
            Debug.Log(string.Format("OnGuildCompensationDonateAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.Compensation != null)
            {
                m_lbGuild.DonateCompensation(CommonLogicUtil.Convert2LossCompensation(ack.Compensation), m_gameUserId, ack.ContributionAdd);
            }
            m_eventOnGuildCompensationDonateAck?.Invoke(ack);
        }

        /// <summary>
        /// The list is rebuilt only when the server's version differs from the cached one.
        /// </summary>
        public void OnGuildCompensationListAck(GuildCompensationListAck ack)
        {
            Debug.Log(string.Format("OnGuildCompensationListAck result {0} version {1}", ack.Result, ack.ListVersion));
            if (ack.Result == 0 && ack.ListVersion != m_lbGuild.GetCompensationListVersion())
            {
                var compensations = ack.CompensationList.ConvertAll<LossCompensation>(CommonLogicUtil.Convert2LossCompensation);
                m_lbGuild.RefreshCompensationList(compensations, ack.ListVersion);
            }
            m_eventOnGuildCompensationListAck?.Invoke(ack);
        }

        public void OnGuildCompensationCloseAck(GuildCompensationCloseAck ack)
        {
            Debug.Log(string.Format("OnGuildCompensationCloseAck result {0} instanceId {1}", ack.Result, ack.InstanceId));
            if (ack.Result == 0)
            {
                m_lbGuild.CloseCompensation(ack.InstanceId, (CompensationCloseReason)ack.CloseReason);
            }
            m_eventOnGuildCompensationCloseAck?.Invoke(ack);
        }

        public void OnGuildCompensationSetAutoAck(GuildCompensationSetAutoAck ack)
        {
            Debug.Log(string.Format("OnGuildCompensationSetAutoAck result {0} isAuto {1}", ack.Result, ack.IsAuto));
            if (ack.Result == 0)
            {
                m_lbGuild.SetAutoCompensation(ack.IsAuto);
            }
            m_eventOnGuildCompensationSetAutoAck?.Invoke(ack);
        }

        /// <summary>
        /// Another officer switched automatic compensation.
        /// </summary>
        public void OnGuildCompensationSetAutoNtf(GuildCompensationSetAutoNtf ntf)
        {
            Debug.Log(string.Format("OnGuildCompensationSetAutoNtf isAuto {0}", ntf.IsAuto));
            m_lbGuild.SetAutoCompensation(ntf.IsAuto);
            m_eventOnGuildCompensationSetAutoNtf?.Invoke(ntf);
        }
    }
}
