/*
 * Adds a getter and an updater for the latest guild battle simple report time to the player
 * context guild container.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IIGuildDataContainerForPlayerCtxClient : IGuildDataContainerForPlayerCtx
    {
        DateTime GetLatestGuildBattleSimpleReportInfoTime();

        void UpdateLatestGuildBattleSimpleReportInfoTime(DateTime time);
    }
}
