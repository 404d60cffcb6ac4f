using System;
using EllaLio.ProjectX.Runtime;
using Xunit;

namespace ProjectX.Tests.Runtime
{
    /// <summary>
    /// CustomAction runs its callbacks from a snapshot of the list; a callback that throws must
    /// not leave that snapshot behind for the next Invoke.
    /// </summary>
    public class CustomActionTests
    {
        [Fact]
        public void AfterACallbackThrowsTheNextInvokeRunsEachHeldCallbackOnce()
        {
            var custom = new CustomAction();
            int runs = 0;
            Action count = () => runs++;
            Action fail = () => { throw new InvalidOperationException("callback failed"); };
            custom.AddAction(count);
            custom.AddAction(fail);
            Assert.Throws<InvalidOperationException>(() => custom.Invoke());
            Assert.Equal(1, runs);

            // The failing callback is removed; the next Invoke runs the one left, once.
            custom.RemoveAction(fail);
            custom.Invoke();
            Assert.Equal(2, runs);
        }

        [Fact]
        public void AfterACallbackThrowsTheNextInvokeOfTheOneArgumentFormRunsEachHeldCallbackOnce()
        {
            var custom = new CustomAction<int>();
            int sum = 0;
            Action<int> add = value => sum += value;
            Action<int> fail = value => { throw new InvalidOperationException("callback failed"); };
            custom.AddAction(add);
            custom.AddAction(fail);
            Assert.Throws<InvalidOperationException>(() => custom.Invoke(1));
            Assert.Equal(1, sum);

            custom.RemoveAction(fail);
            custom.Invoke(10);
            Assert.Equal(11, sum);
        }
    }
}
