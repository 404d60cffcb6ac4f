using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The check of a guild fleet's name, kept apart from the other texts because it needs the
    /// input string checker and the tip window.
    /// </summary>
    public static partial class CommonUIUtil
    {
        /// <summary>
        /// A guild fleet's new name: not empty, no sensitive word and no illegal character (the
        /// server checks its length). A bad name shows its tip and gives false.
        /// </summary>
        public static bool CheckGuildFleetNameValid(string fleetName)
        {
            string validName;
            var result = InputStringValidCheckHelper.CheckInputStringValid(fleetName, 0,
                InputStringCheckFlag.CheckSensitiveWord | InputStringCheckFlag.CheckIllegal, out validName,
                InputType.InputType_GuildFleetName);
            if (result == InputStringCheckResult.Ok)
            {
                return true;
            }
            TipWindowUITask.ShowTipWindowWithErrorCode(result == InputStringCheckResult.Empty
                ? (int)ErrorCodes.PlayerNameCanNotBeEmpty
                : ErrorCode.ErrCodeGuildFleetNameIllegal);
            return false;
        }
    }
}
