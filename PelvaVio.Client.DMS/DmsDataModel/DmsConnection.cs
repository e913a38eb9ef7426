/*
 * Checks the registry for a registered DMS server executable and an existing last-used data
 * folder, and records that folder as the database root. That root is then passed to DmsDatabase to
 * open a database for import visiting, and it is also where the identity file lives. IsInstalled
 * is fixed by the constructor. DatabasePath can be replaced later, but only through a setter that
 * first opens the new folder.
 */
using System;
using System.IO;
using PelvaVio.Client.Import.Interfaces.Visitor;
using Microsoft.Win32;

namespace PelvaVio.Client.DMS.DmsDataModel
{
    internal class DmsConnection
    {
        private readonly bool _installed;
        private string _databaseRoot;

        public DmsConnection()
        {
            // _installed needs both the registry key and an existing file at its default value; a
            // missing key short-circuits before GetValue is called.
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\{5AE8BAA5-BECF-46C2-82B5-5BC51E879927}\\LocalServer32"))
            {
                _installed = (key != null) && File.Exists(key.GetValue("") as string);
            }

            if (_installed)
            {
                string str = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Lacerte\DMS\ProgramOptions", "LastDataLocation", string.Empty) as string;
                _installed = !string.IsNullOrEmpty(str) && Directory.Exists(str);

                if (_installed)
                {
                    _databaseRoot = str;
                }
            }
        }

        public bool IsInstalled { get { return _installed; } }

        public string DatabasePath
        {
            get { return _databaseRoot; }

            set
            {
                try
                {
                    // Opening and disposing a DmsDatabase is the validity test; if it throws,
                    // _databaseRoot keeps its previous value.
                    DmsDatabase db = new DmsDatabase(value);
                    db.Dispose();
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("This does not appear to be a valid DMS folder.", ex);
                }
                _databaseRoot = value;
            }
        }

        public string GetDatabaseIdentity()
        {
            var filename = Path.Combine(DatabasePath, "Detail\\pelvavio.dbid");
            // The GUID is written only once, so later calls return the same text and the firm
            // alias built from it stays stable.
            if (!File.Exists(filename))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                File.WriteAllText(filename, Guid.NewGuid().ToString());
            }
            return File.ReadAllText(filename);
        }

        public ImportVisitor CreateVisitor()
        {
            return new ImportVisitor(new DmsDatabase(DatabasePath));
        }
    }
}
