/*
 * Handles the server's replies about the station's production lines. Each handler logs the result
 * and, only when the result is 0, passes the change to the produce logic block before any listener
 * is told. Start, cancel and complete-confirm replies raise an event whatever the result, so
 * listeners also hear of failures. The two speed-up handlers raise no event and do nothing at all
 * on a nonzero result.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The station's production lines: starting, cancelling, speeding up (by items or by real
    /// money) and confirming a finished product.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Raised with the server's result code for every start reply, success or failure.
        /// </summary>
        public event Action<int> EventOnProductionLineStartAck;

        public event Action<int> EventOnProductionLineCancelAck;

        /// <summary>
        /// Result and the produced item.
        /// </summary>
        public event Action<int, ItemInfo> EventOnProductionLineCompleteConfirmAck;

        /// <summary>
        /// The line starts: the blueprints and costs are taken and the line takes the info the
        /// server gives.
        /// </summary>
        public void OnProductionLineStartAck(ProductionLineStartAck ack)
        {
            Debug.Log(string.Format("OnProductionLineStartAck Result:{0} BlueprintIndexId:{1}", ack.Result, ack.BlueprintIndexId));
            // A success that carries no line info leaves the produce block untouched, yet
            // listeners are still told 0.
            if (ack.Result == 0 && ack.LineInfo != null)
            {
                m_lbProduce.ProductionLineStart(ack.BlueprintIndexId, CommonLogicUtil.Convert2ProductionLineInfo(ack.LineInfo));
            }
            // The event fires after the block update, so a listener that reads the produce block
            // sees the started line.
            EventOnProductionLineStartAck?.Invoke(ack.Result);
        }

        public void OnProductionLineCancelAck(ProductionLineCancelAck ack)
        {
            Debug.Log(string.Format("OnProductionLineCancelAck Result:{0} LineIndex:{1}", ack.Result, ack.LineIndex));
            if (ack.Result == 0)
            {
                m_lbProduce.ProductionLineCancel(ack.LineIndex);
            }
            EventOnProductionLineCancelAck?.Invoke(ack.Result);
        }

        public void OnProductionLineSpeedUpAck(ProductionLineSpeedUpAck ack)
        {
            Debug.Log(string.Format("OnProductionLineSpeedUpAck Result:{0} LineIndex:{1}", ack.Result, ack.LineIndex));
            // A failed speed-up only logs; the block keeps its old end time and item counts.
            if (ack.Result != 0)
            {
                return;
            }
            // NewEndTime goes through DateTime(long), so the server value is taken as a tick
            // count.
            m_lbProduce.ProductionLineSpeedUp(ack.LineIndex, ack.ItemId, ack.ItemCount, new DateTime(ack.NewEndTime));
        }

        public void OnProductionLineSpeedUpByRealMoneyAck(ProductionLineSpeedUpByRealMoneyAck ack)
        {
            Debug.Log(string.Format("OnProductionLineSpeedUpByRealMoneyAck Result:{0} LineIndex:{1}", ack.Result, ack.LineIndex));
            if (ack.Result != 0)
            {
                return;
            }
            m_lbProduce.ProductionLineSpeedUpByRealMoney(ack.LineIndex, ack.RealMoneyCost);
        }

        public void OnProductionLineCompleteConfirmAck(ProductionLineCompleteConfirmAck ack)
        {
            Debug.Log(string.Format("OnProductionLineCompleteConfirmAck Result:{0} LineIndex:{1}", ack.Result, ack.LineIndex));
            // Stays null for failures and for successes that carry no produced item, so listeners
            // must accept a null item.
            ItemInfo produceItem = null;
            if (ack.Result == 0)
            {
                // The line is confirmed in the block even when ProduceItem is null.
                m_lbProduce.ProductionLineCompleteConfirm(ack.LineIndex);
                if (ack.ProduceItem != null)
                {
                    produceItem = CommonLogicUtil.Convert2ItemInfo(ack.ProduceItem);
                }
            }
            EventOnProductionLineCompleteConfirmAck?.Invoke(ack.Result, produceItem);
        }
    }
}
