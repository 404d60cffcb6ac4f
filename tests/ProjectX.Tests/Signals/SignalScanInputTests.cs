using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// README's delegate scan run: UnityHost with --input UnityHost/signals.scan.input,
    /// frame by frame: the star map's delegate scan probe finds the signals again, a second scan
    /// with no probe left is refused, and a scanned signal opens the strike screen.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SignalScanInputTests
    {
        [Fact]
        public void TheDelegateScanProbeFindsTheSignalsAgainAndAScannedSignalOpensTheStrikeScreen()
        {
            using (var run = new StationInputRun("signals.scan.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The whole input (about 40 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("DSSignalInfoNtf delegate signals 1:29001, 2:29002"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("SignalDelegateScanReq -> 0, signals 3:29001, 4:29002, probes left 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("SignalDelegateScanReq -> -802, signals , probes left 0"));
                }
                // The refused scan's error code tip (ErrorCodeTip -802).
                Assert.Contains("委托扫描探针已用完，每小时恢复一个。", tips);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var lbSignal = (LogicBlockSignalClient)playerCtx.GetLBSignal();
                Assert.Equal(0, lbSignal.DelegateScanProbe.GetCurrentCount());
                Assert.Equal(new ulong[] { 3, 4 }, lbSignal.GetDelegateSignalList().ConvertAll(signal => signal.GetInstanceId()));
                Assert.NotNull(run.FindTask<SignalStrikeUITask>("SignalStrikeUITask"));
            }
        }
    }
}
