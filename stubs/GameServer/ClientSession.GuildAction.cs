// Stand-in for the game server: the guild action screen's requests.
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildActionInfoReq -> GuildActionInfoAck: the guild's actions (AccountStore.GuildActions);
    ///   GuildActionCreateReq -> GuildActionCreateAck: an action started in a held solar system for
    ///       the guild's information points (AccountStore.CreateGuildAction's checks);
    ///   GuildActionInfoUpdateReq -> GuildActionInfoUpdateAck: one action before a strike to it
    ///       (-1949 once it has failed); GuildActionDeleteReq -> GuildActionDeleteAck: a failed
    ///       action forgotten.
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildAction(object msg, DateTime now)
        {
            ProGuildActionInfo action;
            switch (msg)
            {
                case GuildActionInfoReq req:
                    List<ProGuildActionInfo> actions;
                    var list = new GuildActionInfoAck { Result = m_store.GuildActions(m_account, now, out actions) };
                    list.GuildActionList.AddRange(actions);
                    m_log(string.Format("{0}: GuildActionInfoReq -> {1}, {2} actions", m_name, list.Result, actions.Count));
                    Send(list);
                    return true;
                case GuildActionCreateReq req:
                    var system = Flight.GetSolarSystem(req.SolarSystemId);
                    var created = new GuildActionCreateAck();
                    created.Result = m_store.CreateGuildAction(m_account, req.ConfigId, req.SolarSystemId, system != null ? system.Info : null, now, out action);
                    created.GuildAction = action;
                    AccountStore.Guild guild;
                    MemberGuild(out guild);
                    m_log(string.Format("{0}: GuildActionCreateReq {1} solar system {2} -> {3}{4}, {5} information points", m_name, req.ConfigId, req.SolarSystemId, created.Result,
                        action != null ? string.Format(", action {0} until {1:HH:mm:ss}", action.InstanceId, new DateTime(action.ExpiryTime)) : string.Empty,
                        guild != null ? guild.InformationPoint : 0));
                    Send(created);
                    return true;
                case GuildActionInfoUpdateReq req:
                    var update = new GuildActionInfoUpdateAck { InstanceId = req.InstanceId };
                    update.Result = m_store.GuildActionForStrike(m_account, req.InstanceId, now, out action);
                    update.GuildActionInfo = action;
                    m_log(string.Format("{0}: GuildActionInfoUpdateReq action {1} -> {2}", m_name, req.InstanceId, update.Result));
                    Send(update);
                    return true;
                case GuildActionDeleteReq req:
                    var deleted = new GuildActionDeleteAck { InstanceId = req.InstanceId, Result = m_store.DeleteGuildAction(m_account, req.InstanceId, now) };
                    m_log(string.Format("{0}: GuildActionDeleteReq action {1} -> {2}", m_name, req.InstanceId, deleted.Result));
                    Send(deleted);
                    return true;
            }
            return false;
        }
    }
}
