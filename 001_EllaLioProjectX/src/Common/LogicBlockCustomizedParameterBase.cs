/*
 * Reads and writes per-player parameter strings through the customized-parameter data container.
 * It offers typed getters that fall back to 0 or false when a value is missing or can't be parsed.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCustomizedParameterBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected ICustomizedParameterDataContainer m_dc;

        public LogicBlockCustomizedParameterBase()
        {
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetCustomizedParameterDC();

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// Returns 0 for a null, empty or non-numeric value, and for one outside the int range; the
        /// parse exception is swallowed.
        /// </summary>
        public int GetIntValue(CustomizedParameter parameterId)
        {
            int result = 0;

            string val = m_dc.GetParameterValue(parameterId);
            if (!string.IsNullOrEmpty(val))
            {
                try
                {
                    result = int.Parse(val);
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the stored string as is, which may be null or empty.
        /// </summary>
        public string GetStringValue(CustomizedParameter parameterId)
        {
            return m_dc.GetParameterValue(parameterId);
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case; anything else, or a missing
        /// value, yields false.
        /// </summary>
        public bool GetBoolValue(CustomizedParameter parameterId)
        {
            bool result = false;

            string val = m_dc.GetParameterValue(parameterId);
            if (!string.IsNullOrEmpty(val))
            {
                try
                {
                    result = bool.Parse(val);
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the parameter or overwrites its existing value.
        /// </summary>
        public void PutKeyValue(CustomizedParameter parameterId, string value)
        {
            m_dc.AddOrUpdateParameter(parameterId, value);
        }

        public List<CustomizedParameterInfo> GetCustomizedParameterList()
        {
            return m_dc.GetCustomizedParameterList();
        }
    }
}
