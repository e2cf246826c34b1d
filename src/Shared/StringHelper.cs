/*
 * Pure string helpers that cut a value out from between two markers, or lay a phone number's
 * digits into a template; neither keeps any state.
 */
using System;
using System.Linq;
using System.Text;

namespace Obsalin.Shared
{
    public static class StringHelper
    {
        /// <summary>
        /// Finds the first start marker, then the first end marker after it, and returns the text
        /// between them. A missing marker gives "", so "x[ab]y" with "[" and "]" gives "ab", but
        /// "x[ab" gives "".
        /// </summary>
        public static string GetBetween(string text, string start, string end)
        {
            int from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0)
            {
                return "";
            }
            from = from + start.Length;
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            if (to < 0)
            {
                return "";
            }
            return text.Substring(from, to - from);
        }

        /// <summary>
        /// Keeps only digits, drops the initial's digits when the number already starts with them,
        /// then fills each X in turn; digits left over are appended. Example: "+34 91 123" with
        /// format "(XX) XXX" and initial "+34" gives digits "3491123", then "91123", then "(91)
        /// 123".
        /// </summary>
        public static string FormatPhone(string phone, string format, string initial)
        {
            string digits = new string(phone.Where(char.IsDigit).ToArray());
            string code = new string(initial.Where(char.IsDigit).ToArray());
            if (code.Length > 0 && digits.StartsWith(code, StringComparison.Ordinal))
            {
                digits = digits.Substring(code.Length);
            }
            var result = new StringBuilder();
            int next = 0;
            foreach (char c in format)
            {
                if (c != 'X')
                {
                    result.Append(c);
                }
                else if (next < digits.Length)
                {
                    result.Append(digits[next]);
                    next = next + 1;
                }
            }
            result.Append(digits.Substring(next));
            // Once the digits run out, X's are skipped but literal characters are still written,
            // so Trim removes the trailing separators, e.g. "+34 612 3 " becomes "+34 612 3".
            return result.ToString().Trim();
        }
    }
}
