using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// README's manual scan run: UnityHost with --input UnityHost/signals.manual.input,
    /// frame by frame: the star map's manual scan probe finds the quest signals of the free signal
    /// quests, and a second scan with no probe left is refused.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SignalManualScanInputTests
    {
        [Fact]
        public void TheManualScanProbeFindsTheFreeSignalQuestsAndASecondScanWithNoProbeIsRefused()
        {
            using (var run = new StationInputRun("signals.manual.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.EndsWith("SignalManualScanReq -> 0, quest signals 3:29001, 4:29002, probes left 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("SignalManualScanReq -> -804, quest signals , probes left 0"));
                }
                // The refused scan's error code tip (ErrorCodeTip -804).
                Assert.Contains("手动扫描探针已用完，每小时恢复一个。", tips);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var lbSignal = (LogicBlockSignalClient)playerCtx.GetLBSignal();
                Assert.Equal(0, lbSignal.ManualScanProbe.GetCurrentCount());
                Assert.Equal(new[] { 29001, 29002 }, lbSignal.GetManualSignalList().ConvertAll(signal => signal.GetConfId()));
            }
        }
    }
}
