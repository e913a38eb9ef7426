using System;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// Checks that a server reply holds what the request asked for.
    /// </summary>
    internal static class Assert
    {
        public static new void Equals(object actual, object expected)
        {
            if (!object.Equals(actual, expected))
            {
                throw new InvalidOperationException(string.Format("Expected {0}, got {1}.", expected, actual));
            }
        }
    }
}
