namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The error codes the shared ship control checks give, as the ErrorCode numbers the server
    /// and the tip table know them by.
    /// </summary>
    public static class CommonErrorCode
    {
        public const int NoError = ErrorCode.ErrCodeOk;
        public const int ProjectXShipCtrlWingShipCtrlWingShipFormationAlreadyExist = ErrorCode.ErrCodeWingShipEnableAlreadyEnableError;
        public const int ProjectXShipCtrlWingShipCtrlCurrSceneWingShipIsNotAllow = ErrorCode.ErrCodeWingShipEnableSceneSettingAlwaysDisable;
        public const int ProjectXShipCtrlWingShipCtrlWingShipFormationAlreadyNotExist = ErrorCode.ErrCodeWingShipDisableAlreadyDisableError;
        public const int ProjectXShipCtrlActiveSkillInCD = ErrorCode.ErrCodeWingShipOptInCDIng;
    }
}
