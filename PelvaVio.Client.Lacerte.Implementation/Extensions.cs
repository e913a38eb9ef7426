/*
 * Guards string.Replace: a null or empty value or search string, or a null replacement, returns
 * the value unchanged.
 */
namespace PelvaVio.Client.Lacerte.Implementation
{
    public static class Extensions
    {
        public static string SafeReplace(this string value, string a, string b)
        {
            if(!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(a) && b != null)
            {
                return value.Replace(a, b);
            }
            return value;
        }
    }
}
