using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// The puzzle's result (QuestPuzzleGameReqNetTask, the puzzle screen's net task): the server meets
    /// the goal of a puzzle quest in progress only, for the price of an assist the character holds,
    /// and refuses the rest with the client's codes.
    /// </summary>
    [Collection("GameManager")]
    public class PuzzleResultTests
    {
        [Fact]
        public void ThePuzzleResultMeetsAPuzzleQuestsGoalForAnAssistsPriceOnce()
        {
            using (var world = new GuildServerWorld("cartographer", "Ida Vale"))
            {
                var character = world.Server.Store.FindCharacter(world.Ctx.m_gameUserId);
                Assert.Equal(-1101, world.Run(new QuestPuzzleGameReqNetTask(99, new List<int> { 1, 0 })).Result);
                // Supply Run (an item goal) is no puzzle.
                var supplyRun = world.Run(new QuestAcceptReqNetTask(28001, 0, 0, 0));
                Assert.Equal(0, supplyRun.AcceptQuestResult);
                Assert.Equal(-1103, world.Run(new QuestPuzzleGameReqNetTask(supplyRun.QuestInstanceId, new List<int> { 1, 0 })).Result);

                character.QuestWaitForAcceptList.Add(new ProQuestWaitForAcceptInfo { QuestId = 29003 });
                var puzzle = world.Run(new QuestAcceptReqNetTask(29003, 0, 0, 0));
                Assert.Equal(0, puzzle.AcceptQuestResult);
                Assert.Equal(1001, world.Ctx.GetLBQuest().GetProcessingQuestByInstanceId(puzzle.QuestInstanceId).GetSceneSolarSystemId());
                // No assist costs 150; 100 does, but the character holds none.
                Assert.Equal(-1103, world.Run(new QuestPuzzleGameReqNetTask(puzzle.QuestInstanceId, new List<int> { 1, 150 })).Result);
                Assert.Equal(-1141, world.Run(new QuestPuzzleGameReqNetTask(puzzle.QuestInstanceId, new List<int> { 1, 100 })).Result);
                character.BindMoney = 300;
                Assert.Equal(0, world.Run(new QuestPuzzleGameReqNetTask(puzzle.QuestInstanceId, new List<int> { 1, 100 })).Result);
                Assert.Equal(200UL, character.BindMoney);
                Assert.True(character.FindProcessingQuest(puzzle.QuestInstanceId).CompletedWaitConfirm);
                Assert.Equal(-1101, world.Run(new QuestPuzzleGameReqNetTask(puzzle.QuestInstanceId, new List<int> { 1, 0 })).Result);
            }
        }
    }
}
