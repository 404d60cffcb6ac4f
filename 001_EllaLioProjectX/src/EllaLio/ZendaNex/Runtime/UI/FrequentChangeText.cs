/*
 * Renders a number, a clock time, a duration or a fraction as a row of one-glyph Text children
 * arranged by the required HorizontalLayoutGroup. Public setters and the SetNumber, SetDateTime
 * and SetDivNum methods store state and call one of the renderers: OnChanged, the OnChangedTime
 * overloads or OnSetDivNumber. Each renderer writes glyphs left to right by position through
 * SetCharAt and SetUnitName, then calls RecycleUnused to drop elements past the last written
 * position. m_charList is the shared slot list, reused between draws; slots come from
 * CharTextPoolManager in play mode and are created or destroyed directly in edit mode. Style
 * setters restyle existing slots, and OnEnable rebuilds the list from existing children and
 * redraws the last content.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// change text frequently with cache
    /// modify font setting would affect Text Instantly
    /// </summary>
    [RequireComponent(typeof(HorizontalLayoutGroup))]
    [Serializable]
    public class FrequentChangeText : MonoBehaviour
    {
        /// <summary>
        /// 背景数字表
        /// </summary>
        private static readonly string[] m_number = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", ".", "-", ",", "k", "M", "G", "T", ":", "/", " ", "d", "<", ">", "+" };
        /// <summary>
        /// Epoch used in both directions: SetDateTime(DateTime) subtracts it from a UTC time to
        /// store Unix seconds in m_numberValue, and OnChangedTime(long) adds seconds back. Parse
        /// gives an unspecified Kind, which ToLocalTime treats as UTC.
        /// </summary>
        private static readonly DateTime m_zeroDate = DateTime.Parse("1970-01-01");

        /// <summary>
        /// Selects how the integer part is grouped. Seperated puts a "," glyph after every third
        /// digit from the right (1234567 → 1,234,567). WithExt keeps only the digits above the
        /// highest thousands place up to 10^12, shows the cut digits as decimals and appends k, M,
        /// G or T.
        /// </summary>
        public enum NumberFormatType
        {
            None,                   //不做处理
            Seperated,              //千位分割
            WithExt,                //保证三位数并加扩展字符
        }

        /// <summary>
        /// Optional sign glyph that OnChanged draws before the number: "&lt;", "&gt;" or "+"; None
        /// draws nothing.
        /// </summary>
        public enum PreMark
        {
            None,
            LessThan = -1,
            MoreThan = 1,
            Plus = 2,
        }

        /// <summary>
        /// Bit flags read by OnChangedTime. Date and Time pick the parts of a clock time, and bit 4
        /// together with Date selects the short day/month form. TimeSpan (8) routes the value to
        /// the duration renderer. MinuteSecond (12) reuses bit 4, but OnChangedTime(long) checks
        /// its TimeSpan bit first. The duration renderer only tests for MinuteSecond as an exact
        /// value.
        /// </summary>
        [Flags]
        public enum TimeFormat
        {
            None,               //不做处理
            Date   = 1,         //显示日期
            Time   = 2,         //显示时间
            DateAndTime = Date | Time,
            ShortDate = 4 | Date,   //短日期(m/d/y)
            ShortDateTime = ShortDate | Time,   //短日期+时间
            TimeSpan = 8,           // [00d:]00:00:00
            MinuteSecond = TimeSpan | 0x4,  //显示分和秒
        }

        public int m_fontSize = 20;
        public TextAnchor m_alignment = TextAnchor.MiddleLeft;
        public Color m_color = Color.white;
        /// <summary>
        /// Number of decimal digits drawn; the DecPlace setter and SetNumber(double) keep
        /// m_lowestDeviation in step with it.
        /// </summary>
        public int m_decPlace = 4;
        public bool m_use64Bit = true;

        public Font m_font;
        public FontStyle m_fontStyle = FontStyle.Normal;
        public NumberFormatType m_formatType = NumberFormatType.None;
        public TimeFormat m_dateTimeFormat = TimeFormat.None;
        /// <summary>
        /// Raw value behind NumberValue. For time formats it holds seconds: Unix seconds for clock
        /// times, total seconds for durations. OnEnable and the redrawing setters render from this
        /// value.
        /// </summary>
        public double m_numberValue;
        public string m_unitName;
        public PreMark m_premark = PreMark.None;

        private HorizontalLayoutGroup m_horGroup;
        /// <summary>
        /// Glyph slots in display order. Entry i is the i-th child, appended by SetCharAt or
        /// SetUnitName or adopted by Clean; RecycleUnused trims the tail.
        /// </summary>
        private readonly List<Text> m_charList = new List<Text>();

        /// <summary>
        /// Set by OnSetDivNumber and cleared by every other renderer, so OnEnable knows whether to
        /// redraw m_upNumber/m_downNumber as a fraction or to redraw NumberValue.
        /// </summary>
        private bool m_isDivNumber;     // 打开或关闭后自动调用缓存值刷新 - 目前缓存了分数情况
        private int m_upNumber, m_downNumber;   //分母分子
        /// <summary>
        /// Half of one unit in the last shown decimal place (0.00005 for the default four places).
        /// Magnitudes below it print as "0", and the decimal loop in CalculateChars starts its stop
        /// threshold here.
        /// </summary>
        private double m_lowestDeviation = 0.00005; //当精度低于该值时需要跳出循环
        /// <summary>
        /// Power of ten (3, 6, 9 or 12) at which the long integer writer cut the digits in WithExt
        /// mode; 0 means no cut. CalculateChars(double) turns it into the decimals and the suffix
        /// glyph.
        /// </summary>
        private int m_extPlaceCount;
        private double m_shownValue;    // value last passed to OnChanged

        /// <summary>
        /// Fetches the layout group once and configures it: children are sized to their preferred
        /// size and not stretched, and alignment comes from Alignment.
        /// </summary>
        private HorizontalLayoutGroup GetHorizontalGroup()
        {
            if (null == m_horGroup)
            {
                m_horGroup = GetComponent<HorizontalLayoutGroup>();
                m_horGroup.childAlignment = Alignment;
                m_horGroup.childControlWidth = true;
                m_horGroup.childControlHeight = true;
                m_horGroup.childForceExpandWidth = false;
                m_horGroup.childForceExpandHeight = false;
            }
            return m_horGroup;
        }

        /// <summary>
        /// Top-level renderer for a plain value, recording it as the last drawn value. Time formats
        /// bypass number layout, and the value is truncated to whole seconds. Otherwise glyphs are
        /// written from index 0: the optional sign mark, the number, then UnitName as one extra
        /// element. Elements past the end are then removed.
        /// </summary>
        private void OnChanged(double dValue)
        {
            m_shownValue = dValue;
            if (TimeFormat.None != DateTimeFormat)
            {
                OnChangedTime((long)dValue);
                return;
            }

            int index = 0;
            switch (Premark)
            {
                case PreMark.LessThan:
                    SetCharAt(21, index++);
                    break;
                case PreMark.MoreThan:
                    SetCharAt(22, index++);
                    break;
                case PreMark.Plus:
                    SetCharAt(23, index++);
                    break;
            }
            CalculateChars(dValue, ref index);

            // The whole unit string occupies a single Text element rather than one per character.
            if (!string.IsNullOrEmpty(UnitName))
            {
                SetUnitName(UnitName, index++);
            }

            m_isDivNumber = false;       // 非调整分母分子情况，指标记；
            RecycleUnused(index);
        }

        /// <summary>
        /// Draws "up/down" as whole numbers, e.g. (3, 10) writes 3, /, 1, 0. m_decPlace is set to 0
        /// directly and stays 0 for later number renders. The int arguments bind to the float
        /// CalculateChars overload. The pair is kept so OnEnable can redraw it.
        /// </summary>
        private void OnSetDivNumber(int upNum, int downNum)
        {
            m_decPlace = 0;
            var index = 0;
            CalculateChars(upNum, ref index);
            SetCharAt(18, index++);
            CalculateChars(downNum, ref index);

            m_isDivNumber = true;       // 记录当前设置分子分母情况
            m_upNumber = upNum;
            m_downNumber = downNum;

            RecycleUnused(index);
        }

        /// <summary>
        /// Splits on the TimeSpan bit. Durations go to the TimeSpan overload; any other value is
        /// read as Unix seconds and shown in local time.
        /// </summary>
        private void OnChangedTime(long seconds)
        {
            if ((DateTimeFormat & TimeFormat.TimeSpan) == TimeFormat.TimeSpan)
            {
                TimeSpan ts = TimeSpan.FromSeconds(seconds);
                OnChangedTime(ts);
            }
            else
            {
                // UTC时间戳为1970/1/1起的秒数            
                var dt = m_zeroDate + TimeSpan.FromSeconds(seconds);
                var localTime = dt.ToLocalTime();

                OnChangedTime(localTime);
            }
        }

        /// <summary>
        /// Draws a clock time from the DateTime's own fields with no conversion. The long date is
        /// four year digits, "-", two month digits, "-", two day digits (1 June 2016 → 2016-06-01).
        /// The short form is the day without padding, "/", then the month without padding (→ 1/6).
        /// A time part follows as zero-padded 24-hour HH:mm:ss, after a space when a date was
        /// drawn.
        /// </summary>
        private void OnChangedTime(DateTime dateTime)
        {
            int index = 0;
            // Bit 4, which is ShortDate without its Date bit, marks the short form.
            var isShortDate = (DateTimeFormat & (TimeFormat.ShortDate ^ TimeFormat.Date)) == (TimeFormat.ShortDate ^ TimeFormat.Date);
            var hasDate = (DateTimeFormat & TimeFormat.Date) == TimeFormat.Date;
            var hasTime = (DateTimeFormat & TimeFormat.Time) == TimeFormat.Time;

            if (hasDate)
            {
                if (!isShortDate)
                {
                    // 2016/06/01
                    var year = dateTime.Year;
                    // Year digits are peeled off by multiplying by 0.001, 0.01 and 0.1 and
                    // subtracting. For 2016 this gives 2, then 0 from 16, then 1, leaving 6, so
                    // every year is padded to four digits.
                    var place = (int)Math.Floor(year * 0.001f);
                    SetCharAt(place, index++);
                    year -= place * 1000;

                    place = (int)Math.Floor(year * 0.01f);
                    SetCharAt(place, index++);
                    year -= place * 100;

                    place = (int)Math.Floor(year * 0.1f);
                    SetCharAt(place, index++);
                    year -= place * 10;

                    SetCharAt(year, index++);

                    SetCharAt(11, index++);

                    var month = dateTime.Month;
                    SetCharAt((int)Math.Floor(month * 0.1f), index++);
                    SetCharAt(month % 10, index++);

                    SetCharAt(11, index++);

                    var day = dateTime.Day;
                    SetCharAt((int)Math.Floor(day * 0.1f), index++);
                    SetCharAt(day % 10, index++);
                }
                else
                {
                    var day = dateTime.Day;
                    // The day is 1 to 31, so the integer writer prints one or two digits with no
                    // leading zero. Its comma or suffix only appears at place 3 or above, which
                    // two digits never reach.
                    OperatIntegerValueAndDisplay(day, 0, ref index);
                    SetCharAt(18, index++);

                    var month = dateTime.Month;
                    // A month of 10 or more gets its tens digit; below that only the ones digit is
                    // written.
                    if (month >= 10)
                        SetCharAt((int)Math.Floor(month * 0.1f), index++);
                    SetCharAt(month % 10, index++);
                }
            }

            if (hasTime)
            {
                // A space glyph separates the date from the time.
                if (hasDate)
                    SetCharAt(19, index++);

                var hour = dateTime.Hour;
                SetCharAt((int)Math.Floor(hour * 0.1f), index++);
                SetCharAt(hour % 10, index++);

                SetCharAt(17, index++);

                var minute = dateTime.Minute;
                SetCharAt((int)Math.Floor(minute * 0.1f), index++);
                SetCharAt(minute % 10, index++);

                SetCharAt(17, index++);

                var sec = dateTime.Second;
                SetCharAt((int)Math.Floor(sec * 0.1f), index++);
                SetCharAt(sec % 10, index++);
            }

            m_isDivNumber = false; // 指标记 - 非分子分母情况，直接设置
            RecycleUnused(index);
        }

        /// <summary>
        /// Duration renderer. Unless the format is exactly MinuteSecond, days appear as "Nd " only
        /// when nonzero, followed by two-digit hours; minutes and seconds are always two digits
        /// each. Example: 90061 seconds → 1d 01:01:01. With MinuteSecond the same span shows 01:01,
        /// because ts.Minutes and ts.Seconds are only components, so days and hours are dropped.
        /// </summary>
        private void OnChangedTime(TimeSpan ts)
        {
            int index = 0;
            if (DateTimeFormat != TimeFormat.MinuteSecond)  // 如果包含时，要处理每天情况；不包含时则从分秒开始
            {
                int value = ts.Days;
                if (value > 0)
                {
                    // Days go through the integer writer, so large counts follow the current
                    // FormatType grouping.
                    OperatIntegerValueAndDisplay(value, 0, ref index);
                    SetCharAt(20, index++);
                    SetCharAt(19, index++);
                }

                value = ts.Hours;
                SetCharAt((int)Math.Floor(value * 0.1f), index++);
                SetCharAt(value % 10, index++);

                SetCharAt(17, index++);
            }

            //minute
            {
                var value = ts.Minutes;
                SetCharAt((int)Math.Floor(value * 0.1f), index++);
                SetCharAt(value % 10, index++);

                SetCharAt(17, index++);
            }

            // second
            {
                var value = ts.Seconds;
                SetCharAt((int)Math.Floor(value * 0.1f), index++);
                SetCharAt(value % 10, index++);
            }

            m_isDivNumber = false;
            RecycleUnused(index);
        }
        #region OnChanged

        /// <summary>
        /// Recursive digit writer for long values. It recurses first down to the most significant
        /// digit, where intPlaceCount is the power of ten of the current digit. Digits are written
        /// while unwinding, so they come out left to right, and returning false stops every lower
        /// digit. In WithExt mode the first written digit at place 3, 6, 9 or 12 records that place
        /// and cuts the rest, e.g. 1234567 writes 1 and records 6. In Seperated mode a comma
        /// follows each digit whose place is a positive multiple of three.
        /// </summary>
        private bool OperatIntegerValueAndDisplay(long longValue, int intPlaceCount, ref int index)
        {
            if (longValue > 0)
            {
                var digit = (int)(longValue % 10);
                // Multiplying by 0.1 and casting back drops the last digit before recursing.
                if (OperatIntegerValueAndDisplay((long)(longValue * 0.1), intPlaceCount + 1, ref index))
                {
                    SetCharAt(digit, index++);
                    if (FormatType == NumberFormatType.WithExt && intPlaceCount > 0 && intPlaceCount % 3 == 0 && intPlaceCount <= 12)
                    {
                        m_extPlaceCount = intPlaceCount;
                        return false;
                    }
                    else if (FormatType == NumberFormatType.Seperated && intPlaceCount > 0 && intPlaceCount % 3 == 0)
                    {
                        SetCharAt(12, index++);
                    }
                    return true;
                }
                return false;
            }
            // Reaching zero is the base case and starts the writing. A value of 0 itself writes no
            // digit, so callers draw any "0" themselves.
            return true;
        }

        /// <summary>
        /// Double renderer. Magnitudes under m_lowestDeviation become a single "0" with no sign.
        /// The integer part is rounded when DecPlace is 0 and floored otherwise, and the remainder
        /// becomes the fraction.
        /// </summary>
        private void CalculateChars(double dValue, ref int index)
        {
            var isNegative = dValue < 0;
            var absValue = isNegative ? -dValue : dValue;

            if (absValue < m_lowestDeviation)
            {
                SetCharAt(0, index++);
                return;
            }

            if (isNegative)
                SetCharAt(11, index++);

            long integerValue = DecPlace == 0 ? (long)Math.Round(absValue) : (long)Math.Floor(absValue);
            var decimalValue = 0.0;
            if (DecPlace > 0)
            {
                decimalValue = absValue - integerValue;
            }

            // Carries a fraction that would round up to a whole: with DecPlace 2 the threshold is
            // 0.005, so 2.999 has fraction 0.999 and prints as 3.
            if (1 - decimalValue < m_lowestDeviation)
            {
                integerValue++;
                decimalValue = 0;
            }

            // Reset here because the long writer only assigns m_extPlaceCount when it actually
            // cuts digits.
            if (FormatType == NumberFormatType.WithExt)
                m_extPlaceCount = 0;

            // Marks where the integer glyphs begin, after any sign glyphs, so the WithExt carry
            // below can overwrite them.
            var intStart = index;
            OperatIntegerValueAndDisplay(integerValue, 0, ref index);

            if (FormatType == NumberFormatType.WithExt)
            {
                // In WithExt mode the decimals are the cut digits: the remainder below 10^place
                // divided by 10^place. For 1234567 with place 6 this is 0.234567.
                if (m_extPlaceCount > 0)
                {
                    var extValue = (long)Mathf.Pow(10, m_extPlaceCount);
                    decimalValue = absValue % extValue / extValue;
                    // A fraction just below 1 carries into the shown digits, which are rewritten.
                    if (DecPlace > 0 && 1 - decimalValue < m_lowestDeviation)
                    {
                        // Example with DecPlace 1 and 1999999.99: at place 6 the fraction
                        // 0.99999999 is within 0.05 of 1. The digits are rewritten from 1999999 −
                        // 999999 + 1000000 = 2000000, giving 2 with suffix M and no decimals.
                        // Glyphs past the new index are removed by the caller's RecycleUnused.
                        index = intStart;
                        m_extPlaceCount = 0;
                        OperatIntegerValueAndDisplay((long)absValue - (long)absValue % extValue + extValue, 0, ref index);
                        decimalValue = 0;
                    }
                }
            }

            // Each pass scales the fraction and the threshold by ten and writes one digit. The
            // loop stops when the remaining fraction is under the threshold, so no trailing zeros
            // appear (1.5 prints as 1.5). If the fraction is within the threshold below the next
            // integer, the rounded-up digit is written last. With four places, 0.234567 writes 2,
            // 3, 4, then 5.67 is within 0.5 of 6, giving .2346.
            var priecese = m_lowestDeviation;
            var count = DecPlace;
            while (count > 0
                && decimalValue >= priecese)
            {
                // The decimal point is written on the first pass only, so no point appears when
                // the fraction is too small. A leading "0" is added when the integer part is zero,
                // because the writer drew nothing for it.
                if (count == DecPlace)
                {
                    //小数点
                    if (integerValue == 0)
                        SetCharAt(0, index++);

                    SetCharAt(10, index++);
                }

                decimalValue *= 10;
                priecese *= 10;
                --count;

                var ceil = (int)Math.Ceiling(decimalValue);
                if (ceil - decimalValue < priecese)
                {
                    SetCharAt(ceil, index++);
                    break;//加过头了，直接跳出循环
                }

                var floor = (int)Math.Floor(decimalValue);
                SetCharAt(floor, index++);
                decimalValue -= floor;
            }

            // 加上扩展符
            if (FormatType == NumberFormatType.WithExt)
            {
                // The suffix glyph index is 12 + place/3: 3 → k, 6 → M, 9 → G, 12 → T.
                if (m_extPlaceCount > 0)
                    SetCharAt(12 + m_extPlaceCount / 3, index++);
            }
        }

        /// <summary>
        /// 回收不需要的字符
        /// </summary>
        /// <param name="index"></param>
        private void RecycleUnused(int index)
        {
            // Removes elements from the end until exactly index remain. In play mode they go back
            // to CharTextPoolManager; in edit mode they are destroyed. Every renderer calls this
            // last, so shorter output leaves no stale glyphs.
            while (m_charList.Count > index)
            {
                var handle = m_charList[m_charList.Count - 1];
                if (Application.isPlaying)
                {
                    CharTextPoolManager.Recycle(handle);
                }
                else
                {
                    DestroyImmediate(handle.gameObject);
                }
                m_charList.RemoveAt(m_charList.Count - 1);
            }
        }

        /// <summary>
        /// Float renderer; C# binds int arguments to this overload, as from OnSetDivNumber. Unlike
        /// the double version it has no carry near 1. It uses the int writer, so WithExt writes the
        /// suffix directly and drops the cut digits without decimals: 12345 → 12k.
        /// </summary>
        private void CalculateChars(float fValue, ref int index)
        {
            var isNegative = fValue < 0;
            var absValue = isNegative ? -fValue : fValue;
            if (absValue < m_lowestDeviation)
            {
                SetCharAt(0, index++);
                return;
            }

            if (isNegative)
                SetCharAt(11, index++);

            int integerValue = DecPlace == 0 ? (int)Math.Round(absValue) : (int)Math.Floor(absValue);
            var decimalValue = 0f;
            if (DecPlace > 0)
            {
                decimalValue = absValue - integerValue;
            }

            OperatIntegerValueAndDisplay(integerValue, 0, ref index);
            var priecese = (float)m_lowestDeviation;
            var count = DecPlace;
            while (count > 0
                && decimalValue >= priecese)
            {
                if (count == DecPlace)
                {
                    //小数点
                    if (integerValue == 0)
                        SetCharAt(0, index++);

                    SetCharAt(10, index++);
                }

                decimalValue *= 10;
                priecese *= 10;
                --count;

                var ceil = (int)Math.Ceiling(decimalValue);
                if (ceil - decimalValue < priecese)
                {
                    SetCharAt(ceil, index++);
                    break;//加过头了，直接跳出循环
                }

                var floor = (int)Math.Floor(decimalValue);
                SetCharAt(floor, index++);
                decimalValue -= floor;
            }
        }

        /// <summary>
        /// Int twin of the long writer. In WithExt mode it writes the suffix glyph right after the
        /// cut digit instead of recording m_extPlaceCount.
        /// </summary>
        private bool OperatIntegerValueAndDisplay(int intValue, int intPlaceCount, ref int index)
        {
            if (intValue > 0)
            {
                var digit = intValue % 10;
                if (OperatIntegerValueAndDisplay((int)(intValue * 0.1), intPlaceCount + 1, ref index))
                {
                    SetCharAt(digit, index++);
                    if (FormatType == NumberFormatType.WithExt && intPlaceCount > 0 && intPlaceCount % 3 == 0 && intPlaceCount <= 12)
                    {
                        SetCharAt(12 + intPlaceCount / 3, index++);
                        return false;
                    }
                    else if (FormatType == NumberFormatType.Seperated && intPlaceCount > 0 && intPlaceCount % 3 == 0)
                    {
                        SetCharAt(12, index++);
                    }
                    return true;
                }
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Writes glyph m_number[charNumberIndex] at positionIndex; indices 0–9 are the digits
        /// themselves, and higher ones are punctuation, k/M/G/T and marks. Text elements are
        /// appended until that slot exists, from the pool in play mode or as new GameObjects in
        /// edit mode. SetAsLastSibling keeps child order equal to list order, which gives the
        /// left-to-right layout. Existing slots are reused and only their text changes.
        /// </summary>
        private void SetCharAt(int charNumberIndex, int positionIndex)
        {
            while (m_charList.Count < positionIndex + 1)
            {
                Text handle;
                if (Application.isPlaying)
                {
                    handle = CharTextPoolManager.Request();
                }
                else
                {
                    var go = new GameObject("char");
                    handle = go.AddComponent<Text>();
                }
                handle.raycastTarget = false;
                handle.transform.SetParent(GetHorizontalGroup().transform, true);//注意，文本必须在layout后赋值
                // SetParent keeps the world transform, so position and scale are reset to neutral
                // values relative to the group.
                handle.rectTransform.anchoredPosition3D = Vector3.zero;
                handle.transform.localScale = Vector3.one;
                handle.transform.SetAsLastSibling();
                SetFont(handle);
                m_charList.Add(handle);
            }

            m_charList[positionIndex].text = m_number[charNumberIndex];
        }

        /// <summary>
        /// 无视千分位的加单位模式，时间处理的后缀单位设定
        /// </summary>
        /// <param name="unitName"></param>
        /// <param name="positionIndex"></param>
        private void SetUnitName(string unitName, int positionIndex)
        {
            // Grows the slot list exactly as SetCharAt does, but puts the whole unitName string
            // into one element.
            while (m_charList.Count < positionIndex + 1)
            {
                Text handle;
                if (Application.isPlaying)
                {
                    handle = CharTextPoolManager.Request();
                }
                else
                {
                    var go = new GameObject("char");
                    handle = go.AddComponent<Text>();
                }
                handle.raycastTarget = false;
                handle.transform.SetParent(GetHorizontalGroup().transform, true);//注意，文本必须在layout后赋值
                handle.rectTransform.anchoredPosition3D = Vector3.zero;
                handle.transform.localScale = Vector3.one;
                handle.transform.SetAsLastSibling();
                SetFont(handle);
                m_charList.Add(handle);
            }

            m_charList[positionIndex].text = unitName;
        }

        /// <summary>
        /// Applies the component's style to one element, assigning only properties that differ.
        /// Overflow on both axes lets a glyph draw past its rect instead of wrapping or clipping.
        /// </summary>
        private void SetFont(Text text)
        {
            if (text.font != Font)
                text.font = Font;
            if (text.fontStyle != FontStyle)
                text.fontStyle = FontStyle;
            if (text.fontSize != FontSize)
                text.fontSize = FontSize;
            if (text.color != Color)
                text.color = Color;
            if (text.horizontalOverflow != HorizontalWrapMode.Overflow)
                text.horizontalOverflow = HorizontalWrapMode.Overflow;
            if (text.verticalOverflow != VerticalWrapMode.Overflow)
                text.verticalOverflow = VerticalWrapMode.Overflow;
        }

        /// <summary>
        /// Restyles every current slot. The Font, FontStyle, FontSize and Color setters call it;
        /// alignment is not part of it.
        /// </summary>
        private void SetFont()
        {
            foreach (var handle in m_charList)
            {
                SetFont(handle);
            }
        }

        /// <summary>
        /// 目前系统中默认一个字段中
        /// </summary>
        public double NumberValue
        {
            get { return m_numberValue; }
            set
            {
                // Redraws only when the new value differs from the last drawn value by at least
                // one unit of the last decimal place. Because it compares against m_shownValue,
                // small steps add up. With DecPlace 2 and 1.00 drawn, setting 1.004 and 1.008
                // keeps 1.00; then 1.012 redraws. The stored value is always updated.
                if (Math.Abs(value - m_shownValue) >= Math.Pow(10, -DecPlace))
                {
                    OnChanged(value);
                }
                m_numberValue = value;
            }
        }

        public long IntValue
        {
            // The cast truncates toward zero.
            get { return (long)m_numberValue; }
            set
            {
                // Forces whole numbers first. If DecPlace was not 0, that setter redraws the old
                // value itself; a second redraw follows only if the integer part changes.
                DecPlace = 0;
                if (value != (long)m_numberValue)
                {
                    OnChanged(value);
                }
                m_numberValue = value;
            }
        }

        public Font Font
        {
            get { return m_font; }
            set
            {
                // Style setters restyle existing slots only on an actual change; new slots receive
                // the style in SetCharAt.
                var resetFont = (value != m_font);
                m_font = value;
                if (resetFont)
                {
                    SetFont();
                }
            }
        }

        public FontStyle FontStyle
        {
            get { return m_fontStyle; }
            set
            {
                var resetFont = (value != m_fontStyle);
                m_fontStyle = value;
                if (resetFont)
                {
                    SetFont();
                }
            }
        }

        public int FontSize
        {
            get { return m_fontSize; }
            set
            {
                var resetFont = (value != m_fontSize);
                m_fontSize = value;
                if (resetFont)
                {
                    SetFont();
                }
            }
        }

        public TextAnchor Alignment
        {
            get { return m_alignment; }
            set
            {
                // Alignment goes to the layout group; per-Text alignment is only set in Clean.
                var refresh = (value != m_alignment);
                m_alignment = value;
                if (refresh)
                {
                    GetHorizontalGroup().childAlignment = Alignment;
                }
            }
        }

        public NumberFormatType FormatType
        {
            get { return m_formatType; }
            set
            {
                // Like DecPlace, Use64Bit, UnitName and Premark, a change redraws from NumberValue
                // through OnChanged, so a fraction shown by SetDivNum is replaced by the number.
                var refresh = (value != m_formatType);
                m_formatType = value;
                if (refresh)
                {
                    OnChanged(NumberValue);
                }
            }
        }

        public int DecPlace
        {
            get { return m_decPlace; }
            set
            {
                var refresh = (value != m_decPlace);
                m_decPlace = value;
                if (refresh)
                {
                    // For DecPlace 2 this gives 0.005. It is updated before the redraw so the new
                    // precision applies.
                    m_lowestDeviation = Math.Pow(10, -DecPlace) * 0.5f;
                    OnChanged(NumberValue);
                }
            }
        }

        public Color Color
        {
            get { return m_color; }
            set
            {
                var refresh = value != m_color;
                m_color = value;
                if (refresh)
                {
                    SetFont();
                }
            }
        }

        public bool Use64Bit
        {
            get { return m_use64Bit; }
            set
            {
                var refresh = (value != m_use64Bit);
                m_use64Bit = value;
                if (refresh)
                {
                    OnChanged(NumberValue);
                }
            }
        }

        /// <summary>
        /// 展示时附上单位名 tag:0315
        /// </summary>
        public string UnitName
        {
            get { return m_unitName; }
            set
            {
                var refresh = value != m_unitName;
                m_unitName = value;
                if (refresh)
                {
                    OnChanged(NumberValue);
                }
            }
        }

        public TimeFormat DateTimeFormat
        {
            get { return m_dateTimeFormat; }
            set
            {
                // Unlike the other setters this always redraws, even when unchanged. A time format
                // resets the number options through their setters, which may each redraw; the
                // format is stored first, so those redraws already render time.
                m_dateTimeFormat = value;
                if (DateTimeFormat != TimeFormat.None)
                {
                    FormatType = NumberFormatType.None;
                    DecPlace = 0;
                    Use64Bit = true;
                    UnitName = null;
                }
                OnChanged(NumberValue);
            }
        }

        public PreMark Premark
        {
            get { return m_premark; }
            set
            {
                var refresh = (value != m_premark);
                m_premark = value;
                if (refresh)
                {
                    OnChanged(NumberValue);
                }
            }
        }

        //只有被激活时，才需要动态设置
        [UsedImplicitly]
        void OnEnable()
        {
            // Adopts the current children as slots, then redraws what was last shown: the fraction
            // if SetDivNum was last, otherwise NumberValue, which holds seconds for time formats.
            Clean();
            if (m_isDivNumber)
            {
                SetDivNum(m_upNumber, m_downNumber);
            }
            else
            {
                OnChanged(NumberValue);
            }
        }
        /// <summary>
        /// Same steps as OnEnable, exposed publicly for editor code.
        /// </summary>
        public void OnEditorEnable()
        {
            Clean();
            if (m_isDivNumber)
            {
                SetDivNum(m_upNumber, m_downNumber);
            }
            else
            {
                OnChanged(NumberValue);
            }
        }



        /// <summary>
        /// Rebuilds m_charList from the children in sibling order and restyles them centred; every
        /// child must carry a Text. Nothing is created or destroyed here, so surplus children are
        /// trimmed by the next redraw's RecycleUnused.
        /// </summary>
        private void Clean()
        {
            m_charList.Clear();
            var count = transform.childCount;
            for (var i = 0; i < count; i++)
            {
                var trans = transform.GetChild(i);
                var text = trans.GetComponent<Text>();
                text.alignment = TextAnchor.MiddleCenter;
                text.color = m_color;
                text.font = m_font;
                text.fontStyle = m_fontStyle;
                text.fontSize = m_fontSize;
                text.horizontalOverflow = HorizontalWrapMode.Overflow;
                text.verticalOverflow = VerticalWrapMode.Overflow;
                m_charList.Add(text);
            }
        }

        /// <summary>
        /// 特殊处理 - 关联数字
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ext"></param>
        /// <param name="preMark"></param>
        public void SetNumber(long value, string ext = null, PreMark preMark = PreMark.None)
        {
            // Fields are written directly instead of through setters, so only the final OnChanged
            // draws.
            m_use64Bit = true;
            m_unitName = ext;
            m_numberValue = value;

            // 扩展情况时，拆分后需要保留小数点
            if (FormatType != NumberFormatType.WithExt)
                m_decPlace = 0;

            m_premark = preMark;
            OnChanged(m_numberValue);
        }

        /// <summary>
        /// 全部编辑器设定，不走默认设置
        /// </summary>
        /// <param name="value">带小数的实际值</param>
        /// <param name="ext">后缀 - 支持千分位</param>
        /// <param name="decPlace">小数位</param>
        /// <param name="preMark">头部符号</param>
        public void SetNumber(double value, string ext = null, int decPlace = 2, PreMark preMark = PreMark.None)
        {
            m_use64Bit = true;
            m_unitName = ext;
            m_numberValue = value;

            m_decPlace = decPlace;
            // For decPlace 2 the threshold becomes 0.005, so 3.14159 prints as 3.14.
            m_lowestDeviation = Math.Pow(10, -m_decPlace) * 0.5f;

            m_premark = preMark;
            OnChanged(m_numberValue);
        }

        /// <summary>
        /// 设置时间格式
        /// </summary>
        /// <param name="time"></param>
        /// <param name="format"></param>
        public void SetDateTime(DateTime time, TimeFormat format = TimeFormat.DateAndTime)
        {
            m_dateTimeFormat = format;
            // Stores Unix seconds (UTC), so a later redraw from NumberValue goes through
            // OnChangedTime(long) and local time. The immediate draw uses the given DateTime's own
            // fields.
            m_numberValue = (time.ToUniversalTime() - m_zeroDate).TotalSeconds;    // UTC时间戳为1970/1/1起的秒数
            OnChangedTime(time);
        }

        public void SetDateTime(TimeSpan time, TimeFormat format = TimeFormat.TimeSpan)
        {
            m_dateTimeFormat = format;
            // Stores total seconds. When the format carries the TimeSpan bit, later redraws from
            // NumberValue repeat the duration.
            m_numberValue = time.TotalSeconds;
            OnChangedTime(time);
        }

        /// <summary>
        /// 设置分数
        /// </summary>
        /// <param name="upNum"></param>
        /// <param name="downNum"></param>
        public void SetDivNum(int upNum, int downNum)
        {
            OnSetDivNumber(upNum, downNum);
        }

    }
}
