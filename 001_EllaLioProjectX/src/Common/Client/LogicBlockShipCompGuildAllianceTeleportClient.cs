/*
 * Declares a ship component that adds nothing to LogicBlockShipCompGuildAllianceTeleportBase
 * except its constructor hook.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompGuildAllianceTeleportClient
        : LogicBlockShipCompGuildAllianceTeleportBase
    {
        #region ExtraUIBind
        #endregion

        #region Hotfix
        static   IL.DelegateBridge _c__Hotfix_ctor;
        #endregion

        #region Constructor
        public LogicBlockShipCompGuildAllianceTeleportClient()
        {
            // When the static bridge is set, the constructor hands this instance to it. Otherwise
            // it does nothing.
            if (_c__Hotfix_ctor != null) _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
        #endregion

        #region Method


        #endregion
    }
}
