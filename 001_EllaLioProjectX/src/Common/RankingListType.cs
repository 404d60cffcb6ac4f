/*
 * Kinds of ranking lists, including character, guild and alliance scores; Max, at 6, equals their
 * count.
 */
namespace EllaLio.ProjectX.Common
{
	public enum RankingListType : int
    {
		KillRecordCount = 0,
		KillRecordBindMoneyValue = 1,
		ContinueKillCount = 2,
		CharacterEvaluateScore = 3,
		GuildEvaluateScore = 4,
		AllianceEvaluateScore = 5,
		Max = 6,
	}
}
