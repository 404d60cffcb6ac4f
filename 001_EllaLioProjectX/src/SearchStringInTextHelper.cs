/*
 * Finds every occurrence of a pattern in a text with the Boyer-Moore algorithm and writes each
 * match's start index into a caller-supplied list. StartSearch builds the bad-character table in a
 * static dictionary and the good-suffix shifts in a local array, then slides the pattern along the
 * text, comparing from right to left. The case flag and the table are static, shared by all calls
 * and reset at the start of each call.
 */
using System;
using System.Collections.Generic;

public class SearchStringInTextHelper
{
    private static readonly Dictionary<char, int> m_badBadCharDict = new Dictionary<char, int>();
    private static bool m_inogreCase = false;
    /// <summary>
    /// 利用BM算法进行字符串匹配 
    /// </summary>
    /// <param name="pattern">被搜索字符串</param>
    /// <param name="text">源字符串</param>
    /// <param name="list"></param>
    /// <param name="ingoreCase"></param>
    public static void StartSearch(string pattern, string text, List<int> list, bool ingoreCase = false)
    {
        list.Clear();
        m_inogreCase = ingoreCase;
        int patLength = pattern.Length; // 被搜搜字符串长度
        int strLength = text.Length;    // 源字符串长度

        m_badBadCharDict.Clear();
        int[] bmGs = new int[patLength];

        PreBadChar(pattern, patLength);
        PreGoodChar(pattern, patLength, bmGs);

        int count = 0;
        int j = 0;
        int offset = 0;
        // A pattern longer than the text skips the loop and leaves list empty.
        while (count <= (strLength - patLength))
        {
            for (j = patLength - 1; j >= 0 && ToUpper(pattern[j]) == ToUpper(text[j + count]); j--)
            {
                offset++;            
            }

            if (j < 0)
            {
                list.Add(count);
                // After a match the shift is bmGs[0], so overlapping matches are found. For
                // pattern "abcab", bmGs is [3,3,3,5,1], and text "abcabcab" reports 0 and 3.
                count += bmGs[0];
            }
            else
            {                                   
                // On a mismatch at j, the shift is the larger of the good-suffix shift and the
                // bad-character shift. The latter works out to j minus the rightmost position of
                // the text char in the pattern, ignoring the pattern's last char, which gives j+1
                // when the char is absent.
                count += Math.Max(bmGs[j],  GetBadChar(ToUpper(text[j+count]), patLength) - patLength + 1 + j);               
            }
        }
    }

    // 预处理——坏字符  模式串中某个字符跟“坏字符”不匹配时，我们总可以将模式串往后多滑动几位
    private static void PreBadChar(string pattern, int patLength)
    {
        for (var i = patLength - 2; i >= 0; i--)
        {
            var keyChar = ToUpper(pattern[i]);
            if (!m_badBadCharDict.ContainsKey(keyChar))
            {
                // Scanning right to left and keeping the first entry keeps each char's rightmost
                // position. For "abcab" this records a→1, c→2 and b→3.
                m_badBadCharDict.Add(keyChar, patLength - i - 1);
            }           
        }
    }
    private static char ToUpper(char keyChar)
    {
        // Only ASCII a-z is folded, and only when ignoring case; every other character compares
        // exactly.
        if (keyChar >= 'a' && keyChar <= 'z')
        {
            keyChar = m_inogreCase == true ? Char.ToUpper(keyChar) : keyChar;
        }

        return keyChar;
    }
    // 预处理——好后缀
    private static void PreGoodChar(string pattern, int patLength, int[] bmGs)
    {
        //特殊后缀数组 suffix[k]=r,那么p[r…(m-1)] 为 p 的一个特殊后缀子串，或者 p[(r+1)…(m-1)] 为 p 的一个特殊后缀子串
        int[] suffix = new int[patLength];  
        GetSuffix(pattern, patLength, suffix);
        int k;
        for (k = 0; k < patLength; k++)
        {
            bmGs[k] = patLength;
        }
        int j = 0;
        for (k = patLength - 1; k >= 0; k--)
        {
            // suffix[k]==k+1 means pattern[0..k] is also a suffix. Mismatch positions left of
            // m-1-k can then shift just far enough to line that prefix up.
            if (suffix[k] == k + 1)
            {
                for (; j < patLength - 1 - k; ++j)
                {
                    if (bmGs[j] == patLength)
                    {                      
                        bmGs[j] = (patLength - 1 - k);
                    }
                }
            }
        }
        for (k = 0; k < patLength - 1; k++)
        {            
            // Later k overwrite earlier ones, so the rightmost recurrence of each suffix wins. For
            // "abcab" this sets bmGs[2]=3 and bmGs[4]=1.
            bmGs[patLength - 1 - suffix[k]] = (patLength - 1 - k);
        }
    }
    private static void GetSuffix(string pattern, int patLength, int[] suffix)
    {
        suffix[patLength - 1] = patLength;
        for (var i = patLength - 2; i >= 0; i--)
        {
            int j;
            for (j = i; j >= 0 && ToUpper(pattern[j]) == ToUpper(pattern[patLength - 1 - i + j]); j--)
            {
            }
            // suffix[i] is the length of the longest substring ending at i that is also a suffix
            // of the pattern; for "abcab" it is [0,2,0,0,5].
            suffix[i] = i - j;
        }
    }

    private static int GetBadChar(char c, int m)
    {
        if (m_badBadCharDict.ContainsKey(ToUpper(c)))
        {
            return m_badBadCharDict[c];
        }

        return m;
    }
}
