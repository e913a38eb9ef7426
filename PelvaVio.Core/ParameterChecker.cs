using System;
using System.Diagnostics;
using PelvaVio.Core.Log;
using System.Diagnostics.CodeAnalysis;

namespace PelvaVio.Core
{
    [DebuggerNonUserCode()]
    public static class ParameterChecker
    {
        static object[] _args = new object[0];

        /// <summary>
        /// Throws an exception if the object is not assignable to the type T
        /// </summary>
        /// <typeparam name="T">type to compare against</typeparam>
        /// <param name="o">object to cast</param>
        /// <returns>Typed object</returns>
        public static T Cast<T>(object o) where T : class
        {
            // The default message is formatted with the target type's name.
            return Cast<T>(o, Resources.FormatStrings.InvalidCast);
        }


        /// <summary>
        /// Throws an exception if the object is not assignable to the type T
        /// </summary>
        /// <typeparam name="T">type to compare against</typeparam>
        /// <param name="o">incoming object</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        /// <returns>Typed object</returns>
        public static T Cast<T>(object o, string message) where T : class
        {
            return Cast<T>(o, message, new string[] { typeof(T).Name });
        }

        /// <summary>
        /// Throws an exception if the object is not assignable to the type T
        /// </summary>
        /// <typeparam name="T">type to compare against</typeparam>
        /// <param name="o">incoming object</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        /// <param name="args">parameters for format</param>
        /// <returns>Typed object</returns>
        public static T Cast<T>(object o, string message, params String[] args) where T : class
        {
            // Null passes through unchanged and is not treated as a failed cast.
            if (o == null) return (T)o;
            T other = (o as T);
            if (other != null)
                return other;
            if (args.Length > 0)
            {
                try { message = string.Format(message, args); }
                catch (Exception e) { LogManager.GetLogger().Warn("Format Exception.", e); }
            }
            throw new InvalidCastException(message);
        }

        /// <summary>
        /// Throws an exception if passed null
        /// </summary>
        /// <param name="o">object to check</param> 
        public static void NotNull(object o)
        {
            if (o == null)
            {
                // Thrown without a parameter name or message.
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Throws an exception if passed null
        /// </summary>
        /// <param name="o">object to check</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        public static void NotNull(object o, string message)
        {
            NotNull(o, message, _args);
        }

        /// <summary>
        /// Throws an exception if passed null
        /// </summary>
        /// <param name="o">object to check</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        /// <param name="args">parameters for format</param>
        public static void NotNull(object o, string message, params object[] args)
        {
            if (o == null)
            {
                if (args.Length > 0)
                {
                    try { message = string.Format(message, args); }
                    catch (Exception e) { LogManager.GetLogger().Warn("Format Exception.", e); }
                }
                // The message is passed as the exception message; the parameter name is left null.
                throw new ArgumentNullException(null, message);
            }
        }

        /// <summary>
        /// Throws an exception of the objects are not equal
        /// </summary>
        /// <param name="expected">expected object</param>
        /// <param name="actual">actual object</param>
        public static void IsEqual(object expected, object actual)
        {
            IsEqual(expected, actual, Resources.FormatStrings.ValueNotEqual, expected, actual);
        }

        /// <summary>
        /// Throws an exception of the objects are not equal
        /// </summary>
        /// <param name="expected">expected object</param>
        /// <param name="actual">actual object</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        /// <param name="args">parameters for format</param>
        public static void IsEqual(object expected, object actual, string message, params object[] args)
        {
            if (!TestEquals(expected, actual))
            {
                if (args.Length > 0)
                {
                    try { message = string.Format(message, args); }
                    catch (Exception e) { LogManager.GetLogger().Warn("Format Exception.", e); }
                }
                // A mismatch raises ArgumentOutOfRangeException rather than ArgumentException.
                throw new ArgumentOutOfRangeException(null, message);
            }
        }

        /// <summary>
        /// Throws an exception if the condition is not met
        /// </summary>
        /// <param name="condition">condition check should be met</param>
        public static void IsTrue(bool condition)
        {
            IsTrue(condition, Resources.ConditionNotTrue);
        }

        /// <summary>
        /// Throws an exception if the condition is not met
        /// </summary>
        /// <param name="condition">condition check should be met</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        public static void IsTrue(bool condition, string message)
        {
            IsTrue(condition, message, _args);
        }

        /// <summary>
        /// Throws an exception if the condition is not met
        /// </summary>
        /// <param name="condition">condition check should be met</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        /// <param name="args">parameters for format</param>
        public static void IsTrue(bool condition, string message, params object[] args)
        {
            if (!condition)
            {
                if (args.Length > 0)
                {
                    // When formatting fails the warning is logged and the unformatted message is
                    // still thrown.
                    try { message = string.Format(message, args); }
                    catch (Exception e) { LogManager.GetLogger().Warn("Format Exception.", e); }
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// Throws an exception if the string is empty or null
        /// </summary>
        /// <param name="value">string to check</param>
        public static void NotEmpty(string value)
        {
            NotEmpty(value, Resources.ValueNotSpecified);
        }

        /// <summary>
        /// Throws an exception if the string is empty or null
        /// </summary>
        /// <param name="value">string to check</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        public static void NotEmpty(string value, string message)
        {
            NotEmpty(value, message, _args);
        }

        /// <summary>
        /// Throws an exception if the string is empty or null
        /// </summary>
        /// <param name="value">string to check</param>
        /// <param name="message">format string with optional replacements {x} for args</param>
        /// <param name="args">parameters for format</param>
        public static void NotEmpty(string value, string message, params object[] args)
        {
            // The message is formatted before the value is checked, so this work happens even when
            // the value is valid.
            if (args.Length > 0)
            {
                try { message = string.Format(message, args); }
                catch (Exception e) { LogManager.GetLogger().Warn("Format Exception.", e); }
            }
            if (value == null)
            {
                throw new ArgumentNullException(null, message);
            }
            if (value.Length == 0)
            {
                // An empty string raises ArgumentOutOfRangeException, while null raises
                // ArgumentNullException.
                throw new ArgumentOutOfRangeException(null, message);
            }
        }

        private static bool TestEquals(Object x, Object y)
        {
            // Two nulls are treated as equal; otherwise the expected value's Equals decides.
            if (x == null && y == null)
                return true;

            if (x == null || y == null)
                return false;

            return x.Equals(y);
        }
    }
}
