// Stand-in for the game server: one character's count of faction quests.
namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The faction quests confirmed this week (the weekly rewards' progress).
        public int FactionQuestCompleteCount;
        // A faction quest may be cancelled again from this time on (ConfigableConst 305 after a cancel).
        public System.DateTime FactionQuestNextCancelableTime = System.DateTime.MinValue;
        // The weekly rewards (ConfigDataFactionCreditQuestWeeklyRewardInfo ids) taken this week.
        public readonly System.Collections.Generic.HashSet<int> FactionQuestWeeklyRewardsGot = new System.Collections.Generic.HashSet<int>();
        // The faction credit currencies (CurrencyType_CreditCurrency_*) held.
        public readonly System.Collections.Generic.Dictionary<EllaLio.ConfigData.CurrencyType, ulong> CreditCurrencies = new System.Collections.Generic.Dictionary<EllaLio.ConfigData.CurrencyType, ulong>();
    }
}
