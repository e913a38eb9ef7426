using System;
using System.Diagnostics;

/// <summary>
/// Throws the given exception type with no message when a condition fails, and returns the value
/// when it is not null.
/// </summary>
[DebuggerNonUserCode]
static class Check
{
    public static void Assert<TException>(bool condition) where TException : Exception, new()
    {
        if (!condition)
            throw new TException();
    }

    /// <summary>
    /// Returns the value unchanged, so it can wrap an expression inline, and throws
    /// ArgumentNullException when the value is null.
    /// </summary>
    public static T NotNull<T>(T value)
    {
        if(value == null)
            throw new ArgumentNullException();
        return value;
    }

    /// <summary>
    /// Returns the string unchanged, and throws ArgumentNullException when it is null and
    /// ArgumentException when it is empty.
    /// </summary>
    public static string NotEmpty(string value)
    {
        if (NotNull(value).Length == 0)
            throw new ArgumentException();
        return value;
    }
}
