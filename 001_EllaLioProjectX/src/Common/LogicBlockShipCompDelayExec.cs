/*
 * Queues actions to run once the ship's space time passes a target time, keeping the queue sorted
 * by that time. Initialize must set the space context before any delayed call. Tick takes the time
 * from its caller and runs due entries from the front.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common{

    [Serializable]
    public class LogicBlockShipCompDelayExec {
        protected ILBSpaceContext m_spaceCtx;
        List<KeyValuePair<Action, uint>> m_delayExecList;

        public LogicBlockShipCompDelayExec() {
            m_delayExecList = new List<KeyValuePair<Action, uint>>();
        }

        public bool Initialize(ILBInSpaceShip ownerShip) {
            m_spaceCtx = ownerShip.GetSpaceCtx();
            return true;
        }

        public bool PostInitialize() {
            return true;
        }

        /// <summary>
        /// A zero delay runs the action at once. Otherwise the target is the current time plus the
        /// delay, inserted before the first strictly later entry, so equal targets run in call
        /// order: at time 1000 with delay 600, target 1600 lands between 1500 and 1700.
        /// </summary>
        public void DelayExec(Action action, uint delayTime = 600) {
            if (delayTime <= 0) {
                //执行时间非正数直接执行
                action();
                return;
            }

            uint currTime = m_spaceCtx.GetCurrTime();
            uint targetTime = currTime + delayTime;
            var delayActionInfo = new KeyValuePair<Action, uint>(action, targetTime);

            bool hasFoundSlot = false;
            for (int i = 0; i < m_delayExecList.Count; i++) {
                var item = m_delayExecList[i];
                if (item.Value > targetTime) {
                    hasFoundSlot = true;
                    m_delayExecList.Insert(i, delayActionInfo);
                    break;
                }
            }

            if (!hasFoundSlot) {
                m_delayExecList.Add(delayActionInfo);
            }
        }

        public void Tick(uint currTime) {
            for (int i = 0; i < m_delayExecList.Count; i++) {
                var item = m_delayExecList[i];

                // An entry fires only when its target is strictly below currTime. The first entry
                // not yet due ends the scan, which relies on the sorted order.
                if (item.Value < currTime) {
                    item.Key();//Invoke
                    m_delayExecList.Remove(item);

                    //because action might changed DelayExecList Count
                    i--;
                }
                else {
                    break;
                }
            }
        }
    }

}
