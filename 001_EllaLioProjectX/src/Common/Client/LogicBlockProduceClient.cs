/*
 * Applies the client-side effects of production line operations. Starting a line pays its costs,
 * removes the blueprint items, flags the working captain as busy and copies the line info into the
 * line. Speed-ups spend items or real money and move the end time. Cancel and completion clear the
 * line and free its captain. Start and item speed-up return false when an item removal fails, and
 * every other path returns true.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.Utils;
using EllaLio;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockProduceClient : LogicBlockProduceBase
    {
        public bool ProductionLineStart(int blueprintIndexId, ProductionLineInfo info) 
        {

            // 扣除费用
            m_lbCharacter.ApplyCostInfo(info.m_costList, OperatieLogMoneyChangeType.None, OperateLogItemChangeType.None, null);

            // 扣除蓝图
            int addNewMSStoreItemId = 0;
            // m_lbItemStore must be a LogicBlockItemStoreClient or the cast throws. A false
            // removal ends the start before the captain or the line is touched.
            if (!((LogicBlockItemStoreClient)m_lbItemStore).RemoveMSStoreItemByIndex(blueprintIndexId, info.m_blueprintCount, out addNewMSStoreItemId, OperateLogItemChangeType.None, null))
                return false;  
                
            // 记录操作队长需要更新
            ulong workingCaptainInstanceId = info.m_workingCaptain;
            // 记录上次操作队长的工作状态
            if(workingCaptainInstanceId != 0)
            {
                // An instance id of 0 means no captain, so the busy flag is set only for a real
                // id.
                LBStaticHiredCaptain workingCatain = m_playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(workingCaptainInstanceId);
                workingCatain.SetInStationWorkingOnProduction(true);
            }

            // 将制造数据传入流水线数据
            LBProductionLine productionLine = this.GetProductionLineByIndex(info.m_index);
            // Line data is copied from info only after the blueprint removal has succeeded.
            productionLine.Update(info);

            return true;
        }
        
        public bool ProductionLineCancel(int lineIndex)
        {
            // 记录操作队长需要更新
            LBProductionLine productionLine = this.GetProductionLineByIndex(lineIndex);
            // The captain id is taken before the line is cleared. If the lookup below finds no
            // captain, the flag update is skipped.
            ulong workingCaptainInstanceId = productionLine.GetWorkingCaptainInstanceId();

            m_dc.ProductionLineClear(lineIndex);

            // 记录操作队长需要更新
            LBStaticHiredCaptain workingCatain = m_lbHiredCaptain.GetCaptainByInstanceId(workingCaptainInstanceId);
            if (workingCatain != null)
                workingCatain.SetInStationWorkingOnProduction(false);

            return true;
        }

        public bool ProductionLineSpeedUp(int lineIndex, int itemId, int count, DateTime newEndTime)
        {
            // Items are removed first, so on failure the end time is left unchanged.
            if (!((LogicBlockItemStoreClient)m_lbItemStore).RemoveMSStoreItemById(StoreItemType.StoreItemType_Normal, itemId, count))
                return false;

            this.UpdateProductionLineEndTime(lineIndex, newEndTime);

            return true;

        }

        public bool ProductionLineSpeedUpByRealMoney(int lineIndex, int realMoneyCost)
        {
            // The cost is negated to deduct it. For example, a cost of 50 lowers real money by 50,
            // and the end time becomes the current server time.
            m_lbCharacter.ModifyRealMoney(-1 * realMoneyCost, OperatieLogMoneyChangeType.None, null); // 消耗点券

            this.UpdateProductionLineEndTime(lineIndex, m_playerCtx.GetCurrServerTime());

            return true;

        }

        public bool ProductionLineCompleteConfirm(int lineIndex)
        {
            // 记录操作队长需要更新
            LBProductionLine productionLine = this.GetProductionLineByIndex(lineIndex);
            // Same flow as cancelling: read the captain id, clear the line, then mark the captain
            // as no longer working on production.
            ulong workingCaptainInstanceId = productionLine.GetWorkingCaptainInstanceId();

            m_dc.ProductionLineClear(lineIndex);

            // 记录操作队长需要更新
            LBStaticHiredCaptain workingCatain = m_lbHiredCaptain.GetCaptainByInstanceId(workingCaptainInstanceId);
            if (workingCatain != null)
                workingCatain.SetInStationWorkingOnProduction(false);

            return true;
        }
    }	// LogicBlockProduceClient
}
