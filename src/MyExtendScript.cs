/*
 * Stateless extension helpers used across the game. They cover chainable logging that returns its
 * input, parsing and joining separator-delimited number lists from table data, fitting UI Image
 * sprites into a box while keeping aspect, and small text, color, strike-through and rounding
 * helpers. ToIntArray and ArrayToString undo each other for a given separator, and
 * VideoPlayManager uses that pair to save and reload its counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class MyExtendScript
{
    #region DEBUG方法拓展
    /// <summary>
    /// 打印当前值
    /// </summary>
    /// <param name="t">待打印的值</param>
    /// <param name="addStr">附加文本</param>
    public static T ADebug<T>(this T t, string addStr = "")
    {
        // Returns t unchanged so the call can sit inside an expression; string concatenation turns
        // a null t into empty text, so only addStr is logged.
        Debug.Log(t + addStr);
        return t;
    }
    /// <summary>
    /// 打印错误值
    /// </summary>
    /// <param name="t">待打印的值</param>
    public static T ADebugError<T>(this T t)
    {
        Debug.LogError(t);
        return t;
    }
    #endregion
    #region 类型转换方法拓展

    /// <summary>
    /// string 转换为 int
    /// </summary>
    /// <param name="str">该string</param>
    /// <returns>返回值int</returns>
    public static int AStringToInt(this string str)
    {
        // int.Parse throws on null, on empty text, and on anything that is not a whole number in
        // range.
        return int.Parse(str);
    }
    /// <summary>
    /// 等比例的设置图片大小
    /// </summary>
    /// <param name="image">节点</param>
    /// <param name="sprite">图片</param>
    /// <param name="sizeDelta">宽高限定范围</param>
    public static Image SetSprite(this Image image, Sprite sprite, Vector2? sizeDelta = null, bool forceTo = false)
    {
        image.sprite = sprite;
        // SetNativeSize first resets sizeDelta to the sprite's own pixel size, and both branches
        // below scale from that size.
        image.SetNativeSize();
        if (sizeDelta != null)
        {
            // With forceTo, a sprite smaller than the box on both axes is enlarged by the smaller
            // of the two ratios, keeping its aspect: 50x20 in a 100x100 box gives ratios 2 and 5,
            // so it becomes 100x40.
            if (forceTo && image.rectTransform.sizeDelta.x < sizeDelta.Value.x && image.rectTransform.sizeDelta.y < sizeDelta.Value.y)
            {
                float x;
                float y;
                x = image.rectTransform.sizeDelta.x;
                y = image.rectTransform.sizeDelta.y;
                if (sizeDelta.Value.x / x > sizeDelta.Value.y / y)
                {
                    x = x * sizeDelta.Value.y / y;
                    y = sizeDelta.Value.y;
                }
                else
                {
                    y = y * sizeDelta.Value.x / x;
                    x = sizeDelta.Value.x;
                }
                image.rectTransform.sizeDelta = new Vector2(x, y);
            }
            else if (image.rectTransform.sizeDelta.x > sizeDelta.Value.x || image.rectTransform.sizeDelta.y > sizeDelta.Value.y)
            {
                float x;
                float y;
                x = image.rectTransform.sizeDelta.x;
                y = image.rectTransform.sizeDelta.y;
                if (x * sizeDelta.Value.y > y * sizeDelta.Value.x)
                {
                    y = y * sizeDelta.Value.x / x;
                    x = sizeDelta.Value.x;
                }
                else
                {
                    x = x * sizeDelta.Value.y / y;
                    y = sizeDelta.Value.y;
                }
                image.rectTransform.sizeDelta = new Vector2(x, y);
            }
        }
        return image;
    }
    /// <summary>
    /// 快捷设置text组件：value
    /// </summary>
    /// <param name="text">组建</param>
    /// <param name="context">内容</param>
    public static Text SetText(this Text text, object context)
    {
        // ToString is called directly, so a null context throws.
        text.text = context.ToString();
        return text;
    }
    #endregion
    #region 数组方法扩展
    /// <summary>
    /// 快捷获取对象在数组中的索引
    /// </summary>
    /// <param name="objArray">该数组</param>
    /// <param name="obj">目标对象</param>
    public static int IndexOf(this object[] objArray, object obj)
    {
        // Copies the array into a List so List.IndexOf can be used; matching uses Equals, and -1
        // means not found.
        List<object> objs = new List<object>(objArray);
        return objs.IndexOf(obj);
    }
    /// <summary>
    /// 当对象不为null时执行某行代码
    /// </summary>
    /// <param name="obj">目标对象</param>
    /// <param name="notNull">回调</param>
    /// <returns>返回对象本身</returns>
    public static object NotNull(this object obj, UnityEngine.Events.UnityAction notNull)
    {
        if (obj != null)
        {
            notNull();
            return obj;
        }
        else
            return null;
    }
    #endregion
    #region 字符串总结方法拓展
    /// <summary>
    /// 检查字符串是否为空
    /// </summary>
    /// <param name="str">待检查的字符串</param>
    public static bool IsNull(this string str)
    {
        return str == null || str == string.Empty;
    }
    #endregion
    #region 颜色拓展类型
    /// <summary>
    /// 快捷设置颜色：red，green，blue，alpha
    /// </summary>
    /// <param name="color">颜色</param>
    /// <param name="rgba">标识</param>
    /// <param name="value">设置值</param>
    public static void SetColor(this ref Color color, string rgba, float value)
    {
        // The key is one lowercase letter, and any other string leaves the color unchanged.
        // Because the receiver is ref, the caller's Color variable itself changes, and the call
        // needs a variable rather than a property.
        switch (rgba)
        {
            case "r":
                color.r = value;
                break;
            case "g":
                color.g = value;
                break;
            case "b":
                color.b = value;
                break;
            case "a":
                color.a = value;
                break;
            default:
                break;
        }
    }
    #endregion
    #region 删除线拓展方法
    /// <summary>
    /// 文本内容加删除线
    /// </summary>
    public static string SetDeletLine(this string str)
    {
        string s = string.Empty;
        foreach (char c in str)
        {
            // Each character is followed by a combining stroke character, which text renderers
            // draw across the preceding glyph; empty input returns empty text.
            s = s + c + '̶';
        }
        return s;
    }
    #endregion
    #region Excel导入数据转换拓展
    /// <summary>
    /// 单行转使用符号拆分的表单
    /// </summary>
    /// <param name="str">单行表单文本</param>
    /// <param name="splitChar">使用的拆分符号</param>
    /// <returns>int型数组</returns>
    public static int[] ToIntArray(this string str, char splitChar)
    {
        // Null or empty input gives an empty array; otherwise every field must parse, so "3_5_7"
        // with '_' gives [3,5,7], while "3__7" or a trailing separator makes int.Parse throw.
        if (str == null || str == string.Empty)
            return new int[0];
        string[] targetStrArray = str.Split(splitChar);
        int num = targetStrArray.Length;
        int[] targetIntArray = new int[num];
        for (int i = 0; i < num; i++)
        {
            targetIntArray[i] = int.Parse(targetStrArray[i]);
        }
        return targetIntArray;
    }
    /// <summary>
    /// 单行转使用符号拆分的表单
    /// </summary>
    /// <param name="str">单行表单文本</param>
    /// <param name="splitChar">使用的拆分符号</param>
    /// <returns>float型数组</returns>
    public static float[] ToFloatArray(this string str, char splitChar)
    {
        // An empty string splits into one empty field, which float.Parse rejects with an
        // exception.
        string[] targetStrArray = str.Split(splitChar);
        int num = targetStrArray.Length;
        float[] targetFloatArray = new float[num];
        for (int i = 0; i < num; i++)
        {
            targetFloatArray[i] = float.Parse(targetStrArray[i]);
        }
        return targetFloatArray;
    }
    #endregion
    #region 简化float转int的拓展方法

    /// <summary>
    /// 简易float转int方法
    /// </summary>
    /// <param name="input">floa待转换数值</param>
    /// <param name="roundMode">roundMode=0直接截尾 roundMode=1截尾后加一 roundMode=2四舍五入 roundMode=3Math.Round官方取整</param>
    public static int FloatToInt(this float input, int roundMode = 2)
    {
        // An unknown roundMode falls through the switch and returns 0.
        int result = 0;
        switch (roundMode)
        {
            case 0:
                result = (int)input;
                break;
            case 1:
                // Mode 1 adds one even to whole numbers: 3.0 gives 4.
                result = (int)input + 1;
                break;
            case 2:
                result = (int)input;
                // The cast truncates toward zero, so this rounds half up only for positive input:
                // 2.5 gives 3, while -2.7 stays -2 because -0.7 is below 0.5.
                if (input - result >= 0.5f)
                {
                    result++;
                }
                break;
            case 3:
                // Mathf.RoundToInt sends halves to the even neighbour, so 2.5 gives 2 and 3.5
                // gives 4.
                result = Mathf.RoundToInt(input);
                break;
        }
        return result;
    }

    #endregion
    #region 数组列表转文本拓展方法
    /// <summary>
    /// 将int数组转化为文本
    /// </summary>
    public static string ArrayToString(this int[] intArray, char splitChar)
    {
        string targetStr = string.Empty;
        for (int i = 0; i < intArray.Length; i++)
        {
            // Each value gets a trailing separator, and TrimEnd strips the last one: [1,2,3] with
            // '_' gives "1_2_3", and an empty array gives empty text.
            targetStr += intArray[i] + splitChar.ToString();
        }
        targetStr = targetStr.TrimEnd(splitChar);
        return targetStr;
    }
    /// <summary>
    /// List列表转文本
    /// </summary>
    /// <param name="list">数值表</param>
    /// <param name="splitChar">拆分符号</param>
    public static string ListToString(this List<int> list, char splitChar)
    {
        string targetStr = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            // Joins the same way as ArrayToString, but for a List.
            targetStr += list[i] + splitChar.ToString();
        }
        targetStr = targetStr.TrimEnd(splitChar);
        return targetStr;
    }

    #endregion
}
