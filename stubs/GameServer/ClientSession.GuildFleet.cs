// Stand-in for the game server: the guild's fleets (issue 34, job 6).
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildFleetListSimpleInfoReq -> GuildFleetListSimpleInfoAck: the guild's fleets;
    ///   GuildFleetCreateReq -> GuildFleetCreateAck: a fleet created by the fleet creating permission;
    ///   GuildFleetMemberJoinReq -> GuildFleetMemberJoinAck: the member joins a fleet;
    ///   GuildFleetDetailInfoReq -> GuildFleetDetailInfoAck: a fleet with its members;
    ///   PlayerGuildFleetSettingReq -> PlayerGuildFleetSettingAck: the member's own fleet setting;
    ///   PlayerGuildFleetSettingUpdateReq -> PlayerGuildFleetSettingUpdateAck: a new one kept
    ///   (AccountStore.GuildFleet.cs's checks and the client's codes).
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildFleet(object msg)
        {
            switch (msg)
            {
                case GuildFleetListSimpleInfoReq req:
                    var list = new GuildFleetListSimpleInfoAck();
                    list.Result = m_store.ListGuildFleets(m_account, list.FleetList);
                    m_log(string.Format("{0}: GuildFleetListSimpleInfoReq -> {1}, {2} fleets", m_name, list.Result, list.FleetList.Count));
                    Send(list);
                    return true;
                case GuildFleetCreateReq req:
                    AccountStore.GuildFleet fleet;
                    var created = new GuildFleetCreateAck { Result = m_store.CreateGuildFleet(m_account, req.FleetName, out fleet) };
                    if (fleet != null)
                    {
                        var simple = new System.Collections.Generic.List<ProGuildFleetSimpleInfo>();
                        m_store.ListGuildFleets(m_account, simple);
                        created.FleetSimpleInfo = simple.Find(f => f.FleetInstanceId == fleet.Id);
                    }
                    m_log(string.Format("{0}: GuildFleetCreateReq \"{1}\" -> {2}, fleet {3}", m_name, req.FleetName, created.Result, fleet != null ? fleet.Id : 0));
                    Send(created);
                    return true;
                case GuildFleetMemberJoinReq req:
                    ProGuildFleetMemberBasicInfo member;
                    var joined = new GuildFleetMemberJoinAck { Result = m_store.JoinGuildFleet(m_account, req.FleetId, out member), FleetId = req.FleetId, MemberInfo = member };
                    m_log(string.Format("{0}: GuildFleetMemberJoinReq fleet {1} -> {2}", m_name, req.FleetId, joined.Result));
                    Send(joined);
                    return true;
                case GuildFleetDetailInfoReq req:
                    var detail = new GuildFleetDetailInfoAck();
                    detail.Result = m_store.BuildGuildFleetDetail(m_account, req.FleetId, detail);
                    m_log(string.Format("{0}: GuildFleetDetailInfoReq fleet {1} -> {2}, {3} members", m_name, req.FleetId, detail.Result, detail.MemberList.Count));
                    Send(detail);
                    return true;
                case PlayerGuildFleetSettingReq req:
                    uint settingFlag;
                    var setting = new PlayerGuildFleetSettingAck { Result = m_store.GuildFleetSetting(m_account, null, out settingFlag) };
                    setting.SettingFlag = settingFlag;
                    m_log(string.Format("{0}: PlayerGuildFleetSettingReq -> {1}, setting {2}", m_name, setting.Result, setting.SettingFlag));
                    Send(setting);
                    return true;
                case PlayerGuildFleetSettingUpdateReq req:
                    var updated = new PlayerGuildFleetSettingUpdateAck { Result = m_store.GuildFleetSetting(m_account, req.SettingFlag, out settingFlag) };
                    updated.SettingFlag = settingFlag;
                    m_log(string.Format("{0}: PlayerGuildFleetSettingUpdateReq {1} -> {2}, setting {3}", m_name, req.SettingFlag, updated.Result, updated.SettingFlag));
                    Send(updated);
                    return true;
            }
            return false;
        }
    }
}
