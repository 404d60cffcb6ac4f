using EllaLio.ProjectX.Common;
using Xunit;

namespace ProjectX.Tests.Common
{
    public class FormulaTests
    {
        [Fact]
        public void AddsBeforeMultiplyingAndAppliesTheNerfCurve()
        {
            // A nerf factor of 1 takes nothing away: (100 + 10) * 1.5.
            Assert.Equal(165f, Formula.CalcCommonFormulaForAddAndMulti(100f, 10f, 0.5f, 1f, true), 3);
            // Factor 0.5 on the curve keeps 1 - (-0.34189 * 0.25 + 1.2011 * 0.5) of the value.
            Assert.Equal(165f * (1 - (-0.34189f * 0.25f + 1.2011f * 0.5f)), Formula.CalcCommonFormulaForAddAndMulti(100f, 10f, 0.5f, 0.5f, true), 3);
            // Without the curve the factor itself is kept.
            Assert.Equal(165f * 0.5f, Formula.CalcCommonFormulaForAddAndMulti(100f, 10f, 0.5f, 0.5f, false), 3);
        }
    }
}
