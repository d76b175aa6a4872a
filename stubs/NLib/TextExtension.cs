// Stand-in for the maker's NLib: TextExtension, setting UI text and numbers with thousands commas. Global namespace: callers without `using NLib;` reach it.
using System.Globalization;
using UnityEngine.UI;

public static class TextExtension
{
    public static void setText(this Text text, string value)
    {
        text.text = value;
    }

    public static string intComma(this int value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    public static string longComma(this long value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
