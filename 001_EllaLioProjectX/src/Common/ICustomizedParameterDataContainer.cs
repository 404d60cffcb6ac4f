/*
 * Player custom parameters keyed by the CustomizedParameter enum with string values: read, test
 * for presence, add or update, remove, and list all as CustomizedParameterInfo.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ICustomizedParameterDataContainer
    {
        // 得到参数值
        string GetParameterValue(CustomizedParameter parameterId);

        // 是否存在参数
        bool IsContainParameter(CustomizedParameter parameterId);

        // 添加或更新参数
        void AddOrUpdateParameter(CustomizedParameter parameterId, string value);

        // 删除参数
        void RemoveParameter(CustomizedParameter parameterId);

        // 得到玩家全部的自定义参数列表
        List<CustomizedParameterInfo> GetCustomizedParameterList();
    }
}
