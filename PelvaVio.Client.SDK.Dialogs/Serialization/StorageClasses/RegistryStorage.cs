/*
 * Stores named string values in the current user's registry hive, turning each path into a subkey
 * under a root key and each name into a value in that subkey. Read opens keys without creating
 * them. Write creates the key when it is missing, and deletes the value when it is given null.
 */
using Microsoft.Win32;

namespace PelvaVio.Client.SDK.Dialogs.Serialization.StorageClasses
{
    /// <summary>
    /// Keeps the values in the current user's registry, under <see cref="Constants.RegistrySoftwarePath"/>,
    /// one key per path.
    /// </summary>
    public class RegistryStorage : INameValueStore
    {
        private readonly string _root;

        public RegistryStorage()
            : this(Constants.RegistrySoftwarePath)
        {
        }

        public RegistryStorage(string root)
        {
            _root = root;
        }

        public bool Read(string path, string name, out string value)
        {
            value = null;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyOf(path)))
            {
                // A missing key and a missing value both return false with value null; a stored
                // value of any type comes back through ToString.
                object stored = key == null ? null : key.GetValue(name);
                if (stored == null)
                    return false;
                value = stored.ToString();
                return true;
            }
        }

        public void Write(string path, string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyOf(path)))
            {
                if (value == null)
                    key.DeleteValue(name, false);
                else
                    key.SetValue(name, value);
            }
        }

        private string KeyOf(string path)
        {
            // A null or empty path gives the root key itself; the path Dialogs gives root\Dialogs.
            return string.IsNullOrEmpty(path) ? _root : _root + "\\" + path;
        }
    }
}
