/*
 * Turns a millisecond duration into a colon-joined clock string whose fields follow the
 * dash-separated tokens of format, with each field padded to two digits.
 */
using System.Text;

/// <summary>
/// 字符串工具
/// </summary>
public class StringUtils
{
    /// <summary>
    /// 毫秒数按格式转为时间串，"HH-MM-SS" 得 时:分:秒，"HH-MM" 得 时:分
    /// </summary>
    public static string NumberTimeFormat(long milliseconds, string format)
    {
        // A negative duration is shown as all zeros.
        if (milliseconds < 0)
        {
            milliseconds = 0;
        }
        long totalSeconds = milliseconds / 1000;
        // Hours are not wrapped at 24, so 90,000,000 ms gives 25 hours and "HH-MM" yields "25:00".
        long hours = totalSeconds / 3600;
        long minutes = totalSeconds % 3600 / 60;
        long seconds = totalSeconds % 60;
        StringBuilder sb = new StringBuilder();
        foreach (string part in format.Split('-'))
        {
            if (sb.Length > 0)
            {
                sb.Append(':');
            }
            switch (part)
            {
                case "HH":
                    sb.Append(hours.ToString("00"));
                    break;
                case "MM":
                    sb.Append(minutes.ToString("00"));
                    break;
                case "SS":
                    sb.Append(seconds.ToString("00"));
                    break;
            }
        }
        return sb.ToString();
    }
}
