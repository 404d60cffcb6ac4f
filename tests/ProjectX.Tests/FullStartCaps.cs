namespace ProjectX.Tests
{
    /// <summary>
    /// The wall-clock caps, in seconds, of the full-start tests' frame loops, kept in one place.
    /// Each is about three times what its loop took in a passing CI run (four lanes side by side
    /// on a busy machine), so that only a stuck run fails: a passing loop ends when its input is
    /// done, and its cap does not change how long it takes.
    /// </summary>
    internal static class FullStartCaps
    {
        private const int Factor = 3;

        // One input through StationInputRun.RunThroughJob: the longest of its users (TradeTests).
        public const int StationInput = Factor * 300;
        // SocialInputRun's social.input with its second player.
        public const int SocialInput = Factor * 80;
        // GameStartTests' login.input into the station.
        public const int Login = Factor * 20;
        public const int Activities = Factor * 165;
        public const int Captains = Factor * 180;
        // captains-relogin.input after captains.input.
        public const int CaptainsRelogin = Factor * 80;
        public const int Guild = Factor * 155;
        public const int GuildAssets2 = Factor * 45;
        public const int Production = Factor * 95;
        public const int ProductionCrack = Factor * 90;
        // production-crack-relogin.input after production-crack.input.
        public const int ProductionCrackRelogin = Factor * 55;
        public const int ProductionDevelopment = Factor * 70;
        public const int ProductionTech = Factor * 180;
        public const int Settings = Factor * 500;
        public const int StarMap = Factor * 500;
        public const int Flight = Factor * 360;
        public const int Wormhole = Factor * 75;
        public const int WormholeGradeHint = Factor * 70;
        // Each of QuestGuideInputTests' inputs.
        public const int QuestGuide = Factor * 140;
        // KillRecordInputTests' combat.input and its kill record input.
        public const int KillRecordCombat = Factor * 100;
        public const int KillRecords = Factor * 60;
    }
}
