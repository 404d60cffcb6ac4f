using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Speeds and distances written into frequently changing texts, in the units StringFormatUtil
    /// picks for them.
    /// </summary>
    public static partial class CommonUIUtil
    {
        /// <summary>
        /// The speed (m/s) with its unit: up to 10,000 in m/s, up to 10,000,000 in whole km/s,
        /// above that in AU/s with one decimal.
        /// </summary>
        public static void SetSpeedValueToFcText(FrequentChangeText fcText, double speed)
        {
            if (fcText == null)
            {
                return;
            }
            double au = StringFormatUtil.GetAUValue();
            if (speed <= 10000)
            {
                fcText.SetNumber(speed, StringFormatUtil.GetUnitMeterPerSecondeString(), 0);
            }
            else if (speed <= 10000000 || au <= 0)
            {
                fcText.SetNumber(speed / 1000, StringFormatUtil.GetUnitKMeterPerSecondeString(), 0);
            }
            else
            {
                fcText.SetNumber(speed / au, StringFormatUtil.GetUnitAUPerSecondString(), 1);
            }
        }

        /// <summary>
        /// The distance (m) with its unit: below 1000 in m, below one AU in km (one decimal under
        /// 100 km), else in AU with two decimals.
        /// </summary>
        public static void SetDistanceValueToFcText(FrequentChangeText fcText, double distance)
        {
            if (fcText == null)
            {
                return;
            }
            double au = StringFormatUtil.GetAUValue();
            if (distance < 1000)
            {
                fcText.SetNumber(distance, StringFormatUtil.GetUnitMeterString(), 1);
            }
            else if (distance < au || au <= 0)
            {
                fcText.SetNumber(distance / 1000, StringFormatUtil.GetUnitKmeterString(), distance < 100000 ? 1 : 0);
            }
            else
            {
                fcText.SetNumber(distance / au, StringFormatUtil.GetUnitAUString(), 2);
            }
        }
    }
}
