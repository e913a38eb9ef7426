/*
 * Reads and writes settings under a fixed signup subkey of a registry hive, turning failures into
 * default values or logged warnings instead of exceptions. The readers open the subkey read-only
 * and fall back to the caller's default when the key, the value or its parse is missing. The
 * writers create the subkey if it does not exist. The combined ShowSignup check needs both the
 * machine-wide value (default false) and the per-user value (default true) to be true.
 */
using Microsoft.Win32;
using PelvaVio.Core.Log;
using System;

namespace PelvaVio.Client.BusinessObjects
{
    internal class SignUpNotificationHelper
    {
        const string ShowSignupValue = "ShowSignup";
        const string BelnoRenKey = "Software\\BelnoRen\\Signup";

        private static readonly ILog Logger = LogManager.GetLogger();

        static RegistryKey OpenBelnoRenKey(RegistryKey hive)
        {
            return hive.OpenSubKey(BelnoRenKey);
        }

        static RegistryKey OpenBelnoRenKeyForWrite(RegistryKey hive)
        {
            return hive.CreateSubKey(BelnoRenKey);
        }

        /// <summary>
        /// Returns the default when the key is missing, or when the value is absent, not a string,
        /// or empty. It also returns the default on any exception, such as denied access.
        /// </summary>
        public static string GetStringValue(RegistryKey hive, string name, string defaultValue)
        {
            try
            {
                using (var key = OpenBelnoRenKey(hive))
                {
                    if (key == null)
                        return defaultValue;

                    var text = key.GetValue(name, defaultValue) as string;
                    if (string.IsNullOrEmpty(text))
                        return defaultValue;

                    return text;
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static bool GetBooleanValue(RegistryKey hive, string name, bool defaultValue)
        {
            try
            {
                using (var key = OpenBelnoRenKey(hive))
                {
                    if (key == null)
                        return defaultValue;

                    // Non-string values such as DWORD entries come back null here and yield the
                    // default. A string other than a boolean makes bool.Parse throw, and the catch
                    // turns that into the default too.
                    var text = key.GetValue(name) as string;
                    if (string.IsNullOrEmpty(text))
                        return defaultValue;

                    return bool.Parse(text);
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        static bool GetShowSignUpRegistry(RegistryKey key, bool dflt)
        {
            // The default is seeded as text so that a missing value goes through the same TryParse
            // path as a stored one.
            var text = dflt ? "true" : "false";
            try
            {
                using (var regkey = OpenBelnoRenKey(key))
                {
                    if (regkey != null)
                        text = regkey.GetValue(ShowSignupValue, text) as string;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Error trying to GetShowSignUpRegistry", ex);
            }

            var result = dflt;
            // TryParse fails on null, so a non-string registry value returns dflt. Parsing ignores
            // case, so the "True" written by the setters reads back as true.
            if (false == bool.TryParse(text, out result))
                return dflt;

            return result;
        }
        public static void SetCurrentUserShowSignUpRegistry(bool value)
        {
            try
            {
                using (var regkey = OpenBelnoRenKeyForWrite(Microsoft.Win32.Registry.CurrentUser))
                {
                    // bool.ToString gives "True" or "False", and both readers accept either.
                    regkey.SetValue(ShowSignupValue, value.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Error trying to SetShowSignUpRegistry", ex);
            }
        }

        public static void SetHKLMShowSignUpRegistry(bool value)
        {
            try
            {
                // Writing under LocalMachine can be denied to ordinary users. Such a failure is
                // only logged, so callers cannot tell that the write did not happen.
                using (var regkey = OpenBelnoRenKeyForWrite(Microsoft.Win32.Registry.LocalMachine))
                {
                    regkey.SetValue(ShowSignupValue, value.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Error trying to SetShowSignUpRegistry", ex);
            }
        }

        public static bool GetShowSignUpRegistry()
        {
            var hklmValue = SignUpNotificationHelper.GetShowSignUpRegistry(Microsoft.Win32.Registry.LocalMachine, false);
            var hkcuValue = SignUpNotificationHelper.GetShowSignUpRegistry(Microsoft.Win32.Registry.CurrentUser, true);
            // Example: if HKLM holds "True" and HKCU has no value, the result is true && true,
            // which is true. If HKLM has no value, the result is false whatever HKCU holds.
            return hklmValue && hkcuValue;
        }
    }
}
