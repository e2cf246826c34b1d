// Stand-in for Z.ExtensionMethods (a library of extension methods): the three string calls that the project makes.
using System;

public static class Extensions
{
    public static string ReplaceByEmpty(this string text, params string[] values)
    {
        foreach (string value in values)
        {
            text = text.Replace(value, "");
        }
        return text;
    }

    public static string GetAfter(this string text, string value)
    {
        int index = text.IndexOf(value, StringComparison.Ordinal);
        return index < 0 ? "" : text.Substring(index + value.Length);
    }

    public static string[] Split(this string text, string separator, StringSplitOptions options)
    {
        return text.Split(new[] { separator }, options);
    }
}

namespace Z.ExtensionMethods
{
}
