/*
 * Validates and post-processes user-typed text against config-driven rules. CheckInputStringValid
 * reads bits from checkFlag and runs the sensitive-word, illegal-character, character-range and
 * length checks in that fixed order, then an optional regex and an optional predicate, and returns
 * the first non-Ok result. The range and length checks draw on ConfigDataLoader tables: input-type
 * info lists char-range ids, and language info maps ranges to a per-character length weight.
 * Weights found in a language range are cached in a static dictionary shared by every call.
 */
using EllaLio.SensitiveWords;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EllaLio.ConfigData;
using EllaLio.InvalidCharacterFilter;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime
{
    public class InputStringValidCheckHelper
    {
        /// <summary>
        /// 检测输入字符串是否合法
        /// </summary>
        /// <param name="inputString">输入字符串</param>
        /// <param name="lengthLimit">允许的字符串长度上限</param>
        /// <param name="checkFlag">输入字符串合法检测 Flag</param>
        /// <param name="validString">如果因为字符串长度检测失败，返回截取掉超出长度后的字符串</param>
        /// <param name="inputType">输入框类型</param>
        /// <param name="customRegex">自定义的正则表达式</param>
        /// <param name="customRule">自定义规则</param>
        /// <returns></returns>
        public static InputStringCheckResult CheckInputStringValid(string inputString, int lengthLimit,
            InputStringCheckFlag checkFlag, out string validString,
            InputType inputType = InputType.InputType_Invalid,
            Regex customRegex = null, Boo.Lang.Function<string, bool> customRule = null)
        {
            
            // validString starts as the full input and is replaced only when the length check
            // fails, so every other outcome hands back the untouched text.
            validString = inputString;
            // Null and empty input return Empty before any flag is read, so an empty string is
            // never Ok, even with no flags set.
            if (string.IsNullOrEmpty(inputString))
            {
                return InputStringCheckResult.Empty;
            }

            var ret = InputStringCheckResult.Ok;

            // This is passed as isOnlyCheck below; because it is false, a too-long input always
            // yields a truncated validString.
            bool isCheckCharLengthByByteLength = false;
            bool isCheckLength = (checkFlag & InputStringCheckFlag.CheckLength) != 0;
            bool isCheckSensitiveWord = (checkFlag & InputStringCheckFlag.CheckSensitiveWord) != 0;
            bool isCheckCharacterRange = (checkFlag & InputStringCheckFlag.CheckRange) != 0;
            bool isCheckCharacterLegal = (checkFlag & InputStringCheckFlag.CheckIllegal) != 0;

            //检查脏话
            if (isCheckSensitiveWord)
            {
                ret = CheckInputStringSensitiveWord(inputString);
                if (ret != InputStringCheckResult.Ok)
                {
                    return ret;
                }
            }

            //检查非法字符
            if (isCheckCharacterLegal)
            {
                ret = CheckInputStringIllegal(inputString);
                if (ret != InputStringCheckResult.Ok)
                {
                    return ret;
                }
            }

            //检查字符范围
            if (isCheckCharacterRange && inputType != InputType.InputType_Invalid)
            {
                // The range check runs only when its flag is set and an input type is given. An
                // input type whose config lists no ranges skips the check rather than rejecting
                // every character.
                var configDataInputTypeInfo =
                    ConfigDataLoader.GetConfigDataInputTypeInfo((int) inputType);
                if (configDataInputTypeInfo.CharRangeList.Count != 0)
                {
                    ret = CheckInputStringCharRange(inputString, configDataInputTypeInfo.CharRangeList);
                    if (ret != InputStringCheckResult.Ok)
                    {
                        return ret;
                    }
                }
            }
            
            //检查字符串长度
            if (isCheckLength)
            {
                // Length is checked after the content checks. A too-long string that contains a
                // sensitive word therefore reports SensitiveWord, and validString keeps the full
                // text.
                ret = CheckInputStringLength(inputString, lengthLimit, isCheckCharLengthByByteLength, out validString);
                if (ret != InputStringCheckResult.Ok)
                {
                    return ret;
                }
            }


            //检查自定义格式
            if (customRegex != null && !customRegex.IsMatch(inputString))
            {
                // The regex and the custom rule run whenever they are supplied, whatever checkFlag
                // says, and they test the full input rather than a truncated one.
                return InputStringCheckResult.InValidRegex;
            }

            //检查自定义规则
            if (customRule != null && !customRule.Invoke(inputString))
            {
                return InputStringCheckResult.CustomFunctionCheckFail;
            }

            return ret;
        }

        /// <summary>
        /// Returns the text either cut to lengthLimit or with sensitive words masked by '*', never
        /// both: an over-long input comes back truncated and skips masking. A lengthLimit of 0 or
        /// less turns off the length step.
        /// </summary>
        public static string PostProcessInputText(string rawText, int lengthLimit, bool replaceSensitive)
        {
            if (string.IsNullOrEmpty(rawText))
            {
                return rawText;
            }

            var result = rawText;
            
            if (lengthLimit > 0)
            {
                var lengthCheckResult = CheckInputStringLength(rawText, lengthLimit, false, out result);
                if (lengthCheckResult != InputStringCheckResult.Ok)
                {
                    return result;
                }
            }
            
            if (replaceSensitive)
            {
               // Masking reads rawText, which here still equals result, because result differs
               // only after the early return above.
               result = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(rawText, '*'); 
            }
            
            return result;
        }

        #region 字符串敏感字检测

        /// <summary>
        /// 字符串长度检测
        /// </summary>
        /// <param name="inputString">输入字符串</param>
        /// <param name="lengthLimit">允许的字符串长度上限</param>
        /// <param name="isOnlyCheck">是否只检查字符串正确性（字符串超长后，不返回截取后的字符串）</param>
        /// <param name="validString">如果因为字符串长度检测失败，返回截取掉超出长度后的字符串</param>
        /// <returns></returns>
        public static InputStringCheckResult CheckInputStringLength(string inputString, int lengthLimit, bool isOnlyCheck,
            out string validString)
        {
            // Each char adds its language weight from GetSingleCharCheckLength to a float total,
            // and length counts the chars accepted before the total first exceeds lengthLimit.
            // Example: with a limit of 4 and every char weighing 2, "ABC" gives totals 2, 4 and 6.
            // The third exceeds 4, so length is 2 and validString is "AB". A total exactly equal
            // to the limit is still Ok.
            validString = inputString;

            int length = 0;

            float checkLength = 0f;

            foreach (var cahr in inputString)
            {
                checkLength += GetSingleCharCheckLength(cahr);
                if (checkLength > lengthLimit)
                {
                    break;
                }

                length++;
            }
            if (checkLength > lengthLimit)
            {
                // With isOnlyCheck true the caller gets only LengthError, and validString keeps
                // the full input.
                if (!isOnlyCheck)
                {
                    validString = inputString.Substring(0, length);
                }
                return InputStringCheckResult.LengthError;
            }

            return InputStringCheckResult.Ok;
        }

        /// <summary>
        /// 检测是否是敏感字
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static InputStringCheckResult CheckInputStringSensitiveWord(string inputString)
        {
            if (SensitiveWords.SensitiveWords.IsSensitiveWord(inputString))
            {
                return InputStringCheckResult.SensitiveWord;
            }

            return InputStringCheckResult.Ok;
        }

        /// <summary>
        /// 检测是否存在非法字符
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static InputStringCheckResult CheckInputStringIllegal(string inputString)
        {
            if (!InvalidCharacterFilterBase.Instance.CharacterValidCheck(inputString))
            {
                return InputStringCheckResult.CharacterIllegal;
            }

            return InputStringCheckResult.Ok;
        }

        public static InputStringCheckResult CheckInputStringCharRange(string inputString, List<int> validRangeIdList)
        {
            // Range ids with no config row are dropped. If none remain, every non-empty input
            // fails, because no char can match.
            var validCharRangeInfoList = new List<ConfigDataCharRangeInfo>();
            foreach (var rangeId in validRangeIdList)
            {
                var configInfo = ConfigDataLoader.GetConfigDataCharRangeInfo(rangeId);
                if (configInfo != null)
                {
                    validCharRangeInfoList.Add(configInfo);
                }
            }

            // charSet holds chars already accepted in this call, so a repeated character scans the
            // ranges only once.
            HashSet<char> charSet = new HashSet<char>();
            foreach (var sigChar in inputString)
            {
                if (charSet.Contains(sigChar))
                {
                    continue;
                }
                
                bool match = false;
                foreach (var charRangInfo in validCharRangeInfoList)
                {
                    // Only the first character of StartChar and of EndChar is compared, and both
                    // bounds are inclusive. A range from "a" to "z" accepts 'a' and 'z' but
                    // rejects '{'.
                    if (sigChar >= charRangInfo.StartChar[0] && sigChar <= charRangInfo.EndChar[0])
                    {
                        match = true;
                        break;
                    }
                }

                if (match)
                {
                    charSet.Add(sigChar);
                }
                else
                {
                    // The first char outside every range ends the scan, and later chars are not
                    // examined.
                    return  InputStringCheckResult.CharacterIllegal;
                }
            }

            return InputStringCheckResult.Ok;

        }
        #endregion

        /// <summary>
        /// Char-to-weight cache filled by GetSingleCharCheckLength. It is static and is never
        /// cleared in this class.
        /// </summary>
        private static Dictionary<char, float> m_char2LengthDict=new Dictionary<char, float>();

        private static float GetSingleCharCheckLength(char singleChar)
        {
            if (m_char2LengthDict.TryGetValue(singleChar, out var result))
            {
                return result;
            }

            // On a cache miss, language infos are scanned in the dictionary's enumeration order,
            // and the first language whose range covers the char supplies the weight, so
            // overlapping ranges resolve to whichever language comes first.
            var allLanguageInfos = ConfigDataLoader.GetAllConfigDataLanguageInfo();

            foreach (var keyValue in allLanguageInfos)
            {
                foreach (var charInfoId in keyValue.Value.CharRangeList)
                {
                    var charInfo = ConfigDataLoader.GetConfigDataCharRangeInfo(charInfoId);
                    if (singleChar >= charInfo.StartChar[0] && singleChar <= charInfo.EndChar[0])
                    {
                        m_char2LengthDict[singleChar] = keyValue.Value.CharLengthRatio;
                        return keyValue.Value.CharLengthRatio;
                    }
                }
            }

            // A char in no language range gets the ratio of language info 1. This fallback is not
            // cached, so such chars rescan every language on each call.
            return ConfigDataLoader.GetConfigDataLanguageInfo(1).CharLengthRatio;
        }
    }
}
