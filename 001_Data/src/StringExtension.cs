/*
 * Adds extension helpers that split strings into parts or ints and wrap string.Format. The split
 * helpers return empty results for null or empty input.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 字符串扩展
/// </summary>
public static class StringExtension
{
    public static bool isNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static string[] split(this string str, char separator)
    {
        if (string.IsNullOrEmpty(str))
        {
            return new string[0];
        }
        // Empty parts between separators are kept here; for example "1++2" gives "1", "" and "2".
        return str.Split(separator);
    }

    public static int[] splitToIntArray(this string str, char separator)
    {
        string[] parts = split(str, separator);
        List<int> list = new List<int>();
        foreach (string part in parts)
        {
            // Blank parts are skipped, but a part that is not a number makes Convert.ToInt32 throw
            // a FormatException.
            if (part.Trim().Length > 0)
            {
                list.Add(Convert.ToInt32(part.Trim()));
            }
        }
        return list.ToArray();
    }

    public static List<int> splitStringToIntList(this string str, char separator = '+')
    {
        // Uses '+' as the default separator; for example "3+ 4+" gives [3, 4].
        return new List<int>(splitToIntArray(str, separator));
    }

    public static string format(this string str, params object[] args)
    {
        return string.Format(str, args);
    }

    /// <summary>
    /// 格式化语言表文本，参数与文本不符时记下语言 id
    /// </summary>
    public static string format(this string str, int languageId, params object[] args)
    {
        // An int first argument binds to this overload. For example, "{0}".format(7) uses 7 as the
        // language id and passes no format arguments, so it reaches the catch and returns "{0}".
        try
        {
            return string.Format(str, args);
        }
        catch (FormatException)
        {
            UnityEngine.Debug.LogError("language format error, id = " + languageId);
            // Returns the text with its placeholders intact, so something is still shown.
            return str;
        }
    }
}
