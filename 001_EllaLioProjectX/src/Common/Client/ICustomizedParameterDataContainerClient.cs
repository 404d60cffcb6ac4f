using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端自定义参数数据
    /// </summary>
    public interface ICustomizedParameterDataContainerClient : ICustomizedParameterDataContainer
    {
        /// <summary>
        /// 刷新参数数据
        /// </summary>
        /// <param name="parameterList"></param>
        /// <param name="version"></param>
        void RefreshAllData(List<CustomizedParameterInfo> parameterList, int version);
    }
}
