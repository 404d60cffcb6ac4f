/*
 * Checks how FrequentChangeText rounds and draws numbers. Each test builds a bare component on a
 * new GameObject that also carries a HorizontalLayoutGroup. It then sets a number with two
 * decimals and reads back the joined text of the component's child Text objects, so one value may
 * be drawn across several children.
 */
using System.Linq;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Framework
{
    public class FrequentChangeTextTests
    {
        [Fact]
        public void ASuffixedValueJustBelowTheNextThousandCarriesIntoTheDigits()
        {
            var text = NewText(FrequentChangeText.NumberFormatType.WithExt);
            // Rounded to two decimals, 12999.999 becomes 13000, so the carry reaches the integer
            // digits and shows as 13k with no trailing zeros; 1999.9999 likewise gives 2k.
            text.SetNumber(12999.999, null, 2);
            Assert.Equal("13k", Shown(text));
            text.SetNumber(1999.9999, null, 2);
            Assert.Equal("2k", Shown(text));
            text.SetNumber(12500, null, 2);
            Assert.Equal("12.5k", Shown(text));
        }

        [Fact]
        public void SmallStepsRedrawOnceTheyAddUpToTheShownPrecision()
        {
            var text = NewText(FrequentChangeText.NumberFormatType.None);
            text.SetNumber(1.0, null, 2);
            Assert.Equal("1", Shown(text));
            // Each 0.004 step is below the 0.01 precision; only the third step, at 1.012, is
            // asserted, and it rounds to 1.01.
            text.NumberValue = 1.004;
            text.NumberValue = 1.008;
            text.NumberValue = 1.012;
            Assert.Equal("1.01", Shown(text));
        }

        private static FrequentChangeText NewText(FrequentChangeText.NumberFormatType format)
        {
            var go = new GameObject("FrequentChangeText");
            go.AddComponent<HorizontalLayoutGroup>();
            var text = go.AddComponent<FrequentChangeText>();
            text.m_formatType = format;
            return text;
        }

        private static string Shown(FrequentChangeText text)
        {
            var t = text.transform;
            // Joins the children's texts in child order; each child is expected to carry a Text
            // component.
            return string.Concat(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<Text>().text));
        }
    }
}
