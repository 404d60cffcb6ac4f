/*
 * A simple finite-state machine. States are registered in a list whose slot numbers act as state
 * ids, and GotoState switches the current state by calling OnLeave on the old state and OnEnter,
 * with the given parameters, on the new one. Each state holds a back reference to its machine and
 * exposes an id and a tick hook.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ToolUtil
{
    [Serializable]
    public class ActorFsm
    {
        protected ActorFsmState m_currState;
        protected List<ActorFsmState> m_stateList;

        public ActorFsm()
        {
            m_stateList = new List<ActorFsmState>();
        }

        public virtual void Init(object param)
        {
        }

        public void AddState(ActorFsmState state)
        {
            // Slot 0 is filled with null on the first add, so registered states get ids starting
            // at 1.
            if (m_stateList.Count == 0)
                m_stateList.Add(null);

            m_stateList.Add(state);
        }

        public T GetCurrState<T>() where T : ActorFsmState
        {
            return m_currState as T;
        }

        public T GetStateById<T>(int stateId) where T : ActorFsmState
        {
            if (stateId >= m_stateList.Count) return null;
            // Ids past the list give null; the current state is returned as it is held.
            if (m_currState != null && m_currState.StateId == stateId) return m_currState as T;
            return m_stateList[stateId] as T;
        }

        public void GotoState(int stateId, params object[] newStateParmas)
        {
            if (stateId >= m_stateList.Count)
                return;

            // This compares StateId against the requested slot, so a state's StateId must match
            // its list position for re-entering the same state to be a no-op.
            if (m_currState != null && m_currState.StateId == stateId)
                return;

            if (m_currState != null)
            {
                m_currState.OnLeave();
            }

            m_currState = m_stateList[stateId];
            m_currState.OnEnter(newStateParmas);
        }
    }

    [Serializable]
    public abstract class ActorFsmState
    {
        protected int m_stateId;
        protected ActorFsm m_fsm;

        public ActorFsmState(ActorFsm fsm)
        {
            m_fsm = fsm;
        }

        public virtual void OnEnter(params object[] onEnterParams)
        {
        }

        public virtual void OnLeave()
        {
        }

        public virtual void OnTick(uint deltaMillisecond)
        {
        }

        public int StateId
        {
            get { return m_stateId; }
        }
    }
}
