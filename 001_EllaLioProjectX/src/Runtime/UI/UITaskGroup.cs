namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The task groups of UIGroup as the int numbers UIManager registers, pauses and stops tasks
    /// by.
    /// </summary>
    public static class UITaskGroup
    {
        public const int Entry = (int)UIGroup.Entry;
        public const int Login = (int)UIGroup.Login;
        public const int Character = (int)UIGroup.Character;
        public const int Common = (int)UIGroup.Common;
        public const int GameLogicInSpace = (int)UIGroup.GameLogicInSpace;
        public const int GameLogicInStation = (int)UIGroup.GameLogicInStation;
        public const int GameLogicCommon = (int)UIGroup.GameLogicCommon;
    }
}
