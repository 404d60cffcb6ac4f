/*
 * Declares production line storage. AddProductionLine returns the new line's info and
 * UpdateProductionLineInfo takes a whole info, while clearing, end-time and completed-notified
 * updates address a line by index.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IProduceDataContainer
    {
        List<ProductionLineInfo> GetProductionLineList();  // 获取productionline列表
        ProductionLineInfo AddProductionLine();     // 添加一条生产线
        void UpdateProductionLineInfo(ProductionLineInfo info);     // 任意生产线的信息改变都使用这一个方法 改变生产线状态、结束时间。。
        void ProductionLineClear(int lineIndex);    // 清理生产线
        void UpdateProductionLineEndTime(int lineIndex, System.DateTime endTime);   // 更新生产线结束时间（加速生产线时使用）
        void UpdateProductionLineCompletedNotified(int lineIndex);    // 更新生产线读完的状态（点击之后更改）
    }
}
