// The stand-in vault server written for this project: its settings, read from a plain
// "key = value" file. Sign-in accepts the account named here (and users signed up during the run). The account is an unpaid trial
// (its import allowance is the store's, StoreAccount); nothing here makes it paid or lifts the allowance.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace StandIn.Vault
{
    public sealed class ServerSettings
    {
        /// <summary>Loopback port; 0 picks a free one at start.</summary>
        public int Port = 8642;
        /// <summary>Loopback https port of the update site (UpdateSite.cs); 0: none.</summary>
        public int HttpsPort = 0;
        /// <summary>Folder for document bytes; empty keeps everything in memory.</summary>
        public string DataDir = "";

        public string UserName = "user@vault.local";
        public string Password = "vault";
        public string FirstName = "Vault";
        public string LastName = "User";
        public string AccountName = "Stand-in Vault";
        /// <summary>The account's local storage folder (account property client.belnoren.com/local_storage_path); empty: none.</summary>
        public string LocalStoragePath = "";

        /// <summary>Suspended or Closed refuses the account's sign-in; any other state signs in.</summary>
        public string AccountState = "Trial";
        /// <summary>Goes back in every token's MaintenanceMode (above 1: read-only for the client).</summary>
        public int MaintenanceMode = 0;

        public int ServerMajorVersion = 4;
        public int ServerMinorVersion = 0;
        public long ChunkThreshold = 1024 * 1024;
        public long CompressionThreshold = 4096;
        public long MaxFileSize = 2L * 1024 * 1024 * 1024;
        public int MaxItems = 1000;

        /// <summary>Version of the update offered by GetUpdateInfo; 0.0 offers none.</summary>
        public int UpdateMajorVersion = 0;
        public int UpdateMinorVersion = 0;
        /// <summary>Update locations returned by GetUpdateUrl (comma separated); empty gives none.</summary>
        public string UpdateLocation = "";
        /// <summary>File served in chunks by GetUpdate, described by GetUpdateInfo; empty: none.</summary>
        public string UpdatePackage = "";
        /// <summary>Release notes of the offered update (GetUpdateInfo's Explanation).</summary>
        public string UpdateExplanation = "";

        /// <summary>Reads a settings file; keys it does not hold keep their defaults.</summary>
        public static ServerSettings Load(string path)
        {
            var settings = new ServerSettings();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int eq = line.IndexOf('=');
                if (eq <= 0)
                    throw new FormatException(string.Format("{0}: '{1}' is not 'key = value'", path, raw));
                settings.Set(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
            return settings;
        }

        public void Set(string key, string value)
        {
            var field = typeof(ServerSettings).GetField(key, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
            if (field == null)
                throw new FormatException("Unknown setting " + key);
            field.SetValue(this, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        }
    }
}
