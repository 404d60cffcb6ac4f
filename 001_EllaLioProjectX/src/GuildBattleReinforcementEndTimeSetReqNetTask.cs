/*
 * Sends a guild battle reinforcement end time, as hour and minute, to the server and records the
 * server's result code. The ack handler is subscribed to the player context event in
 * RegisterNetworkEvent and removed in UnregisterNetworkEvent. When the ack arrives, the handler
 * stores the code and stops the task, so EventOnStop listeners can read m_result afterwards.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

public class GuildBattleReinforcementEndTimeSetReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
{
    /// <summary>
    /// Holds its default 0 until an ack arrives.
    /// </summary>
    public int m_result;
    readonly int m_endHour;
    readonly int m_endMinuts;
  
    public GuildBattleReinforcementEndTimeSetReqNetTask(int endHour, int endMinuts)
        : base(10.0f, true, false, false)
    {
        m_endHour = endHour;
        m_endMinuts = endMinuts;
    }

    protected override void RegisterNetworkEvent()
    {
        base.RegisterNetworkEvent();
        var projectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        if (projectXPlayerCtx != null)
        {
            projectXPlayerCtx.EventOnGuildBattleReinforcementEndTimeSetAck += OnGuildBattleReinforcementEndTimeSetAck;
        }
    }

    protected override void UnregisterNetworkEvent()
    {
        base.UnregisterNetworkEvent();
        var projectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        if (projectXPlayerCtx != null)
        {
            projectXPlayerCtx.EventOnGuildBattleReinforcementEndTimeSetAck -= OnGuildBattleReinforcementEndTimeSetAck;
        }
    }

    protected override bool StartNetWorking()
    {
        base.StartNetWorking();
        var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        // Reports failure without sending when the current player context isn't a
        // ProjectXPlayerContext.
        return playerCtx == null ? false : playerCtx.SendGuildBattleReinforcementEndTimeSetReq(m_endHour, m_endMinuts);
    }

    private void OnGuildBattleReinforcementEndTimeSetAck(int result)
    {
        m_result = result;
        Stop();
    }
 
}
