/*
 * Small string and font helpers: joining registry keys and file paths, adding quotes, splitting a
 * command line on spaces while keeping quoted runs together, and adding a prefix or suffix to each
 * element of an array.
 */
using System;
using System.Collections.Generic;


namespace WinAccel.Utilities
{
    internal static class CommonUtilities
    {
        internal const char KEY_SEPARATOR = '\\';

        internal static System.Drawing.Font createFont(System.Drawing.Font prototype)
        {
            return createFont(prototype, prototype.Style);
        }

        internal static System.Drawing.Font createFont(System.Drawing.Font prototype, System.Drawing.FontStyle newStyle)
        {
            // Copies the family, size and unit from the prototype with the new style, and builds a
            // new Font on every call.
            return new System.Drawing.Font(prototype.FontFamily, prototype.Size, newStyle, prototype.Unit, 128);
        }

        internal static string Join(string separator, params string[] value)
        {
            return string.Join(separator, value);
        }

        internal static string Join(char separator, params string[] value)
        {
            return string.Join(separator.ToString(), value);
        }

        internal static string JoinKey(params string[] keys)
        {
            return Join(KEY_SEPARATOR, keys);
        }

        internal static string JoinPath(params string[] paths)
        {
            // Folds the parts from left to right with Path.Combine, keeping the first part as it
            // is; an empty list gives an empty string.
            string pivot = null;

            foreach (string path in paths)
            {
                pivot = pivot == null ? path : System.IO.Path.Combine(pivot, path);
            }

            return pivot ?? string.Empty;
        }

        internal static string DoubleQuote(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            var quote = "\"";
            // Adds only the quotes that are missing: abc becomes "abc", and abc" also becomes
            // "abc".
            return (str.StartsWith(quote) ? string.Empty : quote) + str + (str.EndsWith(quote) ? string.Empty : quote);
        }

        /// <summary>
        /// Splits on spaces and drops empty pieces. A token that starts with a quote is joined to
        /// the following tokens with single spaces until a token ends with a quote. For a "b c" d
        /// the result is a, "b c", d with the quotes kept, and runs of spaces inside quotes
        /// collapse to one.
        /// </summary>
        internal static string[] SplitArguments(string args)
        {
            Stack<string> stack = new Stack<string>();

            bool isQuoted = false;
            foreach (string token in args.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (isQuoted)
                {
                    stack.Push(stack.Pop() + " " + token);
                }
                else
                {
                    stack.Push(token);
                }

                     // The end-quote test comes first, so a single quoted token such as "x" does
                     // not open a run.
                     if (token[token.Length - 1] == '"') isQuoted = false;
                else if (token[0] == '"') isQuoted = true;
            }

            // Enumerating a stack yields the last item pushed first, so the array is reversed to
            // restore input order.
            string[] array = stack.ToArray();
            Array.Reverse(array);

            return array;
        }

        internal static string[] Append(object prefix, object suffix, params object[] array)
        {
            prefix = prefix ?? string.Empty;
            suffix = suffix ?? string.Empty;

            string[] list = new string[array.Length];

            for (int i = 0; i < array.Length; i++)
            {
                // A null element becomes an empty string through Convert.ToString.
                list[i] = prefix + Convert.ToString(array[i]) + suffix;
            }

            return list;
        }

        internal static string[] AppendPrefix(object prefix, params object[] array)
        {
            return Append(prefix, null, array);
        }

        internal static string[] AppendSuffix(object suffix, params object[] array)
        {
            return Append(null, suffix, array);
        }
    }
}
