using EllaLio.InvalidCharacterFilter;
using EllaLio.ProjectX.Runtime;
using Xunit;

namespace ProjectX.Tests.Runtime
{
    public class InputStringValidCheckHelperTests
    {
        [Fact]
        public void ASensitiveWordCheckAloneDoesNotRefuseALineBreak()
        {
            // The guild message board checks its text for sensitive words only; a line break is a
            // control character, which only the illegal-character check refuses.
            new InvalidCharacterFilterBase();
            string checkedText;
            var result = InputStringValidCheckHelper.CheckInputStringValid("Meeting tonight\nat the gate", 0,
                InputStringCheckFlag.CheckSensitiveWord, out checkedText);
            Assert.Equal(InputStringCheckResult.Ok, result);
        }
    }
}
