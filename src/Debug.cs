/*
 * Provides colour-tagged logging switched by static flags. WLog joins every argument's text with
 * "+_+" inside Unity rich-text colour tags, taking the colour from the first argument when it is a
 * ColorDebug and white otherwise; WLogError and WLogWarning join the same way without colour. Each
 * is silenced by its own Allow flag, and a null or empty argument list logs nothing.
 */
using UnityEngine;

/// <summary>
/// 颜色枚举
/// </summary>
public enum ColorDebug
{
    红,
    橙,
    黄,
    绿,
    蓝,
    紫,
    灰,
    白
}
/// <summary>
/// 自定义Debug
/// </summary>
public class WDebug : MonoBehaviour {

    public static bool AllowLog = true;
    public static bool AllowLogError = true;
    public static bool AllowLogWarning = true;

    /// <summary>
    /// 输出
    /// </summary>
    /// <param name="message">信息和颜色</param>
    public static void WLog(params object[] message) {
        // A leading colour argument is still printed as the first piece, as the enum member's
        // name.
        ColorDebug Color = message != null && message.Length > 0 && message[0] is ColorDebug ? (ColorDebug)message[0] : ColorDebug.白;
        if (!AllowLog) {
            return;
        }

        if (message == null || message.Length == 0) {
        } else {
            string logStr = string.Empty;
            for (int i = 0; i < message.Length; i++) {
                // Each step wraps everything so far in a new tag pair: ("a","b") gives
                // <color=white><color=white>a</color>+_+b</color>; a null element throws
                // NullReferenceException.
                logStr = logStr == string.Empty ? "<color=" + GetColorStr(Color) + ">" + message[i].ToString() + "</color>" : "<color=" + GetColorStr(Color) + ">" + logStr + "+_+" + message[i].ToString() + "</color>";
            }

            Debug.Log(logStr);
        }
    }

    public static void WLogError(params object[] errorMessage) {
        if (!AllowLogError) {
            return;
        }

        if (errorMessage != null && errorMessage.Length != 0) {
            string logStr = string.Empty;
            for (int i = 0; i < errorMessage.Length; i++) {
                // An element whose text is empty leaves logStr empty, so the next element starts
                // the string without a separator.
                logStr = logStr == string.Empty ? errorMessage[i].ToString() : logStr + "+_+" + errorMessage[i].ToString();
            }
            Debug.LogError(logStr);
        }
    }

    public static void WLogWarning(params object[] warningMessage) {
        if (!AllowLogWarning) {
            return;
        }

        if (warningMessage != null && warningMessage.Length != 0) {
            string logStr = string.Empty;
            for (int i = 0; i < warningMessage.Length; i++) {
                logStr = logStr == string.Empty ? warningMessage[i].ToString() : logStr + "+_+" + warningMessage[i].ToString();
            }
            Debug.LogWarning(logStr);
        }
    }
    /// <summary>
    /// 颜色名转字符串
    /// </summary>
    /// <param name="colorName">颜色名</param>
    /// <returns></returns>
    private static string GetColorStr(ColorDebug colorName) {
        // Every member maps to a rich-text colour name; a value cast from outside the enum returns
        // an empty string.
        string Colors = string.Empty;
        switch (colorName) {
            case ColorDebug.白:
                Colors = "white";
                break;
            case ColorDebug.红:
                Colors = "red";
                break;
            case ColorDebug.橙:
                Colors = "orange";
                break;
            case ColorDebug.黄:
                Colors = "yellow";
                break;
            case ColorDebug.绿:
                Colors = "green";
                break;
            case ColorDebug.蓝:
                Colors = "blue";
                break;
            case ColorDebug.紫:
                Colors = "purple";
                break;
            case ColorDebug.灰:
                Colors = "grey";
                break;
        }

        return Colors;
    }
}
