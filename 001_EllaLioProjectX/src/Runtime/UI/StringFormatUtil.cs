/*
 * Turns raw numbers, distances, speeds, volumes, times and config ids into display text, and fills
 * the placeholders of localized format strings. Localized unit words are loaded lazily into static
 * fields on first use and then reused until ClearCache empties them. The AU length is cached the
 * same way from a configurable constant. The format-string path has three steps: a Prepare method
 * builds a list of parameter infos, ParseFormatString resolves each parameter type through
 * GetParamFormatStr into text, and string.Format inserts those strings in the order of the
 * parameter types. Any exception in that path is caught, and the unformatted string is returned.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// Every member shown is static, so callers use the class name; protected members stay
	/// reachable from subclasses.
	/// </summary>
	public class StringFormatUtil
	{
		#region unit string

		/// <summary>
		/// Each unit field holds localized text that starts empty. An empty value means not loaded
		/// yet, so the matching getter fetches it from the string tables on its next call.
		/// ClearCache sets all fifteen back to empty.
		/// </summary>
		protected static string m_sUnitMeter = string.Empty;

		protected static string m_sUnitKmeter = string.Empty;

		protected static string m_sUnitAu = string.Empty;

		protected static string m_sUnitMeterpersecond = string.Empty;

		protected static string m_sUnitKmeterpersecond = string.Empty;

		protected static string m_sUnitAupersecond = string.Empty;

		protected static string m_sUnitSecond = string.Empty;

		protected static string m_sUnitMinute = string.Empty;

		protected static string m_sUnitHour = string.Empty;

		protected static string m_sUnitDay = string.Empty;

		protected static string m_sUnitStere = string.Empty;

		/// <summary>
		/// Filled by GetAEONStringFormat; unlike the other unit fields, its getter returns it under
		/// a format-string name.
		/// </summary>
		protected static string m_sUnitAeon = string.Empty;

		protected static string m_sUnitTemperature = string.Empty;

		protected static string m_sUnitKilogram = string.Empty;

		protected static string m_sUnitGravity = string.Empty;
		/// <summary>
		/// Indexed by number minus one in ConvertIntToRomeNum, so it covers the values 1 to 10
		/// only.
		/// </summary>
		public static List<string> m_romeNumList = new List<string>() { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X" };

		/// <summary>
		/// Cached AU length read from config; zero means not loaded yet. ClearCache does not reset
		/// this value.
		/// </summary>
		protected static double m_sVauleAu = 0.0;

		/// <summary>
		/// Shared scratch buffer for ParseFormatString, cleared at the start of each call and
		/// reused instead of allocating a new list.
		/// </summary>
		protected static List<string> m_replaceStrList = new List<string>();

		#endregion

		#region convert single value
		/// <summary>
		/// F2 always shows two decimals in the current culture, e.g. 3.14159 gives "3.14" and 2
		/// gives "2.00".
		/// </summary>
		public static string ConvertFloatToRemain2BehindPointString(float value)
		{
			return string.Format("{0:F2}", value);
		}

		/// <summary>
		/// The digits and separators come entirely from DigitFormatUtil for the given formatType;
		/// this method adds no rounding of its own.
		/// </summary>
		public static string ConvertFloatToRemain1BehindPointString(float value, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			return DigitFormatUtil.GetDigitFormatResult(formatType, ref value);
		}

		public static string ConvertFloatToPercentageString(float value)
		{
			// Scales to percent, then rounds to a whole number. Math.Round rounds halves to even,
			// so 0.125 becomes 12.5 and then "12%".
			float valuePercentage = value * 100f;
			int roundvaluePercentage = (int)Math.Round(valuePercentage, 0);
			return roundvaluePercentage.ToString() + "%";
		}

		public static string ConvertFloatToPercentageStringWithoutPrecent(float value)
		{
			// Same scaling and rounding as ConvertFloatToPercentageString, but returns only the
			// number, e.g. 0.42 gives "42".
			double valuePercentage = Math.Round(value * 100f, 0);
			return valuePercentage.ToString();
		}

		public static string ConvertFloatToPercentage2BehindPointString(float value)
		{
			float valuePercentage = value * 100f;
			// The 0.## pattern keeps at most two decimals and drops trailing zeros, e.g. 0.5 gives
			// "50%" and 0.1234 gives "12.34%".
			return string.Format("{0:0.##}%", valuePercentage);
		}

		public static string ConvertFloatToFloorIntString(float value, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			// Floors before formatting, so 2.9 gives 2 and -1.5 gives -2.
			int intVal = Mathf.FloorToInt(value);
			return DigitFormatUtil.GetDigitFormatResult(formatType, ref intVal);
		}

		public static string ConvertFloatToCeilIntString(float value, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			// Ceils before formatting, so 2.1 gives 3 and -1.5 gives -1.
			int intVal = Mathf.CeilToInt(value);
			return DigitFormatUtil.GetDigitFormatResult(formatType, ref intVal);
		}

		public static string ConvertFloatToRoundedIntString(float value, int decimals = 0, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			// The float widens to double and is rounded half to even, so with decimals 0, 2.5
			// gives 2 and 3.5 gives 4. The double overload of GetDigitFormatResult then formats
			// the result.
			double intVal = Math.Round(value, decimals);
			return DigitFormatUtil.GetDigitFormatResult(formatType, ref intVal);
		}

		/// <summary>
		/// count is a by-value parameter, so passing it by ref lets DigitFormatUtil work on a local
		/// copy and never on the caller's variable.
		/// </summary>
		public static string ConvertCountToUnitString(long count, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			return DigitFormatUtil.GetDigitFormatResult(formatType, ref count);
		}

		/// <summary>
		/// Unsigned counterpart of the long overload, with the same local-copy behavior.
		/// </summary>
		public static string ConvertCountToUnitString(ulong count, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			return DigitFormatUtil.GetDigitFormatResult(formatType, ref count);
		}

		public static string ConvertCountClampToString(int count, int comparevalue, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			// Only counts strictly above comparevalue collapse to the ellipsis. With comparevalue
			// 99, the count 99 is still printed and 100 becomes "···".
			if (count > comparevalue)
				return "···";
			return DigitFormatUtil.GetDigitFormatResult(formatType, ref count);
		}

		/// <summary>
		/// Chooses the unit by size: under 1000 in meters, below the AU length in kilometers,
		/// otherwise in AU. For example, 500 gives "500" plus meters, and 1234.5 gives "1.2" plus
		/// kilometers.
		/// </summary>
		public static string ConvertDistanceFloatWithUnitToString(double value)
		{
			double au = GetAUValue();
			if (value < 1000)
			{
				return CombineValueAndUnit(value.ToString("0.#"), GetUnitMeterString());
			}
			else if (value < au)
			{
				// Kilometers keep one optional decimal only below 100000 m. From 100000 up to the
				// AU length they are whole, e.g. 250000 gives "250".
				if(value < 100000)
				{
					value = value / 1000;
				return CombineValueAndUnit(value.ToString("0.#"), GetUnitKmeterString());
			}
				value = value / 1000;
				return CombineValueAndUnit(value.ToString("0"), GetUnitKmeterString());
			}
			else
			{
				// 0.0# always shows at least one decimal, so exactly 2 AU prints "2.0" and 1.456
				// AU prints "1.46".
				value = value / au;
				return CombineValueAndUnit(value.ToString("0.0#"), GetUnitAUString());
			}
		}

		/// <summary>
		/// Uses the same thresholds as ConvertDistanceFloatWithUnitToString with coarser precision:
		/// whole meters, whole kilometers in both sub-ranges, and AU with at most one decimal.
		/// </summary>
		public static string ConvertDistanceRoundWithUnitToString(double value)
		{
			double au = GetAUValue();
			if (value < 1000)
			{
				return CombineValueAndUnit(value.ToString("0"), GetUnitMeterString());
			}
			else if (value < au)
			{
				if (value < 100000)
				{
					value = value / 1000;
					return CombineValueAndUnit(value.ToString("0"), GetUnitKmeterString());
				}
				value = value / 1000;
				return CombineValueAndUnit(value.ToString("0"), GetUnitKmeterString());
			}
			else
			{
				value = value / au;
				return CombineValueAndUnit(value.ToString("0.#"), GetUnitAUString());
			}
		}

		public static string ConvertDoubleToBillion(double value)
		{
			// Values from one billion up are divided by 1e9. A whole result prints plainly (3e9
			// gives "3B"), and a fraction keeps up to two decimals (1.234e9 gives "1.23B").
			if(value >= 1000000000)
			{
				double numbillion = value / 1000000000;
				if(numbillion % 1 > 0)
					return string.Format("{0:#.##}B", numbillion);
				return string.Format("{0}B", numbillion);
			}
			// Below a billion, the # pattern prints the rounded integer with no grouping. A value
			// of 0 yields an empty string, because # prints no digit for zero.
			return string.Format("{0:#}", value);
		}

		public static string ConvertDistanceWithKmeterUnitToString(double value)
		{
			// Always converts to kilometers with at most one decimal, whatever the size, e.g.
			// 12345 gives "12.3" plus the kilometer unit.
			value = value / 1000;
			return CombineValueAndUnit(value.ToString("0.#"), GetUnitKmeterString());
		}

		/// <summary>
		/// Speed tiers: up to 10000 in m/s, up to 10,000,000 in km/s (both whole), up to about a
		/// tenth of an AU the fixed text "&lt; 0.1" AU/s, and beyond that value divided by the AU
		/// length. For example, 5000 gives "5000" m/s and 250000 gives "250" km/s.
		/// </summary>
		public static string ConvertSpeedFloatWithUnitToString(double value)
		{
			double fAU = GetAUValue();
			// Float multiplier for the tier limits: times 10 gives 10000 and times 10000 gives
			// 10,000,000.
			float f1000 = 1000;
			if (value <= f1000 * 10)
			{
				return CombineValueAndUnit(value.ToString("0"), GetUnitMeterPerSecondeString());
			}
			else if (value <= f1000 * 10000)
			{
				value = value / f1000;
				return CombineValueAndUnit(value.ToString("0"), GetUnitKMeterPerSecondeString());
			}
			else if (value <= fAU * 0.10000000149011612)
			{
				return CombineValueAndUnit("< 0.1", GetUnitAUPerSecondString());
			}
			else
			{
				value = value / fAU;
				return CombineValueAndUnit(value.ToString("0.#"), GetUnitAUPerSecondString());
			}
		}

		/// <summary>
		/// Uses the same tiers as ConvertSpeedFloatWithUnitToString, but the AU tier is rounded to
		/// a whole number, e.g. 2.6 AU/s gives "3".
		/// </summary>
		public static string ConvertSpeedRoundWithUnitToString(double value)
		{
			double fAU = GetAUValue();
			float f1000 = 1000;
			if (value <= f1000 * 10)
			{
				return CombineValueAndUnit(value.ToString("0"), GetUnitMeterPerSecondeString());
			}
			else if (value <= f1000 * 10000)
			{
				value = value / f1000;
				return CombineValueAndUnit(value.ToString("0"), GetUnitKMeterPerSecondeString());
			}
			else if (value <= fAU * 0.10000000149011612)
			{
				return CombineValueAndUnit("< 0.1", GetUnitAUPerSecondString());
			}
			else
			{
				value = value / fAU;
				return CombineValueAndUnit(value.ToString("0"), GetUnitAUPerSecondString());
			}
		}

		public static string ConvertVolumeWithUnitToString(double value)
		{
			// Volumes above 1 are rounded to whole numbers. Volumes of 1 or less keep up to four
			// decimals, e.g. 12.6 gives "13" and 0.5 gives "0.5".
			if (value > 1)
				return ConvertVolumeRoundWithUnitToString(value);
			return ConvertVolumeFloatWithUnitToString(value);
		}

		public static string ConvertVolumeFloatWithUnitToString(double value)
		{
			return CombineValueAndUnit(value.ToString("0.####"), GetUnitStereString());
		}

		public static string ConvertVolumeRoundWithUnitToString(double value)
		{
			// Math.Round without arguments rounds halves to even, so 2.5 gives "2" and 3.5 gives
			// "4".
			double roundedValue = Math.Round(value);
			return CombineValueAndUnit(roundedValue.ToString("0"), GetUnitStereString());
		}

		public static string CovertVolumnToStringWithUnit(float volumn)
		{
			byte[] cbs = new byte[] { 0xC2, 0xB3 };
			// Prints the value with at most one decimal, then a literal "M", then the text decoded
			// from the fixed two-byte UTF-8 sequence above. The encoding is looked up by name on
			// every call.
			return string.Format("{0:0.#}{1}{2}", (volumn), "M", System.Text.Encoding.GetEncoding("utf-8").GetString(cbs));
		}

		public static string ConvertIntToCommaSeparatedNum(double i, string headStr = "")
		{
			// N0 adds the current culture's group separators and rounds away all decimals. For
			// example, 1234567.8 with headStr "$" gives "$1,234,568" under a culture that groups
			// with commas.
			return string.Format("{0}{1:N0}", headStr, i);
		}

		public static string ConvertNumberToStringWithUnitPerSecondString(float number)
		{
			// The number uses its default float ToString, so no precision is fixed here, e.g. 2.5
			// gives "2.5/" plus the second unit.
			return string.Format("{0}/{1}", number, GetUnitSecondString());
		}

		public static string ConvertCurrencyToString(DigitFormatUtil.DigitFormatType type, ref ulong source)
		{
			// Unlike the count overloads, source is a ref parameter here, so whatever
			// GetDigitFormatResult writes to it reaches the caller's variable.
			return DigitFormatUtil.GetDigitFormatResult(type, ref source);
		}

		#endregion

		#region get unit
		/// <summary>
		/// Lazy loading: the StringTableId picks a config string-table row, its ValueStrKey is
		/// looked up in the default string table, and the text is cached in the field. If the
		/// lookup yields null or empty, the field stays empty and the lookup repeats on every call.
		/// The other unit getters below follow the same pattern with their own ids.
		/// </summary>
		public static string GetUnitStereString()
		{
			if (string.IsNullOrEmpty(m_sUnitStere))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitStere = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_VounumeUnitStere).ValueStrKey);
			}
			return m_sUnitStere;
		}

		public static string GetUnitMeterString()
		{
			if (string.IsNullOrEmpty(m_sUnitMeter))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitMeter = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_DistanceUnitMeter).ValueStrKey);
			}
			return m_sUnitMeter;
		}

		public static string GetUnitKmeterString()
		{
			if (string.IsNullOrEmpty(m_sUnitKmeter))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitKmeter = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_DistanceUnitKmeter).ValueStrKey);
			}
			return m_sUnitKmeter;
		}

		public static string GetUnitAUString()
		{
			if (string.IsNullOrEmpty(m_sUnitAu))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitAu = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_DistanceUnitAU).ValueStrKey);
			}
			return m_sUnitAu;
		}

		public static string GetUnitMeterPerSecondeString()
		{
			if (string.IsNullOrEmpty(m_sUnitMeterpersecond))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				// The key is read into a local first; the lookup is otherwise the same as in the
				// other unit getters.
				string key = GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_SpeedUnitMeterPerSecond).ValueStrKey;
				m_sUnitMeterpersecond = strTableMgr.GetStringInDefaultStringTable(key);
			}
			return m_sUnitMeterpersecond;
		}

		public static string GetUnitKMeterPerSecondeString()
		{
			if (string.IsNullOrEmpty(m_sUnitKmeterpersecond))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitKmeterpersecond = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_SpeedUnitKMeterPerSecond).ValueStrKey);
			}
			return m_sUnitKmeterpersecond;
		}

		public static string GetUnitAUPerSecondString()
		{
			if (string.IsNullOrEmpty(m_sUnitAupersecond))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitAupersecond = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_SpeedUnitAUPerSecond).ValueStrKey);
			}
			return m_sUnitAupersecond;
		}

		/// <summary>
		/// Treats a cached value of zero as not loaded. The AU value comes from the configurable
		/// constant DistanceStandardAU, through ConfigDataHelper rather than GameManager. If that
		/// constant is 0, the config is read again on every call.
		/// </summary>
		public static double GetAUValue()
		{
			if(Math.Abs(m_sVauleAu) < double.Epsilon)
			{
				string value = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEConfigableConst((int)ConfigableConstId.DistanceStandardAU).Value;
				m_sVauleAu = Convert.ToDouble(value);
			}
			return m_sVauleAu;
		}

		public static string GetUnitSecondString()
		{
			if (string.IsNullOrEmpty(m_sUnitSecond))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitSecond = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_TimeUnitSecond).ValueStrKey);
			}
			return m_sUnitSecond;
		}

		public static string GetUnitMinuteString()
		{
			if (string.IsNullOrEmpty(m_sUnitMinute))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitMinute = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_TimeUnitMinute).ValueStrKey);
			}
			return m_sUnitMinute;
		}

		public static string GetUnitHourString()
		{
			if (string.IsNullOrEmpty(m_sUnitHour))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitHour = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_TimeUnitHour).ValueStrKey);
			}
			return m_sUnitHour;
		}

		public static string GetUnitDayString()
		{
			if (string.IsNullOrEmpty(m_sUnitDay))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitDay = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_TimeUnitDay).ValueStrKey);
			}
			return m_sUnitDay;
		}

		public static string GetAEONStringFormat()
		{
			if (string.IsNullOrEmpty(m_sUnitAeon))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitAeon = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_TimeUnitAeon).ValueStrKey);
			}
			return m_sUnitAeon;
		}

		public static string GetUnitTemperatureString()
		{
			if (string.IsNullOrEmpty(m_sUnitTemperature))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitTemperature = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_UnitTemperature).ValueStrKey);
			}
			return m_sUnitTemperature;
		}

		public static string GetUnitKilogramString()
		{
			if (string.IsNullOrEmpty(m_sUnitKilogram))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitKilogram = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_UnitKilogram).ValueStrKey);
			}
			return m_sUnitKilogram;
		}

		public static string GetUnitGravityUnitString()
		{
			if (string.IsNullOrEmpty(m_sUnitGravity))
			{
				var strTableMgr = GameManager.Instance.StringTableManager;
				m_sUnitGravity = strTableMgr.GetStringInDefaultStringTable(GameManager.Instance.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_UnitGravity).ValueStrKey);
			}
			return m_sUnitGravity;
		}

		#endregion

		/// <summary>
		/// Plain concatenation with no separator, e.g. "5" and the meter text give "5" followed
		/// directly by that text.
		/// </summary>
		protected static string CombineValueAndUnit(string value, string unit)
		{
			return string.Format("{0}{1}", value, unit);
		}

		/// <summary>
		/// Forces every unit getter to reload from the string tables on its next call. The cached
		/// AU value, the Roman numeral list and the replace buffer are left as they are.
		/// </summary>
		public static void ClearCache()
		{
			m_sUnitMeter = string.Empty;
			m_sUnitKmeter = string.Empty;
			m_sUnitAu = string.Empty;
			m_sUnitMeterpersecond = string.Empty;
			m_sUnitKmeterpersecond = string.Empty;
			m_sUnitAupersecond = string.Empty;
			m_sUnitSecond = string.Empty;
			m_sUnitMinute = string.Empty;
			m_sUnitHour = string.Empty;
			m_sUnitDay = string.Empty;
			m_sUnitStere = string.Empty;
			m_sUnitAeon = string.Empty;
			m_sUnitTemperature = string.Empty;
			m_sUnitKilogram = string.Empty;
			m_sUnitGravity = string.Empty;
		}

		#region get string
		public static string ReplaceInputSpaceToVisionSpace(string content)
		{
			// Character 160 is the non-breaking space, so text typed with normal spaces is not
			// broken at those points.
			char vitionSpace = (char)160;
			return content.Replace(" ", vitionSpace.ToString());
		}

		public static int GetCharShowLength(char c)
		{
			// Characters in the CJK unified ideograph range 0x4E00 to 0x9FA5 count as two columns,
			// and everything else counts as one.
			if(c >= 0x4E00 && c <= 0x9FA5)
				return 2;
			return 1;
		}

		public static int GetStrShowLength(string str)
		{
			// Sums GetCharShowLength over every character, so "ab中" has a width of 4. A null
			// string throws.
			return str.Sum(GetCharShowLength);
		}

		/// <summary>
		/// Trims from the end until the text plus endStr fits maxLenth columns. For example,
		/// "abcdefgh" with maxLenth 6 keeps a budget of 3 after the "..." and returns "abc...".
		/// Returns null when endStr alone leaves less than one column.
		/// </summary>
		public static string GetAbbreviativeString(string sourceStr, int maxLenth, string endStr = "...")
		{
			//计算源字符串长度
			int showLenth = GetStrShowLength(sourceStr);

			//未超过最大长度时 返回源字符串
			if (showLenth <= maxLenth)
				return sourceStr;

			// The suffix width is reserved first, so the trimmed text plus endStr never exceeds
			// the original limit.
			maxLenth -= GetStrShowLength(endStr);
			if (maxLenth < 1)
				return null;
			int sourceLenth = sourceStr.Length;

			// Each pass removes one character from the end and subtracts its width. Removing a
			// two-column character can leave the result one column under the budget.
			while (showLenth > maxLenth)
			{
				sourceLenth--;
				showLenth -= GetCharShowLength(sourceStr[sourceLenth]);
			}
			return string.Format("{0}{1}", sourceStr.Substring(0, sourceLenth), endStr);
		}

		public static string ConvertStrToColorStr(string str, string colorStr)
		{
			// The format adds the leading #, so colorStr must be bare hex digits, e.g. "ff0000".
			return string.Format("<color=#{0}>{1}</color>", colorStr, str);
		}

		/// <summary>
		/// Only the owned count is colored: red when short, green when at or above the need. For
		/// example, need 5 and have 3 gives "&lt;color=red&gt;3&lt;/color&gt;/5". Both int counts
		/// go through the long overload of ConvertCountToUnitString.
		/// </summary>
		public static string GetItemCountStringWithColor(int needCount, int haveCount, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None)
		{
			if (haveCount < needCount)
			{
				return string.Format("<color=red>{0}</color>/{1}", ConvertCountToUnitString(haveCount, formatType), ConvertCountToUnitString(needCount, formatType));
			}
			else
			{
				return string.Format("<color=green>{0}</color>/{1}", ConvertCountToUnitString(haveCount, formatType), ConvertCountToUnitString(needCount, formatType));
			}
		}

		public static string GetStringWithCarriageReturn(string srcStr)
		{
			// Each & in the text becomes a line break; the Contains check only skips the Replace
			// call when there is none.
			var carriageReturnStr = "&";
			if (srcStr.Contains(carriageReturnStr))
			{
				srcStr = srcStr.Replace(carriageReturnStr, "\n");
			}
			return srcStr;
		}

		public static string GetStringInStringTableWithId(StringTableId id, params object[] paramList)
		{
			// An id without a string key yields an empty string instead of a lookup.
			string StingKey = CommonLogicUtil.GetStringKeyInStringTableWithId(id);
			if (!string.IsNullOrEmpty(StingKey))
			{
				// string.Format runs only when arguments are given, so texts with literal braces
				// can be fetched without a format exception.
				if (paramList.Length > 0)
					return string.Format(GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(StingKey), paramList);
				else
					return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(StingKey);
			}
			else return string.Empty;
		}

		public static string GetNpcTalkerDialogCountdownString(float countdownTime)
		{
			int ceilCountdown = Mathf.CeilToInt(countdownTime);
			// Rounds the countdown up to whole seconds for the template's {0}, e.g. 2.1 gives 3.
			return string.Format(GetStringInStringTableWithId(StringTableId.StringTableId_NpcTalkerDialogCountdownString), ceilCountdown);
		}

		public static string GetNameForPropertyCategory(PropertyCategory propertyCategory)
		{
			string strTableKey = null;
			// Only the four property categories below have names; any other category leaves the
			// key null, and the method returns null.
			switch (propertyCategory)
			{
				case PropertyCategory.PropertyCategory_Attack:
					strTableKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_AttackProperty).ValueStrKey;
					break;
				case PropertyCategory.PropertyCategory_Defence:
					strTableKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_DefenceProperty).ValueStrKey;
					break;
				case PropertyCategory.PropertyCategory_Drive:
					strTableKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_DriveProperty).ValueStrKey;
					break;
				case PropertyCategory.PropertyCategory_Electron:
					strTableKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_ElectronProperty).ValueStrKey;
					break;
			}
			if (strTableKey != null)
			{
				return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(strTableKey);
			}
			return null;
		}

		public static string GetRankNameByType(RankType rankType)
		{
			// Maps the three rank types to fixed labels; any other value returns null.
			switch (rankType)
			{
				case RankType.RankType_T1:
					return "T1";
				case RankType.RankType_T2:
					return "T2";
				case RankType.RankType_T3:
					return "T3";
			}
			return null;
		}

		public static string GetSubRankNameByType(SubRankType subRankType)
		{
			// The S1 to S5 sub-ranks display as R1 to R5; any other value returns null.
			switch (subRankType)
			{
				case SubRankType.SubRankType_S1:
					return "R1";
				case SubRankType.SubRankType_S2:
					return "R2";
				case SubRankType.SubRankType_S3:
					return "R3";
				case SubRankType.SubRankType_S4:
					return "R4";
				case SubRankType.SubRankType_S5:
					return "R5";
			}
			return null;
		}

		public static string GetSubRankStateNameByType(SubRankType subRankType)
		{
			// Returns the enum member's own name as text for S1 to S5, and null otherwise.
			switch (subRankType)
			{
				case SubRankType.SubRankType_S1:
					return "SubRankType_S1";
				case SubRankType.SubRankType_S2:
					return "SubRankType_S2";
				case SubRankType.SubRankType_S3:
					return "SubRankType_S3";
				case SubRankType.SubRankType_S4:
					return "SubRankType_S4";
				case SubRankType.SubRankType_S5:
					return "SubRankType_S5";
			}
			return null;
		}

		public static string GetNpcShopItemCategoryName(NpcShopItemCategory category)
		{
			// Returns null when the category has no config entry instead of throwing.
			ConfigDataNpcShopItemCategoryInfo categoryInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)category);
			if (categoryInfo != null)
			{
				return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(categoryInfo.NameStrKey);
			}
			return null;
		}

		public static string GetNpcShopItemTypeName(int type)
		{
			ConfigDataNpcShopItemTypeInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo(type);
			if(info != null)
			{
				return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(info.NameStrKey);
			}
			return null;
		}

		public static string GetSlotTypeName(ShipEquipSlotType slot, bool isAmmo)
		{
			var nameStr = string.Empty;
			// Only high slots distinguish ammo from equipment. A slot type not listed here gives
			// an empty string.
			switch (slot)
			{
				case ShipEquipSlotType.ShipEquipSlotType_High:
					nameStr = GetStringInStringTableWithId(isAmmo ? StringTableId.StringTableId_ShipEquipHighSlotAmmo : StringTableId.StringTableId_ShipEquipHighSlot);
					break;
				case ShipEquipSlotType.ShipEquipSlotType_Middle:
					nameStr = GetStringInStringTableWithId(StringTableId.StringTableId_MiddleSlot);
					break;
				case ShipEquipSlotType.ShipEquipSlotType_Low:
					nameStr = GetStringInStringTableWithId(StringTableId.StringTableId_LowSlot);
					break;
			}
			return nameStr;
		}

		public static string GetQuestTypeName(QuestType type)
		{
			return null;
		}

		public static string GetCurrencyTypeName(CurrencyType type)
		{
			// The enum's integer value is used as the currency config id, and the config's
			// NameStrKey is resolved through the string table provider.
			ConfigDataCurrencyInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataCurrencyInfo((int)type);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(info.NameStrKey);
		}

		public static string GetGrandFactionName(GrandFaction faction)
		{
			// Maps the grand faction to a concrete faction id through the player's faction data,
			// then resolves the name from that faction's config.
			ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			int factionId = ctx.GetLBCharacterFaction().GetFactionIdByGrandFaction(faction);
			return GetGrandFactionNameByFactionID(factionId);
		}

		public static string GetGrandFactionNameByFactionID(int factionID)
		{
			ConfigDataFactionInfo grandFactionConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(factionID);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(grandFactionConfig.NameStrKey);
		}

		public static string GetCreditRewardItemInfoString(CreditRewardItemInfo info)
		{
			ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// The faction is resolved from info.FactionId, but the returned text is built only
			// from the PickDropBoxItemSuccess template and the item name.
			GrandFaction faction = ctx.GetLBCharacterFaction().GetGrandFactionByFactionId(info.FactionId);
			string factionName = GetGrandFactionName(faction);
			string strTip = GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess);
            string itemName = string.Empty;
			// Ship rewards leave the item name empty. Currency rewards give "name  count" with two
			// spaces, e.g. a currency with count 50 gives its name, two spaces, then "50".
			switch (info.ItemType)
			{
				case StoreItemType.StoreItemType_Ship:
					break;
				case StoreItemType.StoreItemType_Currency:
                    itemName = string.Format("{0}  {1}", GetCurrencyTypeName((CurrencyType)info.ConfigId), info.Count);
		            break;
			}
			return string.Format(strTip, itemName);
        }

		public static string GetCreditRewardInfoString(CreditRewardInfo info)
		{
			ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			GrandFaction faction = ctx.GetLBCharacterFaction().GetGrandFactionByFactionId(info.FactionId);
			string factionName = GetGrandFactionName(faction);
			// The template receives the faction name as {0} and the credit count as {1}.
			return GetStringInStringTableWithId(StringTableId.StringTableId_FactioinCreditRewardTip, factionName, info.CreditCount);
		}

		public static string GetCaptainSubRankStr(SubRankType subRank, bool withColor)
		{
			// The sub-rank config supplies the name and ClientStoreItemBaseHelper supplies the
			// color, which is used only when withColor is true.
			ConfigDataHiredCaptainSubRankInfo capInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataHiredCaptainSubRankInfo((int)subRank);
			string strColor = ClientStoreItemBaseHelper.GetItemSubRankLevelColorStr(subRank);
			string condStr = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(capInfo.NameStrKey);
			if (withColor)
			{
				return ConvertStrToColorStr(condStr, strColor);
			}
			return condStr;
		}

		/// <summary>
		/// 获取一个ILBStoreItemClient封装的武装 护盾 矿机设备 补给 的开启能量(或键击频率), 返回的是完整的字符串
		/// </summary>
		public static string GetEquipLaunchEnergyCost(ILBStoreItemClient item)
		{
			// Unwraps the item into its store type and raw config object, and lets the overload
			// below do the work.
			return GetEquipLaunchEnergyCost(item.GetItemType(), item.GetConfigInfo<object>());
		}

		/// <summary>
		/// 获取一个 商店物品类型(StoreItemType)以及 物品配置(config) 分别为 武装 护盾 矿机设备 补给 的开启能量(或键击频率), 返回的是完整的字符串
		/// </summary>
		public static string GetEquipLaunchEnergyCost(StoreItemType itemType, object confInfo)
		{
			bool needPercentFormat;
			// The helper decides through needPercentFormat whether the cost is a ratio or an
			// absolute value.
			float launchCost =  ClientStoreItemEquipHelper.GetLaunchEnergyCost(itemType, confInfo, out needPercentFormat);
			if (needPercentFormat)
			{
				// A ratio is shown as a rounded whole percent, e.g. 0.25 gives "25%".
				return ConvertFloatToPercentageString(launchCost);
			}
			else
			{
				// Absolute costs use the invariant culture, so 12.5 always prints "12.5" with a
				// dot.
				return launchCost.ToString(CultureInfo.InvariantCulture);
			}
		}

		public static string GetNeedPermissionStrByPermission(GuildPermission permission)
		{
			var unEnoughPermissionStr = string.Empty;
			// A permission without config inserts an empty name into the OperationNeedPermission
			// message instead of failing.
			var info = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildPermissionInfo((int)permission);
			if (info != null)
			{
				unEnoughPermissionStr = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(info.NameStrKey);
			}
			return string.Format(GetStringInStringTableWithId(StringTableId.StringTableId_OperationNeedPermission), unEnoughPermissionStr);
		}

		public static string GetGuildItemStoreTabSpriteIconPath(GuildItemListUIController.GuildStoreTabType guildStoreTabType)
		{
			// Most tabs take the IconRes of the matching shop category config from the shared
			// Common UI folder. Building and Flagship return the same fixed sprite path, and an
			// unknown tab gives an empty string.
			switch (guildStoreTabType)
			{
				case GuildItemListUIController.GuildStoreTabType.SpaceShip:
					var shipCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)NpcShopItemCategory.NpcShopItemCategory_Ship);
					return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", shipCfg.IconRes);
				case GuildItemListUIController.GuildStoreTabType.Weapon:
					var weaponCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)NpcShopItemCategory.NpcShopItemCategory_Weapon);
					return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", weaponCfg.IconRes);
				case GuildItemListUIController.GuildStoreTabType.Ammo:
					var ammoCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)NpcShopItemCategory.NpcShopItemCategory_Ammo);
					return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", ammoCfg.IconRes);
				case GuildItemListUIController.GuildStoreTabType.Device:
					var equipCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)NpcShopItemCategory.NpcShopItemCategory_Device);
					return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", equipCfg.IconRes);
				case GuildItemListUIController.GuildStoreTabType.Component:
					var componentCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)NpcShopItemCategory.NpcShopItemCategory_Component);
					return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", componentCfg.IconRes);
				case GuildItemListUIController.GuildStoreTabType.Building:
					return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/brain.png@brain";
				case GuildItemListUIController.GuildStoreTabType.Flagship:
					return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/brain.png@brain";
				case GuildItemListUIController.GuildStoreTabType.Other:
					var otherCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)NpcShopItemCategory.NpcShopItemCategory_Other);
					return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", otherCfg.IconRes);
			}

			return string.Empty;
		}

		public static string GetGuildItemStoreTabName(GuildItemListUIController.GuildStoreTabType guildStoreTabType)
		{
			// Tab names follow the same mapping as the icons: shop category names for most tabs,
			// dedicated string-table entries for Building and Flagship, and empty for others.
			switch (guildStoreTabType)
			{
				case GuildItemListUIController.GuildStoreTabType.SpaceShip:
					return GetNpcShopItemCategoryName(NpcShopItemCategory.NpcShopItemCategory_Ship);
				case GuildItemListUIController.GuildStoreTabType.Weapon:
					return GetNpcShopItemCategoryName(NpcShopItemCategory.NpcShopItemCategory_Weapon);
				case GuildItemListUIController.GuildStoreTabType.Ammo:
					return GetNpcShopItemCategoryName(NpcShopItemCategory.NpcShopItemCategory_Ammo);
				case GuildItemListUIController.GuildStoreTabType.Device:
					return GetNpcShopItemCategoryName(NpcShopItemCategory.NpcShopItemCategory_Device);
				case GuildItemListUIController.GuildStoreTabType.Component:
					return GetNpcShopItemCategoryName(NpcShopItemCategory.NpcShopItemCategory_Component);
				case GuildItemListUIController.GuildStoreTabType.Building:
					return GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building);
				case GuildItemListUIController.GuildStoreTabType.Flagship:
					return GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Flagship);
				case GuildItemListUIController.GuildStoreTabType.Other:
					return GetNpcShopItemCategoryName(NpcShopItemCategory.NpcShopItemCategory_Other);
			}

			return string.Empty;
		}
		#endregion

		public static string GetStringFromTimeSecond(float seconds)
		{
			// The float widens to double seconds, and the TimeSpan is formatted by
			// ConvertTimpSpanToString, e.g. 3725 gives "01:02:05".
			TimeSpan ts = TimeSpan.FromSeconds(seconds);
			return ConvertTimpSpanToString(ts);
		}

		public static string GetDateStringFromDateTime(DateTime dt)
		{
			return dt.ToString("yyyy-MM-dd");
		}

		public static string GetTimeStringFromDateTime(DateTime dt)
		{
			// The colons are escaped so they stay literal instead of becoming the culture's time
			// separator.
			return dt.ToString("HH\\:mm\\:ss");
		}

		public static string GetTimeAndDateStringFromDateTimeWithoutSec(DateTime dt)
		{
			// Here the colon is the custom-format time separator, so it follows the current
			// culture.
			return dt.ToString("yyyy-MM-dd HH:mm");
		}

		public static string GetTimeStringFromTimeMs(uint ms)
		{
			// Integer arithmetic drops the leftover milliseconds, and hours are not capped at 24.
			// For example, 3,725,000 ms gives "1h2m5s", 65,000 gives "1m5s" and 999 gives "0s".
			uint seconds = ms / 1000;

			uint minute = 0;
			uint hour = 0;
			hour = seconds / 3600;
			minute = (seconds % 3600) / 60;
			uint second = seconds % 60;

			if (hour != 0)
			{
				return string.Format("{0}h{1}m{2}s", hour, minute, second);
			}
			else
			{
				if (minute != 0)
				{
					return string.Format("{0}m{1}s", minute, second);
				}
				else
				{
					return string.Format("{0}s", second);
				}
			}
		}

		public static string GetTimeSpanMaxUnitString(TimeSpan ts)
		{
			// Picks the largest whole unit among days, hours and minutes, e.g. 90 minutes gives 1
			// hour. Spans under one minute return an empty string.
			string tipString = string.Empty;
			if (ts.TotalDays >= 1)
			{
				int days = (int)ts.TotalDays;
				tipString = GetStringByTwoNounsConcatenation(days.ToString(), GetUnitDayString());
			}
			else if (ts.TotalHours >= 1)
			{
				int seconds = (int)ts.TotalHours;
				tipString = GetStringByTwoNounsConcatenation(seconds.ToString(), GetUnitHourString());
			}
			else if (ts.TotalMinutes >= 1)
			{
				int seconds = (int)ts.TotalMinutes;
				tipString = GetStringByTwoNounsConcatenation(seconds.ToString(), GetUnitMinuteString());
			}
			return tipString;
		}

		public static string ConvertTimeWithUnitToString(TimeSpan time, bool showDays = true, bool showHours = true, bool showMinutes = true, bool showSeconds = true)
		{
			string formatTime = string.Empty;
			// Each flag removes a unit from the choice: with showDays false, a 3-day span falls
			// through to hours and shows 72. Zero or negative spans, or all flags false, give an
			// empty string.
			if (showDays && time.TotalDays >= 1)
			{
				int days = (int)time.TotalDays;
				formatTime = GetStringByTwoNounsConcatenation(days.ToString(), GetUnitDayString());
			}
			else if (showHours && time.TotalHours >= 1)
			{
				int hours = (int)time.TotalHours;
				formatTime = GetStringByTwoNounsConcatenation(hours.ToString(), GetUnitHourString());
			}
			else if (showMinutes && time.TotalMinutes >= 1)
			{
				int minutes = (int)time.TotalMinutes;
				formatTime = GetStringByTwoNounsConcatenation(minutes.ToString(), GetUnitMinuteString());
			}
			else if (showSeconds && time.TotalSeconds > 0)
			{
				int seconds = (int)time.TotalSeconds;
				formatTime = GetStringByTwoNounsConcatenation(seconds.ToString(), GetUnitSecondString());
			}
			return formatTime;
		}

		public static string GetTimeStringWithPostfix(TimeSpan time)
		{
			string formatTime;
			// Thirty days or more show one fixed text. Otherwise the largest whole unit is joined
			// with the "before" text through the three-noun template, and anything under a minute
			// shows the JustTime text.
			if (time.TotalDays >= 30)
			{
				formatTime = GetStringInStringTableWithId(StringTableId.StringTableId_LongLongAgo);
			}
			else if (time.TotalDays >= 1)
			{
				int days = (int)time.TotalDays;
				formatTime = GetStringByThreeNounsConcatenation(days.ToString(), GetUnitDayString(), GetStringInStringTableWithId(StringTableId.StringTableId_Before));
			}
			else if (time.TotalHours >= 1)
			{
				int hours = (int)time.TotalHours;
				formatTime = GetStringByThreeNounsConcatenation(hours.ToString(), GetUnitHourString(), GetStringInStringTableWithId(StringTableId.StringTableId_Before));
			}
			else if (time.TotalMinutes >= 1)
			{
				int minutes = (int)time.TotalMinutes;
				formatTime = GetStringByThreeNounsConcatenation(minutes.ToString(), GetUnitMinuteString(), GetStringInStringTableWithId(StringTableId.StringTableId_Before));
			}
			else
			{
				formatTime = GetStringInStringTableWithId(StringTableId.StringTableId_JustTime);
			}
			return formatTime;
		}

		public static string ConvertTimeFloatWithUnitToString(float time)
		{
			// Reads the TimeSpan components rather than the totals, so 90000 seconds gives Days 1
			// and Hours 1, and the day branch is taken.
			TimeSpan ts = TimeSpan.FromSeconds(time);
			int day = ts.Days;
			int hour = ts.Hours;
			int minute = ts.Minutes;
			int second = ts.Seconds;
			int millisecond = ts.Milliseconds;
			if (day > 0)
			{
				// The next smaller component, scaled by the UITimeConstDefine divisor, is added to
				// the chosen unit before formatting with 0.#.
				day += hour / UITimeConstDefine.HourToDay;
				return GetStringByTwoNounsConcatenation(day.ToString("0.#"), GetUnitDayString());
			}
			else if (hour > 0)
			{
				hour += minute / UITimeConstDefine.MinuteToHour;
				return GetStringByTwoNounsConcatenation(hour.ToString("0.#"), GetUnitHourString());
			}
			else if (minute > 0)
			{
				minute += second / UITimeConstDefine.SecondToMinute;
				return GetStringByTwoNounsConcatenation(minute.ToString("0.#"), GetUnitMinuteString());
			}
			else if (second >= 0)
			{
				second += millisecond / UITimeConstDefine.MilliSecondToSecond;
				return GetStringByTwoNounsConcatenation(second.ToString("0.#"), GetUnitSecondString());
			}
			else
			{
				return string.Empty;
			}
		}

		public static string ConvertTimeRoundWithUnitToString(float time)
		{
			// Same branch order as ConvertTimeFloatWithUnitToString, but every value is printed
			// whole with the 0 pattern.
			TimeSpan ts = TimeSpan.FromSeconds(time);
			int day = ts.Days;
			int hour = ts.Hours;
			int minute = ts.Minutes;
			int second = ts.Seconds;
			int millisecond = ts.Milliseconds;
			if (day > 0)
			{
				day += hour / UITimeConstDefine.HourToDay;
				return GetStringByTwoNounsConcatenation(day.ToString("0"), GetUnitDayString());
			}
			else if (hour > 0)
			{
				hour += minute / UITimeConstDefine.MinuteToHour;
				return GetStringByTwoNounsConcatenation(hour.ToString("0"), GetUnitHourString());
			}
			else if (minute > 0)
			{
				minute += second / UITimeConstDefine.SecondToMinute;
				return GetStringByTwoNounsConcatenation(minute.ToString("0"), GetUnitMinuteString());
			}
			else if (second >= 0)
			{
				second += millisecond / UITimeConstDefine.MilliSecondToSecond;
				return GetStringByTwoNounsConcatenation(second.ToString("0"), GetUnitSecondString());
			}
			else
			{
				return string.Empty;
			}
		}

		public static string ConvertTimeSecondToFormatTimeWithUnit(float time)
		{
			// Concatenates every nonzero component with its unit and no separator, e.g. 3725
			// seconds gives "1", hour, "2", minute, "5", second. A zero time gives an empty
			// string.
			TimeSpan ts = TimeSpan.FromSeconds(time);
			int day = ts.Days;
			string strDay = string.Empty;
			if (day > 0)
			{
				strDay = CombineValueAndUnit(day.ToString(), GetUnitDayString());
			}
			int hour = ts.Hours;
			string strHour = string.Empty;
			if (hour > 0)
			{
				strHour = CombineValueAndUnit(hour.ToString(), GetUnitHourString());
			}
			int minute = ts.Minutes;
			string strMinute = string.Empty;
			if (minute > 0)
			{
				strMinute = CombineValueAndUnit(minute.ToString(), GetUnitMinuteString());
			}
			int second = ts.Seconds;
			string strSecond = string.Empty;
			if (second > 0)
			{
				strSecond = CombineValueAndUnit(second.ToString(), GetUnitSecondString());
			}
			var sb = new StringBuilder();
			if (day > 0)
			{
				sb.Append(strDay);
			}
			if (hour > 0)
			{
				sb.Append(strHour);
			}
			if (minute > 0)
			{
				sb.Append(strMinute);
			}
			// The check also passes for zero seconds, but strSecond is still empty then, so
			// nothing is added.
			if (second >= 0)
			{
				sb.Append(strSecond);
			}
			return sb.ToString();
		}

		public static string ConvertTimeRoundWithSecondUnitToString(float time)
		{
			// Rounds half to even and prints with the invariant culture, e.g. 2.5 gives "2" and
			// 3.6 gives "4".
			double second = Math.Round(time);
			return CombineValueAndUnit(second.ToString(CultureInfo.InvariantCulture), GetUnitSecondString());
		}

		public static string ConvertTimeFloatWithSecondUnitToString(float time)
		{
			// Keeps at most one decimal with the current culture's separator, e.g. 2.5 gives "2.5"
			// and 3 gives "3".
			return CombineValueAndUnit(time.ToString("0.#"), GetUnitSecondString());
		}

		public static string ConvertTimeFomartWithUnitToString(float time)
		{
			TimeSpan ts = TimeSpan.FromSeconds(time);
			// TimeSpan's default format shows days only when present and adds fractional seconds
			// when present, e.g. 3725 gives "01:02:05" and 90061 gives "1.01:01:01".
			return ts.ToString();
		}

		public static string ConvertTimpSpanToString(TimeSpan timeSpan)
		{
			// Negative spans are clamped so the result is never below "00:00:00".
			if (timeSpan < TimeSpan.Zero)
			{
				timeSpan = TimeSpan.Zero;
			}

			// Days get their own prefix and the rest is zero-padded, e.g. 90061 seconds gives "1d
			// 01:01:01".
			if (timeSpan.Days > 0)
			{
				return string.Format("{0}d {1:00}:{2:00}:{3:00}",
					timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
			else
			{
				return string.Format("{0:00}:{1:00}:{2:00}",
					timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
		}

		public static string ConvertIntToRomeNum(int number)
		{
			// Only 1 to 10 have numerals, e.g. 4 gives "IV"; 0, negatives and anything above 10
			// give an empty string.
			if (number < 1 || number > 10)
				return string.Empty;
			return m_romeNumList[number - 1];
		}

		public static string ConvertRetainMaxTimeUnit(TimeSpan timeSpan)
		{
			// Keeps minutes and seconds until they reach 120 before switching up. For example, 150
			// minutes gives "2" hours, 150 seconds gives "2" with the MinuteString entry, and 90
			// seconds stays "90" seconds. This method uses a different string-table entry for
			// minutes than GetUnitMinuteString.
			if (timeSpan.TotalMinutes >= 120)
				return ((int)Math.Floor(timeSpan.TotalHours)) + GetUnitHourString();
			else if (timeSpan.TotalSeconds >= 120)
				return ((int)Math.Floor(timeSpan.TotalMinutes)) + GetStringInStringTableWithId(StringTableId.StringTableId_MinuteString);
			else
				return ((int)Math.Floor(timeSpan.TotalSeconds)) + GetUnitSecondString();
		}

		public static string ConvertTimeSpanToDayOrHour(TimeSpan timeSpan)
		{
			// Uses the components: 36 hours shows "1" day, and anything under an hour is shown as
			// 1 hour rather than 0.
			if (timeSpan.Days >= 1)
			{
				int day = timeSpan.Days;
				return GetStringByTwoNounsConcatenation(day.ToString(), GetUnitDayString());
			}
			else if (timeSpan.Hours >= 1)
			{
				int hour = timeSpan.Hours;
				return GetStringByTwoNounsConcatenation(hour.ToString(), GetUnitHourString());
			}
			else
			{
				return GetStringByTwoNounsConcatenation("1", GetUnitHourString());
			}
		}

		public static string ConvertTimeSpanToHour(TimeSpan timeSpan)
		{
			// Spans of a day or more show both parts through the four-noun template, e.g. 30 hours
			// gives 1 day and 6 hours. Under an hour shows 1 hour, as in
			// ConvertTimeSpanToDayOrHour.
			if (timeSpan.Days >= 1)
			{
				int day = timeSpan.Days;
				int hour = timeSpan.Hours;
				return GetStringByFourNounsConcatenation(day.ToString(), GetUnitDayString(), hour.ToString(), GetUnitHourString());
			}
			else if (timeSpan.Hours >= 1)
			{
				int hour = timeSpan.Hours;
				return GetStringByTwoNounsConcatenation(hour.ToString(), GetUnitHourString());
			}
			else
			{
				return GetStringByTwoNounsConcatenation("1", GetUnitHourString());
			}
		}

		public static string FormatCoolDownTimeString(TimeSpan time)
		{
			// Uses the hour, minute and second components, so whole days are not shown.
			int hour = time.Hours;
			int minute = time.Minutes;
			int second = time.Seconds;
			if (hour > 0)
			{
				// 0# pads seconds to two digits while hours and minutes stay unpadded, e.g. 1h 2m
				// 5s gives "1:2:05", 65 seconds gives "1:05" and 7 seconds gives "07". A zero span
				// gives an empty string.
				return string.Format("{0}:{1}:{2:0#.}", hour, minute, second);
			}
			else if (minute > 0)
			{
				return string.Format("{0}:{1:0#.}", minute, second);
			}
			else if (second > 0)
			{
				return second.ToString("0#.");
			}
			else
			{
				return string.Empty;
			}
		}

		public static string GetStringByTwoNounsConcatenation(string str1, string str2)
		{
			// The template is fetched from the string table on every call rather than cached; the
			// two parts go into its {0} and {1}.
			string strTwoNounsConcatenation = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_MultiLanguage_TwoNounsConcatenation));
			return string.Format(strTwoNounsConcatenation, str1, str2);
		}

		public static string GetStringByThreeNounsConcatenation(string str1, string str2, string str3)
		{
			// Three- and four-part variants fill their templates through
			// GetStringInStringTableWithId, which returns an empty string when the id has no key.
			return GetStringInStringTableWithId(StringTableId.StringTableId_MultiLanguage_ThreeNounsConcatenation, str1, str2, str3);
		}

		public static string GetStringByFourNounsConcatenation(string str1, string str2, string str3, string str4)
		{
			return GetStringInStringTableWithId(StringTableId.StringTableId_MultiLanguage_FourNounsConcatenation, str1, str2, str3, str4);
		}

		public static string GetStringByTitleAndNameConcatenation(string strTitle, string strName)
		{
		    string strA = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_MultiLanguage_TitleAndNameConcatenation));
            return string.Format(strA, strTitle, strName);
		}

		public static string ParseFormatString(string formatStr, List<CommonFormatStringParamType> paramTypes, List<FormatStringParamInfo> paramInfos)
		{
			// The position of each type in paramTypes is both the placeholder number and the Index
			// used to find its info. For example, types [PlayerName, ItemName] fill {0} and {1},
			// and ItemName reads the info whose Index is 1. Parse or format failures are logged,
			// and the raw formatStr is returned instead.
			m_replaceStrList.Clear();
			string retFormatStr = null;
			try
			{
				int index = 0;
				foreach (var paramType in paramTypes)
				{
					FormatStringParamInfo paramInfo = GetParamInfoByIndex(paramInfos, index);
					string replaceStr = GetParamFormatStr(paramType, paramInfo);
					m_replaceStrList.Add(replaceStr);
					++index;
				}
				// The buffer is copied to an array here, so clearing it on the next call does not
				// affect this result.
				retFormatStr = string.Format(formatStr, m_replaceStrList.ToArray());
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("PraseFormatString error for str {0}, execept :{1}", formatStr, e.Message));
				retFormatStr = formatStr;
			}
			return retFormatStr;
		}

		public static List<FormatStringParamInfo> PrepareQuestDescFormatStringParamInfos(int questId, List<CommonFormatStringParamType> paramTypes, List<FormatStringParamInfo> paramInfos)
		{
			// Null or empty type lists return null rather than a list.
			if (paramTypes == null || paramTypes.Count == 0)
			{
				return null;
			}
			// Copies the caller's list, then appends one info per quest-location type with Index
			// equal to the type's position and P1 equal to the quest id. If an entry with that
			// index already exists, GetParamInfoByIndex finds the earlier one first, so the
			// appended entry is not read.
			var retParamInfos = new List<FormatStringParamInfo>(paramInfos);
			int index = 0;
			foreach (var paramType in paramTypes)
			{
				FormatStringParamInfo paramInfo;
				switch (paramType)
				{
					case CommonFormatStringParamType.CommonFormatStringParamType_QuestAcceptStaionName:
						paramInfo = new FormatStringParamInfo
						{
							Index = index,
							P1 = questId.ToString()
						};
						retParamInfos.Add(paramInfo);
						break;
					case CommonFormatStringParamType.CommonFormatStringParamType_QuestCompleteStationName:
						paramInfo = new FormatStringParamInfo
						{
							Index = index,
							P1 = questId.ToString()
						};
						retParamInfos.Add(paramInfo);
						break;
                    case CommonFormatStringParamType.CommonFormatStringParamType_QuestAcceptSolarSystemName:
                        paramInfo = new FormatStringParamInfo
                        {
                            Index = index,
                            P1 = questId.ToString()
                        };
                        retParamInfos.Add(paramInfo);
                        break;
                    case CommonFormatStringParamType.CommonFormatStringParamType_QuestCompleteSolarSystemName:
                        paramInfo = new FormatStringParamInfo
						{
							Index = index,
							P1 = questId.ToString()
						};
						retParamInfos.Add(paramInfo);
                        break;
				}
				index++;
			}

			return retParamInfos;
		}

		/// <summary>
		/// Builds infos for NPC dialogue the same way, with the NPC's config id or the quest id in
		/// P1, depending on the parameter type.
		/// </summary>
		public static List<FormatStringParamInfo> PrepareNpcDialogFormatStrParamInfos(List<CommonFormatStringParamType> paramTypes, List<FormatStringParamInfo> paramInfos, ConfigDataNpcTalkerInfo npcTalkerInfo, int questId)
		{
			if (paramTypes == null || paramTypes.Count == 0)
			{
				return null;
			}
			var retParamInfos = new List<FormatStringParamInfo>(paramInfos);
			int index = 0;
			foreach (var paramType in paramTypes)
			{
				FormatStringParamInfo paramInfo;
				switch (paramType)
				{
					case CommonFormatStringParamType.CommonFormatStringParamType_GlobalNpcName:
						paramInfo = new FormatStringParamInfo();
						paramInfo.Index = index;
						paramInfo.P1 = npcTalkerInfo.ID.ToString();

						retParamInfos.Add(paramInfo);
						break;
					case CommonFormatStringParamType.CommonFormatStringParamType_QuestCompleteSolarSystemName:
						paramInfo = new FormatStringParamInfo
						{
							Index = index,
							P1 = questId.ToString()
						};
						retParamInfos.Add(paramInfo);
						break;
					case CommonFormatStringParamType.CommonFormatStringParamType_EnvCustomString:
						// This branch edits the existing info object in place instead of adding
						// one. The copied list holds the same references, so the caller's list
						// sees the new P1 as well. The quest id in P1 and the index kept in P2 are
						// the two fields GetEnvCustomString reads.
						paramInfo = GetParamInfoByIndex(paramInfos, index);
						if (paramInfo == null)
						{
							Debug.LogError("PrepareNpcDialogFormatStrParamInfos error, CommonFormatStringParamType = CommonFormatStringParamType_EnvCustomString must have paraminfo");
						}
						else
						{
							paramInfo.P1 = questId.ToString();
						}
						break;
				}
				index++;
			}

			return retParamInfos;
		}

		protected static FormatStringParamInfo GetParamInfoByIndex(List<FormatStringParamInfo> paramInfos, int index)
		{
			// List.Find returns the first info whose Index matches, or null when none does.
			return paramInfos.Find(paramInfo => paramInfo.Index == index);
		}

		protected static string GetParamFormatStr(CommonFormatStringParamType paramType, FormatStringParamInfo paramInfo)
		{
			// Handlers that read fields of paramInfo or call int.Parse on them throw on a null
			// info or non-numeric text. Inside ParseFormatString such exceptions are caught and
			// the unformatted string is returned. Unlisted types give an empty string.
			switch (paramType)
			{
				case CommonFormatStringParamType.CommonFormatStringParamType_CurrSolarSystemName:
					return GetCurrSolarSystemName();
				case CommonFormatStringParamType.CommonFormatStringParamType_CurrPlayerName:
					return GetCurrPlayerName();
			    case CommonFormatStringParamType.CommonFormatStringParamType_CurrPlayerFullName:
                    return GetCurrPlayerFullName();
				case CommonFormatStringParamType.CommonFormatStringParamType_ShipName:
					return GetShipConfigName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_ItemName:
					return GetItemConfigName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_SolarSystemName:
					return GetSolarSystemName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_EnvCustomString:
					return GetEnvCustomString(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_QuestAcceptStaionName:
					return GetQuestAcceptStationName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_QuestCompleteStationName:
					return GetQuestCompleteStationName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_InterNum:
					return GetIntNumberString(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_FloatNum:
					return GetFloatNumberString(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_ServerStringValue:
					// Server-provided text is inserted as stored in P1, with no lookup.
					return paramInfo.P1;
				case CommonFormatStringParamType.CommonFormatStringParamType_GlobalNpcName:
					return GetGlobalNpcName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_StationNpcName:
					return GetStationNpcName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_QuestAcceptSolarSystemName:
					return GetQuestAcceptSolarSystemName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_QuestCompleteSolarSystemName:
					return GetQuestCompleteSolarSystemName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_QuestNameByConfigId:
					return GetQuestNameByConfigId(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_HiredCaptainName:
					return GetHireCaptainName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_SpaceStationName:
					return GetSpaceStationName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_SkillName:
					return GetSkillName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_GuildJobName:
					return GetGuildJobName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_TechName:
					return GetTechName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_SignalName:
					return GetSignalName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_GuildActionName:
					return GetGuildActionName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_Time:
					return GetFormatTimeString(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_GuildBuildingName:
					return GetFormatGuildBuildingName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_SceneName:
					return GetFormatSceneName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_GuildLink:
					// Guild links are taken from P2, not P1.
					return paramInfo.P2;
				case CommonFormatStringParamType.CommonFormatStringParamType_GiftPackageName:
					return GetGiftPacakgeName(paramInfo);
				case CommonFormatStringParamType.CommonFormatStringParamType_MonthlyCardName:
					return GetMonthCardName(paramInfo);
				default:
					return string.Empty;
			}
		}

		protected static string GetCurrSolarSystemName()
		{
			// Uses the player context's current system and returns an empty string when the
			// database has no entry for it.
			int currSolarSystemId = Ctx.CurrSolarSystemId;
			var gdbSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(currSolarSystemId);
			return gdbSolarSystemInfo == null ? string.Empty : CommonLogicUtil.GetSolarSystemName(gdbSolarSystemInfo);
		}

		protected static string GetCurrPlayerName()
		{
			return Ctx.GetPlayerName();
		}

	    protected static string GetCurrPlayerFullName()
	    {
	        return CharacterUIHelper.GetCurrentPlayerFullName();
	    }

		protected static string GetShipConfigName(FormatStringParamInfo paramInfo)
		{
			if (paramInfo == null)
			{
				return string.Empty;
			}
			// P1 holds the ship's config id; the ship store type is fixed here.
			var strKey = ClientStoreItemBaseHelper.GetItemNameStringKey(StoreItemType.StoreItemType_Ship, int.Parse(paramInfo.P1));
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(strKey);
		}

		protected static string GetItemConfigName(FormatStringParamInfo paramInfo)
		{
			if (paramInfo == null)
			{
				return string.Empty;
			}
			// P1 names the StoreItemType, either as an enum member name or as its number, both of
			// which Enum.Parse accepts; P2 holds the item's config id.
			var strKey = ClientStoreItemBaseHelper.GetItemNameStringKey((StoreItemType)Enum.Parse(typeof(StoreItemType), paramInfo.P1), int.Parse(paramInfo.P2));
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(strKey);
		}

		protected static string GetSolarSystemName(FormatStringParamInfo paramInfo)
		{
			if (paramInfo == null)
			{
				return string.Empty;
			}
			return GetSolarSystemName(int.Parse(paramInfo.P1));
		}

		protected static string GetSolarSystemName(int solarSystemId)
		{
			var gdbSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
			return gdbSolarSystemInfo == null ? string.Empty : CommonLogicUtil.GetSolarSystemName(gdbSolarSystemInfo);
		}

		public static string GetSpaceStationNameById(int solarSystemId, int spaceStaionId)
		{
			// Returns an empty string when the solar system is unknown, so the station lookup is
			// only made inside a known system.
			var solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(solarSystemId);
			if (solarSystemInfo == null)
			{
				return string.Empty;
			}
			return CommonLogicUtil.GetSpaceStationName(solarSystemInfo, spaceStaionId);
		}

		protected static string GetEnvCustomString(FormatStringParamInfo paramInfo)
		{
			// P1 is the quest id and P2 the custom string's index. A quest without an environment
			// yields an empty string.
			int questId = int.Parse(paramInfo.P1);
			int index = int.Parse(paramInfo.P2);
			var questEnv = Ctx.GetLBQuest().GetQuestEnvByQuestId(questId);
			return questEnv != null ? questEnv.GetCustomStringByIndex(index) : string.Empty;
		}

		protected static string GetQuestAcceptStationName(FormatStringParamInfo paramInfo)
		{
			int questId = int.Parse(paramInfo.P1);
			// Looks up the station of the quest's accepting NPC, logs an error and returns an
			// empty string when the quest is missing, and otherwise resolves the station by its
			// system and station id.
			var stationDnId = Ctx.GetLBQuest().GetAccepteNpcDNIdByQuestId(questId);
			if (stationDnId == null)
			{
				Debug.LogError(string.Format("GetQuestAcceptStationName error: questId == {0} 's quest not exist", questId));
				return string.Empty;
			}
			return GetSpaceStationNameById(stationDnId.SolarSystemId, stationDnId.SpaceStationId);
		}

		protected static string GetQuestCompleteStationName(FormatStringParamInfo paramInfo)
		{
			int questId = int.Parse(paramInfo.P1);
			var stationDnId = Ctx.GetLBQuest().GetCompletedNpcDNIdByQuestId(questId);
			if (stationDnId == null)
			{
				Debug.LogError(string.Format("GetQuestCompleteStationName error: questId == {0} 's quest not exist", questId));
				return string.Empty;
			}
			return GetSpaceStationNameById(stationDnId.SolarSystemId, stationDnId.SpaceStationId);
		}

		protected static string GetQuestAcceptSolarSystemName(FormatStringParamInfo paramInfo)
		{
			int questId = int.Parse(paramInfo.P1);
			var stationDnId = Ctx.GetLBQuest().GetAccepteNpcDNIdByQuestId(questId);
			if (stationDnId == null)
			{
				Debug.LogError(string.Format("GetQuestAcceptSolarSystemName error: questId == {0} 's quest not exist", questId));
				return string.Empty;
			}
			return GetSolarSystemName(stationDnId.SolarSystemId);
		}

		protected static string GetQuestCompleteSolarSystemName(FormatStringParamInfo paramInfo)
		{
			int questId = int.Parse(paramInfo.P1);
			// Asks the quest data for the completion system using the quest's config rather than
			// its NPC, so no missing-quest check is done here.
			var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
			var solarSystemId = Ctx.GetLBQuest().GetQuestCompleteSolarSystemId(config);
			return GetSolarSystemName(solarSystemId);
		}

		protected static string GetIntNumberString(FormatStringParamInfo paramInfo)
		{
			// Integer parameters are stored as text in P1 and float parameters in P2; both are
			// returned unchanged.
			return paramInfo.P1;
		}

		protected static string GetFloatNumberString(FormatStringParamInfo paramInfo)
		{
			return paramInfo.P2;
		}

		protected static string GetGlobalNpcName(FormatStringParamInfo paramInfo)
		{
			// Global NPCs need only the id in P1; the first two parts of the NpcDNId stay 0.
			// Station NPCs below use P1, P2 and P3 for all three parts.
			var npcDnId = new NpcDNId(0, 0, int.Parse(paramInfo.P1));
			return CommonLogicUtil.GetNpcNameByNpcDNId(npcDnId);
		}

		protected static string GetStationNpcName(FormatStringParamInfo paramInfo)
		{
			var npcDnId = new NpcDNId(int.Parse(paramInfo.P1), int.Parse(paramInfo.P2), int.Parse(paramInfo.P3));
			return CommonLogicUtil.GetNpcNameByNpcDNId(npcDnId);
		}

		protected static string GetQuestNameByConfigId(FormatStringParamInfo paramInfo)
		{
			int questConfigId = int.Parse(paramInfo.P1);
			var questConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questConfigId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questConfigInfo.NameStrKey);
		}

		private static string GetHireCaptainName(FormatStringParamInfo paramInfo)
		{
			int firstNameId = int.Parse(paramInfo.P1);
			int secondNameId = int.Parse(paramInfo.P2);
			int faction;
			// P3 is optional: when it is missing or not a number, the name is built for
			// GrandFaction_Hofiner.
			if (!int.TryParse(paramInfo.P3, out faction))
			{
				faction = (int) GrandFaction.GrandFaction_Hofiner;
			}

		    return CommonLogicUtil.GetNpcNameByNameId(firstNameId, secondNameId, (GrandFaction)faction);
		}

		private static string GetSpaceStationName(FormatStringParamInfo paramInfo)
		{
			int solarSystemId = int.Parse(paramInfo.P1);
			int spaceStaionId = int.Parse(paramInfo.P2);
			return GetSpaceStationNameById(solarSystemId, spaceStaionId);
		}

		private static string GetSkillName(FormatStringParamInfo paramInfo)
		{
			int skillConfigId = int.Parse(paramInfo.P1);
			var passiveSkillInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillConfigId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(passiveSkillInfo.NameStrKey);
		}

		private static string GetGuildJobName(FormatStringParamInfo paramInfo)
		{
			int roleId = int.Parse(paramInfo.P1);
			var jobInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildJobInfo(roleId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(jobInfo.NameStrKey);
		}

		private static string GetTechName(FormatStringParamInfo paramInfo)
		{
			int techId = int.Parse(paramInfo.P1);
			var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(techInfo.NameStrKey);
		}

		private static string GetSignalName(FormatStringParamInfo paramInfo)
		{
			int signalId = int.Parse(paramInfo.P1);
			var signalInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSignalInfo(signalId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(signalInfo.NameStrKey);
		}

		private static string GetGuildActionName(FormatStringParamInfo paramInfo)
		{
			int actionId = int.Parse(paramInfo.P1);
			var actionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(actionId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(actionInfo.NameStrKey);
		}

        private static string GetFormatTimeString(FormatStringParamInfo paramInfo)
        {
            // P1 holds DateTime ticks. The output has a leading and a trailing space and a
            // non-breaking space between the date and the time, and its colon follows the
            // culture's time separator.
            long time = long.Parse(paramInfo.P1);
            DateTime time1 = new DateTime(time);
            return time1.ToString(" yyyy.MM.dd\u00A0HH:mm ");
        }

        private static string GetFormatSceneName(FormatStringParamInfo paramInfo)
		{
			int sceneId = int.Parse(paramInfo.P1);
			var sceneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(sceneId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(sceneInfo.NameStrKey);
		}

		private static string GetFormatGuildBuildingName(FormatStringParamInfo paramInfo)
		{
			int gbId = int.Parse(paramInfo.P1);
			var gbInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBuildingInfo(gbId);
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(gbInfo.NameStrKey);
		}

		private static string GetGiftPacakgeName(FormatStringParamInfo paramInfo)
		{
			// A missing gift package config gives an empty string, and the monthly card lookup
			// below does the same.
			var giftPackageInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGiftPackageInfo(int.Parse(paramInfo.P1));
			if(giftPackageInfo == null)
			{
				return string.Empty;
			}
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(giftPackageInfo.NameStrKey);
		}

		private static string GetMonthCardName(FormatStringParamInfo paramInfo)
		{
			var giftPackageInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMonthlyCardInfo(int.Parse(paramInfo.P1));
			if (giftPackageInfo == null)
			{
				return string.Empty;
			}
			return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(giftPackageInfo.NameStrKey);
		}

		#region ctx

		protected static ProjectXPlayerContext Ctx
		{
			// The as cast yields null when the player context is not a ProjectXPlayerContext, so
			// every Ctx call would then throw.
			get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
		}

		#endregion

	}
}
