/*
 * Per-player push notification settings holding the client OS type, the push token and the
 * language.
 */
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class PlayerSystemPushInfo
    {
        public ClientOSType m_osType;
        public string m_pushToken;
        public LanguageType m_languageType;
        private static DelegateBridge _c__Hotfix_ctor;

        public PlayerSystemPushInfo()
        {
            DelegateBridge _c__Hotfix_ctor = PlayerSystemPushInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}
