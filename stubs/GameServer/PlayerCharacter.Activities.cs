// Stand-in for the game server: one character's daily activities (how often each was played), its vitality and the vitality rewards taken; its gift packages bought, its recharge orders and its battle pass.
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // ActivityType -> times played; each play adds its ConfigDataActivityInfo.Vitality.
        public readonly Dictionary<int, int> ActivityPlayedCounts = new Dictionary<int, int>();
        public int Vitality;
        // The indexes (places in ConfigDataVitalityRewardInfo) of the vitality rewards taken.
        public readonly List<int> VitalityRewardsGot = new List<int>();

        // Gift package id -> bought in the cycle that ends at GiftPackageCycleEnds[id].
        public readonly Dictionary<int, int> GiftPackageBuyCounts = new Dictionary<int, int>();
        public readonly Dictionary<int, DateTime> GiftPackageCycleEnds = new Dictionary<int, DateTime>();
        // Gift package id (one sold for good) -> the end of its offer.
        public readonly Dictionary<int, DateTime> GiftPackageOfferEnds = new Dictionary<int, DateTime>();
        public int GiftPackageVersion = 1;
        // The recharge goods bought once (the first purchase takes the row's FirstTimeBonus).
        public readonly HashSet<int> RechargeItemsBought = new HashSet<int>();
        // Month card id -> its end, and the time its daily reward was last taken (again after the next daily refresh).
        public readonly Dictionary<int, DateTime> MonthlyCardExpireTimes = new Dictionary<int, DateTime>();
        public readonly Dictionary<int, DateTime> MonthlyCardDailyRewardDays = new Dictionary<int, DateTime>();
        public int MonthlyCardVersion = 1;
        // Orders made and not yet acknowledged by the client after their delivery.
        public readonly List<ProRechargeOrder> RechargeOrders = new List<ProRechargeOrder>();

        // The battle pass of the period running (ConfigDataBattlePassPeriodInfo): its exp and the
        // levels whose free and upgraded rewards were taken; a new period starts them again.
        public int BattlePassPeriodId;
        public int BattlePassExp;
        public bool BattlePassUpgraded;
        public readonly HashSet<int> BattlePassRewardsTaken = new HashSet<int>();
        public readonly HashSet<int> BattlePassUpgradedRewardsTaken = new HashSet<int>();
        public int BattlePassVersion = 1;
        // Its challenge: the week whose quests were given (-1 none yet), the days the character
        // logged in that week, the period's challenge quests completed (each at its place in the
        // weeks' quest lists, one after the other) and the accumulated rewards taken.
        public int BattlePassChallengeWeek = -1;
        public readonly HashSet<DateTime> BattlePassActiveDays = new HashSet<DateTime>();
        public readonly HashSet<int> BattlePassChallengeQuestsDone = new HashSet<int>();
        public readonly HashSet<int> BattlePassAccRewardsTaken = new HashSet<int>();
    }
}
