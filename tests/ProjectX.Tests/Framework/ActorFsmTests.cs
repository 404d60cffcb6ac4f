/*
 * Checks that an ActorFsm finds each added state by its id, the current one included, and gives
 * null for an id never added; the local State only sets the inherited m_stateId.
 */
using EllaLio.ToolUtil;
using Xunit;

namespace ProjectX.Tests.Framework
{
    public class ActorFsmTests
    {
        private class State : ActorFsmState
        {
            public State(ActorFsm fsm, int stateId) : base(fsm)
            {
                m_stateId = stateId;
            }
        }

        [Fact]
        public void EachStateIsFoundByItsIdTheCurrentOneToo()
        {
            var fsm = new ActorFsm();
            var first = new State(fsm, 1);
            var second = new State(fsm, 2);
            fsm.AddState(first);
            fsm.AddState(second);
            // Making state 1 current does not change what the lookup by id returns.
            fsm.GotoState(1);
            Assert.Same(first, fsm.GetStateById<State>(1));
            Assert.Same(second, fsm.GetStateById<State>(2));
            Assert.Null(fsm.GetStateById<State>(3));
        }
    }
}
