/*
 * Exposes one production line's state from a held ProductionLineInfo, deriving idle, working and
 * complete from the blueprint id and end time checked against a time the caller supplies. Changes
 * go out through the data container in Update, which does not itself replace the held info.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common {
    public class LBProductionLine {
        /// <summary>
        /// Receives every change made through Update.
        /// </summary>
        private IProduceDataContainer m_dc;
        // indicating production line status:
        // 1. idle: no blueprint inside (m_blueprintId == 0)
        // 2. working: producing blueprint (now < m_endTime)
        // 3. completed: producing blueprint complete (now >= m_endTime)
        private ProductionLineInfo m_readOnlyInfo;

        // constructor
        public LBProductionLine(ProductionLineInfo info, IProduceDataContainer dc) {
            m_readOnlyInfo = info;
            m_dc = dc;
        }      

        public bool IsIdle() {
            return (m_readOnlyInfo.m_blueprintId == 0);
        }

        /// <summary>
        /// Working needs a blueprint and an end time still ahead, e.g. end 10:00 and currTime 9:59
        /// gives true.
        /// </summary>
        public bool IsProducting(DateTime currTime) {
            return (!IsIdle() && m_readOnlyInfo.m_endTime > currTime);
        }

        /// <summary>
        /// At currTime equal to the end time, e.g. 10:00, the line counts as complete, not working.
        /// An idle line is neither working nor complete.
        /// </summary>
        public bool IsProductionComplete(DateTime currTime) {
            return (!IsIdle() && m_readOnlyInfo.m_endTime <= currTime);
        }

        public bool IsCompletedNotified() {
            return m_readOnlyInfo.m_isCompleteNotified;
        }

        public int GetIndex() {
            return m_readOnlyInfo.m_index;
        }

        public UInt64 GetWorkingCaptainInstanceId() {
            return m_readOnlyInfo.m_workingCaptain;
        }

        public List<CostInfo> GetCostInfoList() {
            return m_readOnlyInfo.m_costList;
        }

        public DateTime GetStartTime() {
            return m_readOnlyInfo.m_startTime;
        }

        public DateTime GetEndTime() {
            return m_readOnlyInfo.m_endTime;
        }

        public int GetBlueprintId() {
            return m_readOnlyInfo.m_blueprintId;
        }

        public int GetBlueprintCount() {
            return m_readOnlyInfo.m_blueprintCount;
        }

        public bool GetBlueprintBind() {
            return m_readOnlyInfo.m_blueprintBind;
        }

        public ProductionLineInfo GetReadOnlyProductionLineInfo() {
            return m_readOnlyInfo;
        }

        /// <summary>
        /// The info passed in goes to the container, while the getters keep reading the info given
        /// at construction.
        /// </summary>
        public void Update(ProductionLineInfo info) {
            m_dc.UpdateProductionLineInfo(info);
        }
    }
}
