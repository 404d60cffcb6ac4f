using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// README's puzzle run: UnityHost with --input UnityHost/signals.puzzle.input,
    /// frame by frame: the puzzle quest taken from the quest list, its Recover button opens the
    /// constellation puzzle; the Assist with no bind money is refused by the client, and once paid
    /// for it sends the result, which meets the quest's goal.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class PuzzleInputTests
    {
        [Fact]
        public void TheRecoverButtonOpensThePuzzleWhoseAssistIsRefusedWithoutMoneyThenSendsTheResult()
        {
            using (var run = new StationInputRun("signals.puzzle.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestAcceptReq quest 29003 -> 0, instance \d+, goals 0$"));
                    // Only the paid assist reached the server.
                    Assert.Single(run.ServerLog, line => line.Contains("QuestPuzzleGameCompelteReq"));
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestPuzzleGameCompelteReq instance \d+ paid 100 -> 0$"));
                }
                Assert.Contains("绑定货币不足，无法使用协助。", tips);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Equal(200UL, playerCtx.GetLBCharacter().GetBindMoney());
                Assert.True(playerCtx.GetLBQuest().GetProcessingQuestByInstanceId(1).IsCompleteWaitConfirm());
                Assert.NotNull(run.FindTask<PuzzleGameUITask>(PuzzleGameUITask.TaskName));
            }
        }
    }
}
