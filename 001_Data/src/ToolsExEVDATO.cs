/*
 * Helpers for tinting UI images grey, hashing downloaded bytes and decoding UTF-8 text. Each
 * static method stands alone, and they share only the grey colour constant.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 下载校验、文本解码、图片置灰
/// </summary>
public class ToolsExEVDATO
{
    static readonly Color greyColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    public static void ImageGreyToggle(Image image, bool isGrey)
    {
        if (image == null)
        {
            return;
        }
        Color color = isGrey ? greyColor : Color.white;
        // Only RGB switches between grey and white; the image's current alpha is kept, so a faded
        // image stays faded.
        color.a = image.color.a;
        image.color = color;
    }

    /// <summary>
    /// 小写十六进制的 MD5
    /// </summary>
    public static string getMd5(byte[] data)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(data);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                // Each byte becomes two lowercase hex digits, so the 16-byte MD5 gives a
                // 32-character string.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// UTF-8 文本（去掉 BOM）
    /// </summary>
    public static string wwwBytesToString(byte[] data)
    {
        // Skips a leading UTF-8 byte order mark. Arrays shorter than 3 bytes start at 0, and an
        // empty array yields an empty string.
        int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
        return Encoding.UTF8.GetString(data, start, data.Length - start);
    }
}
