/*
 * Client-side function-open state that adds one flag per SystemFuncType, marking whether that
 * function's open animation has been queued. Add sets the flag, remove clears it, and the query
 * reads it.
 */
namespace EllaLio.ProjectX.Common
{
    public class LogicBlockFunctionOpenStateClient : LogicBlockFunctionOpenStateBase
    {
        /// <summary>
        /// Built with 256; each SystemFuncType is cast to int and used directly as the bit index.
        /// </summary>
        protected EllaLio.ToolUtil.BitArrayEx m_funcOpenAnimAddToQueueStateArray = new EllaLio.ToolUtil.BitArrayEx(256);

        public void SetFuncOpenAnimAddToQueue(EllaLio.ConfigData.SystemFuncType funcType)
        {
            this.m_funcOpenAnimAddToQueueStateArray.SetValue((int)funcType, true);
        }

        public void SetFuncOpenAnimRemoveFromQueue(EllaLio.ConfigData.SystemFuncType funcType)
        {
            this.m_funcOpenAnimAddToQueueStateArray.SetValue((int)funcType, false);
        }

        public bool IsFuncOpenAnimAddToQueue(EllaLio.ConfigData.SystemFuncType funcType)
        {
            return this.m_funcOpenAnimAddToQueueStateArray.GetValue((int)funcType);
        }
    }
}
