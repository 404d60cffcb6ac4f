/*
 * Turns numbers into display strings for UI text. Each public GetDigitFormatResult overload takes
 * a DigitFormatType and one of eight numeric types. Abbreviation goes to one shared
 * AbbreviationExecutor, which shortens the number to a K, M or B suffix with at most one decimal.
 * Other types format the number directly. NumberWithZeroPrecision is handled only by the long and
 * ulong overloads; the other overloads treat it like None. The values are passed by ref but are
 * only read, never assigned, anywhere in this code.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    public class DigitFormatUtil
    {
        /// <summary>
        /// Picks the branch taken in GetDigitFormatResult; None, and any value an overload does not
        /// check for, falls through to a plain ToString call.
        /// </summary>
        public enum DigitFormatType :int
        {
            None = 0,
            Abbreviation = 1, // 0.9K 0.9M 0.9B (length: 4)
            /// <summary>
            /// Grouped digits with no decimals through the "N0" format, using the current culture's
            /// group separator, e.g. 1234567 gives 1,234,567.
            /// </summary>
            NumberWithZeroPrecision = 2, 
        }

        /// <summary>
        /// Backing field for the executor; it stays null until AbbreviationExecutorInstance is
        /// first read.
        /// </summary>
        private static AbbreviationExecutor m_abbreviationExecutor;

        /// <summary>
        /// Creates the executor on first access and returns that same instance on every later call.
        /// It keeps no per-call state, only constant suffixes, so all overloads can share it.
        /// </summary>
        private static AbbreviationExecutor AbbreviationExecutorInstance
        {
            get
            {
                if (m_abbreviationExecutor == null)
                {
                    m_abbreviationExecutor = new AbbreviationExecutor();
                }
                return m_abbreviationExecutor;
            }
        }
        
        /// <summary>
        /// For int, only Abbreviation changes the output; None and NumberWithZeroPrecision both
        /// return sourceValue.ToString(), so 1234567 stays 1234567.
        /// </summary>
        public static string GetDigitFormatResult(DigitFormatType type, ref int sourceValue)
        {
            if (type == DigitFormatType.Abbreviation)
                return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);
            return sourceValue.ToString();
        }

        public static string GetDigitFormatResult(DigitFormatType type, ref uint sourceValue)
        {
            if (type == DigitFormatType.Abbreviation)
                return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);

            return sourceValue.ToString();
        }

        public static string GetDigitFormatResult(DigitFormatType type, ref short sourceValue)
        {
            if (type == DigitFormatType.Abbreviation)
                return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);

            return sourceValue.ToString();
        }

        public static string GetDigitFormatResult(DigitFormatType type, ref ushort sourceValue)
        {
            if (type == DigitFormatType.Abbreviation)
                return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);
            return sourceValue.ToString();
        }

        /// <summary>
        /// The long and ulong overloads add the N0 branch. The same value 1234567 gives 1.2M under
        /// Abbreviation, 1,234,567 under NumberWithZeroPrecision, and 1234567 otherwise.
        /// </summary>
        public static string GetDigitFormatResult(DigitFormatType type, ref long sourceValue)
        {
            switch (type)
            {
                case DigitFormatType.Abbreviation:
                    return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);
                case DigitFormatType.NumberWithZeroPrecision:
                    return sourceValue.ToString("N0");
                default:
                    return sourceValue.ToString();
            }
        }

        public static string GetDigitFormatResult(DigitFormatType type, ref ulong sourceValue)
        {
            switch (type)
            {
                case DigitFormatType.Abbreviation:
                    return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);
                case DigitFormatType.NumberWithZeroPrecision:
                    return sourceValue.ToString("N0");
                default:
                    return sourceValue.ToString();
            }
        }

        /// <summary>
        /// Outside Abbreviation, float and double use "0.#", which keeps at most one decimal and
        /// drops a trailing zero: 3.14f gives 3.1 and 2.0f gives 2.
        /// </summary>
        public static string GetDigitFormatResult(DigitFormatType type, ref float sourceValue)
        {
            if (type == DigitFormatType.Abbreviation)
                return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);
            return sourceValue.ToString("0.#");
        }

        public static string GetDigitFormatResult(DigitFormatType type, ref double sourceValue)
        {
            if (type == DigitFormatType.Abbreviation)
                return AbbreviationExecutorInstance.ExecuteDigitFormat(ref sourceValue);
            return sourceValue.ToString("0.#");
        }

        /// <summary>
        /// Declares one ExecuteDigitFormat per supported numeric type, so a formatting strategy
        /// must cover all eight, plus GetDigitFormatType to report which DigitFormatType it
        /// implements.
        /// </summary>
        private abstract class DigitFormatExecutor
        {
            public abstract string ExecuteDigitFormat(ref int sourceValue);
            public abstract string ExecuteDigitFormat(ref uint sourceValue);
            public abstract string ExecuteDigitFormat(ref short sourceValue);
            public abstract string ExecuteDigitFormat(ref ushort sourceValue);
            public abstract string ExecuteDigitFormat(ref long sourceValue);
            public abstract string ExecuteDigitFormat(ref ulong sourceValue);
            public abstract string ExecuteDigitFormat(ref float sourceValue);
            public abstract string ExecuteDigitFormat(ref double sourceValue);
            public abstract DigitFormatType GetDigitFormatType();
        }

        /// <summary>
        /// Formats by magnitude band: below 1000 the number is printed as is, below one million it
        /// is divided by 1000 with K, below one billion by a million with M, otherwise by a billion
        /// with B. No suffix exists beyond B, so for very large values the number before B grows
        /// past three digits.
        /// </summary>
        private class AbbreviationExecutor : DigitFormatExecutor
        {
            private const string m_postfixK = "K";
            private const string m_postfixM = "M";
            private const string m_postfixB = "B";
            
            public override string ExecuteDigitFormat(ref short sourceValue)
            {
                // short and ushort never reach one million (their maxima are 32767 and 65535), so
                // only the K branch exists, and the math is done in float rather than double.
                // Negative short values go to ToString.
                if (sourceValue >= 1000)
                {
                    float value = sourceValue / 1000f - 0.05f;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                return sourceValue.ToString();
            }

            public override string ExecuteDigitFormat(ref ushort sourceValue)
            {
                if (sourceValue >= 1000)
                {
                    float value = sourceValue / 1000f - 0.05f;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                return sourceValue.ToString();
            }

            public override string ExecuteDigitFormat(ref int sourceValue)
            {
                // Every negative value is below 1000, so negatives always print in full with no
                // suffix, e.g. -5000 gives -5000.
                if (sourceValue < 1000)
                {
                    return sourceValue.ToString();
                }
                else if (sourceValue < 1000000)
                {
                    // Subtracting 0.05 before the one-decimal "0.#" format makes its rounding act
                    // roughly like truncation, so a value does not show a tenth it has not
                    // reached: 1999 gives 1.999 - 0.05 = 1.949, shown as 1.9K rather than 2K.
                    double value = (double)sourceValue/1000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                else if (sourceValue < 1000000000)
                {
                    // Same scheme in millions: 2349000 gives 2.349 - 0.05 = 2.299, shown as 2.3M.
                    double value = (double)sourceValue/1000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixM);
                }
                else
                {
                    // The int maximum 2147483647 gives 2.147... - 0.05 ≈ 2.097, shown as 2.1B.
                    double value = (double)sourceValue/1000000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixB);
                }
            }

            /// <summary>
            /// Same bands as the int overload. uint has no negatives, and its maximum 4294967295
            /// lands in the B band as 4.2B.
            /// </summary>
            public override string ExecuteDigitFormat(ref uint sourceValue)
            {
                if (sourceValue < 1000)
                {
                    return sourceValue.ToString();
                }
                else if (sourceValue < 1000000)
                {
                    double value = (double)sourceValue/1000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                else if (sourceValue < 1000000000)
                {
                    double value = (double)sourceValue/1000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixM);
                }
                else
                {
                    double value = (double)sourceValue/1000000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixB);
                }
            }

            public override string ExecuteDigitFormat(ref long sourceValue)
            {
                if (sourceValue < 1000)
                {
                    return sourceValue.ToString();
                }
                else if (sourceValue < 1000000)
                {
                    double value = (double)sourceValue/1000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                else if (sourceValue < 1000000000)
                {
                    double value = (double)sourceValue/1000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixM);
                }
                else
                {
                    double value = (double)sourceValue/1000000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixB);
                }
            }

            public override string ExecuteDigitFormat(ref ulong sourceValue)
            {
                if (sourceValue < 1000)
                {
                    return sourceValue.ToString();
                }
                else if (sourceValue < 1000000)
                {
                    double value = (double)sourceValue/1000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                else if (sourceValue < 1000000000)
                {
                    double value = (double)sourceValue/1000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixM);
                }
                else
                {
                    double value = (double)sourceValue/1000000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixB);
                }
            }

            public override string ExecuteDigitFormat(ref float sourceValue)
            {
                if (sourceValue < 1000)
                {
                    // Below 1000 a float uses its default ToString, not "0.#", so 12.345f keeps
                    // all its decimals here, while the non-abbreviated path in
                    // GetDigitFormatResult would show 12.3.
                    return sourceValue.ToString();
                }
                else if (sourceValue < 1000000)
                {
                    double value = (double)sourceValue/1000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                else if (sourceValue < 1000000000)
                {
                    double value = (double)sourceValue/1000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixM);
                }
                else
                {
                    double value = sourceValue/1000000000f - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixB);
                }
            }

            public override string ExecuteDigitFormat(ref double sourceValue)
            {
                if (sourceValue < 1000)
                {
                    return sourceValue.ToString();
                }
                else if (sourceValue < 1000000)
                {
                    double value = (double)sourceValue/1000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixK);
                }
                else if (sourceValue < 1000000000)
                {
                    double value = (double)sourceValue/1000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixM);
                }
                else
                {
                    double value = (double)sourceValue/1000000000 - 0.05;
                    return string.Format("{0:0.#}{1}", value, m_postfixB);
                }
            }

            /// <summary>
            /// Reports Abbreviation, the type that GetDigitFormatResult sends to this executor.
            /// </summary>
            public override DigitFormatType GetDigitFormatType()
            {
                return DigitFormatType.Abbreviation;
            }
        }
    }
}
