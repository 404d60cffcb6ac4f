/*
 * Display description of a virtual buff, holding its type, icon path, title and detail text, and
 * lists of effect format strings, effect values and extra parameters.
 */
using IL;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class VirtualBuffDesc
    {
        public VirtualBufType m_bufType;
        public string m_bufIconPath;
        public string m_bufTitleText;
        public string m_bufDetailDesc;
        public List<string> m_bufEffectFormatStrList;
        public List<float> m_bufEffectValueList;
        public List<object> m_paramList;
        private static DelegateBridge _c__Hotfix_ctor;

        /// <summary>
        /// All three lists start empty rather than null, so callers can add to them at once.
        /// </summary>
        public VirtualBuffDesc()
        {
            this.m_bufEffectFormatStrList = new List<string>();
            this.m_bufEffectValueList = new List<float>();
            this.m_paramList = new List<object>();
            DelegateBridge _c__Hotfix_ctor = VirtualBuffDesc._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}
