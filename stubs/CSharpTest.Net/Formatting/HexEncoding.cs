// Stand-in for the CSharpTest.Net library, written for this project: bytes as lower-case hex text.
using System;
using System.Text;

namespace CSharpTest.Net.Formatting
{
    public static class HexEncoding
    {
        /// <summary>The bytes as two lower-case hex digits each.</summary>
        public static string EncodeBytes(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>The bytes of hex text (either case); a character that is no hex digit throws FormatException.</summary>
        public static byte[] DecodeBytes(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            if (text.Length % 2 != 0)
                throw new FormatException("Hex text must have an even length.");
            byte[] result = new byte[text.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = (byte)((Digit(text[2 * i]) << 4) | Digit(text[2 * i + 1]));
            return result;
        }

        private static int Digit(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            throw new FormatException("Invalid hex digit: " + c);
        }
    }
}
