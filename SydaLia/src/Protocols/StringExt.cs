/*
 * Splits a string at each delimiter while keeping the delimiter, using zero-width
 * regular-expression lookarounds. With after true the delimiter begins the next piece; otherwise
 * it ends the previous one. The character overload escapes the delimiter first, while the string
 * overload uses its pattern as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaLia.Protocols
{
    public static class StringExt
    {
        static public string[] Split(this string s, char c, bool after)
        {
            return Split(s, c, after, StringSplitOptions.None);
        }
        static public string[] Split(this string s, char c, bool after, StringSplitOptions o)
        {
            string escapedChar="";
            switch (c)
            {
                case '.': case ',': case '+': case '-': case '*': case '(':
                case ')': case '[': case ']': case '{': case '}': case '|':
                case '?':
                case '\\': 
                // Escaping makes the character match literally inside the lookaround. A space
                // becomes \s, which also matches tabs and line breaks.
                escapedChar = "\\" + c; break;
                case ' ': 
                escapedChar = @"\s"; break;
                default: 
                escapedChar = c.ToString(); break;
            }
            

            // For example, 'ab\rcd\r' split on '\r' with after false gives 'ab\r' and 'cd\r', plus
            // any empty pieces; with after true, '~01@ OK~02@X' on '~' gives '~01@ OK' and
            // '~02@X'.
            if (o == StringSplitOptions.None)
                if (after)
                    return System.Text.RegularExpressions.Regex.Split(s, "(?=" + escapedChar + ")");
                else
                    return System.Text.RegularExpressions.Regex.Split(s, "(?<=" + escapedChar + ")");
            else
            {
                List<string> lst = new List<string>();
                if (after)
                    lst.AddRange(System.Text.RegularExpressions.Regex.Split(s, "(?=" + escapedChar + ")"));
                else
                    lst.AddRange(System.Text.RegularExpressions.Regex.Split(s, "(?<=" + escapedChar + ")"));
                // List.Remove drops only the first empty string, so any further empty piece stays
                // in the result.
                lst.Remove("");
                return lst.ToArray();
            }
        }
        /// <summary>
        /// Puts t into the pattern unescaped, so it is read as a regular expression; otherwise it
        /// splits the same way as the character overload.
        /// </summary>
        static public string[] Split(this string s, string t, bool after, StringSplitOptions o)
        {
            if (o == StringSplitOptions.None)
                if (after)
                    return System.Text.RegularExpressions.Regex.Split(s, "(?=" + t + ")");
                else
                    return System.Text.RegularExpressions.Regex.Split(s, "(?<=" + t + ")");
            else
            {
                List<string> lst = new List<string>();
                if (after)
                    lst.AddRange(System.Text.RegularExpressions.Regex.Split(s, "(?=" + t + ")"));
                else
                    lst.AddRange(System.Text.RegularExpressions.Regex.Split(s, "(?<=" + t + ")"));
                lst.Remove("");
                return lst.ToArray();
            }
        }
    }

}
