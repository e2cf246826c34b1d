// Stand-in for the protected build's hidden-string calls: nothing is decoded here, each returns its argument as it is.
public static class StringProtection
{
    public static string SEIsRNhTuUizZsB(this string text)
    {
        return text;
    }

    public static string RXSXAazNvnzUFHW(this string text)
    {
        return text;
    }
}
