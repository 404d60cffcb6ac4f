using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The checks of names the player types (a new character's, a guild fleet's, a ship
    /// template's), kept apart from the other texts because they need the input string checker
    /// and the tip window.
    /// </summary>
    public static partial class CommonUIUtil
    {
        /// <summary>
        /// A guild fleet's new name: not empty, no sensitive word and no illegal character (the
        /// server checks its length, so no limit is given here).
        /// A bad name shows its tip and gives false.
        /// </summary>
        public static bool CheckGuildFleetNameValid(string fleetName)
        {
            string validName;
            var result = InputStringValidCheckHelper.CheckInputStringValid(fleetName, int.MaxValue,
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

        /// <summary>
        /// A new character's name, checked before the confirm window opens: not empty, within the
        /// configured length, no sensitive word and no illegal character (the one space a name may
        /// hold is checked as the character check on submit does, as a '·'). A bad name shows its
        /// tip and gives false.
        /// </summary>
        public static bool IsPlayerNameLegal(string playerName)
        {
            if (string.IsNullOrEmpty(playerName))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.PlayerNameCanNotBeEmpty);
                return false;
            }
            // No character range check: the check on submit (CharacterUITask.ValidateInputCharacterName)
            // has none either. Without a configured maximum the name gets the submit check's
            // limit of 100.
            var maxLengthConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.ConfigableConstId_PlayerNameMaxLength);
            int maxLength = maxLengthConst != null ? maxLengthConst.Value : 100;
            string validName;
            var result = InputStringValidCheckHelper.CheckInputStringValid(playerName.Replace(" ", "·"), maxLength,
                InputStringCheckFlag.CheckLength | InputStringCheckFlag.CheckSensitiveWord | InputStringCheckFlag.CheckIllegal,
                out validName, InputType.InputType_CharacterName);
            switch (result)
            {
                case InputStringCheckResult.Ok:
                    return true;
                case InputStringCheckResult.Empty:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.PlayerNameCanNotBeEmpty);
                    return false;
                case InputStringCheckResult.LengthError:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.PlayerNameLengthIllegal);
                    return false;
                case InputStringCheckResult.CharacterIllegal:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.PlayerNameCharacterIllegal);
                    return false;
                default:
                    TipWindowUITask.ShowTipWindowWithErrorCode(ErrorCode.ErrCodePlayerNameInvalid);
                    return false;
            }
        }

        /// <summary>
        /// A ship custom template's name: not empty, within the configured length, no sensitive
        /// word and no illegal character. A bad name shows its tip and gives false.
        /// </summary>
        public static bool CheckShipCustomTempleteNameValid(string templateName)
        {
            int maxLength = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.ConfigableConstId_ShipTemplateNameMaxLength).Value;
            string validName;
            var result = InputStringValidCheckHelper.CheckInputStringValid(templateName, maxLength,
                InputStringCheckFlag.CheckAll, out validName, InputType.InputType_ShipTempleteName);
            switch (result)
            {
                case InputStringCheckResult.Ok:
                    return true;
                case InputStringCheckResult.Empty:
                case InputStringCheckResult.LengthError:
                    TipWindowUITask.ShowTipWindowWithErrorCode(ErrorCode.ErrCodeShipCustomTemplateNameLenError);
                    return false;
                default:
                    TipWindowUITask.ShowTipWindowWithErrorCode(ErrorCode.ErrCodeShipCustomTemplateNameInValid);
                    return false;
            }
        }
    }
}
