/*
 * Sends a new guild mining balance time, as hour and minute, to the server and records the result
 * code from its acknowledgement. The constructor captures the time, and StartNetWorking sends it
 * through the player context. The ack handler is attached only between RegisterNetworkEvent and
 * UnregisterNetworkEvent; it stores the code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

public class GuildMiningBalanceTimeResetReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
{
    public int m_result;
    readonly int m_endHour;
    readonly int m_endMinuts;

    public GuildMiningBalanceTimeResetReqNetTask(int endHour, int endMinuts)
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
            projectXPlayerCtx.EventOnGuildMiningBalanceTimeResetAck += OnGuildMiningBalanceTimeResetAck;
        }
    }

    protected override void UnregisterNetworkEvent()
    {
        base.UnregisterNetworkEvent();
        var projectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        if (projectXPlayerCtx != null)
        {
            projectXPlayerCtx.EventOnGuildMiningBalanceTimeResetAck -= OnGuildMiningBalanceTimeResetAck;
        }
    }

    protected override bool StartNetWorking()
    {
        base.StartNetWorking();
        var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        // Returns false without sending if the player context isn't a ProjectXPlayerContext.
        return playerCtx == null ? false : playerCtx.SendGuildMiningBalanceTimeResetReq(m_endHour,m_endMinuts);
    }

    private void OnGuildMiningBalanceTimeResetAck(int result)
    {
        // Stored before Stop() so stop listeners see the server's code.
        m_result = result;
        Stop();
    }

}
