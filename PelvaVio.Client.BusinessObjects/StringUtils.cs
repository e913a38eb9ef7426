using System;
using System.Text;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// FixText normalizes input, and ClientText expands line breaks back for display. On Windows, a
    /// "\r\n" in the input comes out of FixText as "\n" and goes back to "\r\n" through ClientText.
    /// </summary>
    public static class StringUtils
    {
        public static string FixText(string input)
        {
            if (input == null)
                return null;

            var s = input.Trim();
            var sb = new StringBuilder();
            foreach (var x in s)
            {
                // Every control character except line feed and tab is dropped, which includes
                // carriage return.
                if (!Char.IsControl(x) || x == '\n' || x == '\t')
                {
                    sb.Append(x);
                }
            }
            return sb.ToString();
        }

        public static string ClientText(string input)
        {
            // Unlike FixText, a null input gives an empty string rather than null.
            if (input == null)
                return string.Empty;

            return input.Replace("\n", Environment.NewLine);
        }
    }
}
