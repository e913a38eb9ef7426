/*
 * A per-account SQLite store that maps SHA-256 hashes of tax-id values to encrypted copies of
 * those values. EstablishConnection validates the account's local data path, opens or creates
 * data\db.sqlite under it, makes sure the SsnData table exists, and loads the account's encryption
 * key. GetHash and GetSsn use that connection and key, so EstablishConnection must run first. Only
 * one connection is held at a time, and switching account or path closes the previous one.
 */
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using System;
using SQLiteCommand = Mono.Data.Sqlite.SqliteCommand;
using SQLiteConnection = Mono.Data.Sqlite.SqliteConnection;
using SQLiteDataReader = Mono.Data.Sqlite.SqliteDataReader;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PelvaVio.Client.Common.Implementation.Local
{
    [ServiceImplementation(ServiceLocation.Private, ServiceConfiguration.Both, typeof(ILocalDatabase))]
    class LocalDatabase : ILocalDatabase
    {
        private SQLiteConnection _dbConnection;
        private string _accountName;
        private ILocalEncryption _encryption;
        private string _localDataPath;

        public void EstablishConnection(string accountName)
        {
            EstablishConnection(accountName, true);
        }

        public void EstablishConnection(string accountName, bool validate)
        {
            ILocalMetadata metaData = ServiceManager.Instance.Get<ILocalMetadata>();
            // If validation throws InvalidOperationException, the error is reported and an event
            // asks for the account properties to be shown. Validation is then retried once, and a
            // second failure propagates to the caller.
            if (validate)
            {
                try
                {
                    metaData.ValidateLocalPath(accountName, true);
                }
                catch (InvalidOperationException ex)
                {
                    ExceptionHandling.Instance.OnError(ex.Message, ex);
                    ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler>("event://PelvaVio/ShowAccountProperties", accountName, new EventArgs());
                    metaData.ValidateLocalPath(accountName, true);
                }
            }

            var databasePath = metaData.GetLocalDataPath(accountName);

            // if this is a UNC network share, the root path is doubled
            if (databasePath.StartsWith(@"\\"))
                databasePath = @"\\" + databasePath;

            // Reconnecting to the same account and path returns here, so repeated calls cost only
            // the validation and the path lookup.
            if (_dbConnection != null)
            {
                if (accountName == _accountName && databasePath == _localDataPath)
                {
                    return;
                }

                _dbConnection.Close();
                _dbConnection.Dispose();
            }

            _localDataPath = databasePath;
            _accountName = accountName;
            _encryption = ServiceManager.Instance.Get<ILocalEncryption>();
            // The returned key is discarded. The call loads the encryption service's cached key
            // for this account, which the encrypt and decrypt calls below depend on.
            _encryption.GetLocalEncryptionKey(accountName);

            // The database file sits in a data subfolder under the account's data path, written
            // with a backslash separator.
            var dbPath = Path.Combine(_localDataPath, "data\\db.sqlite");

            if (!File.Exists(dbPath))
            {
                SQLiteConnection.CreateFile(dbPath);
            }

            _dbConnection = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;");
            _dbConnection.Open();

            SQLiteCommand command = new SQLiteCommand("CREATE TABLE IF NOT EXISTS SsnData (hash varchar(50), ssn varchar(50));", _dbConnection);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The hash is the Base64 form of SHA-256 over the UTF-8 bytes, so it is always 44
        /// characters (32 bytes) and fits varchar(50). Equal inputs give equal hashes, so each
        /// value is stored once: the first time it is seen it is encrypted and inserted, and later
        /// calls only return the hash.
        /// </summary>
        public string GetHash(string ssn)
        {
            var sha = SHA256.Create();
            var hashCode = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(ssn)));

            SQLiteCommand command = new SQLiteCommand("SELECT * FROM SsnData WHERE hash = @hash", _dbConnection);
            command.Parameters.AddWithValue("@hash", hashCode);
            SQLiteDataReader reader = command.ExecuteReader();
            // A matching row means the value is already stored, so the insert is skipped.
            if (reader.HasRows)
            {
                return hashCode;
            }

            //Encrypt
            var encryptedSsn = _encryption.EncryptDataToString(ssn);

            //Save
            SQLiteCommand command2 = new SQLiteCommand("INSERT INTO SsnData (hash, ssn) VALUES (@hash, @ssn)", _dbConnection);
            command2.Parameters.AddWithValue("@hash", hashCode);
            command2.Parameters.AddWithValue("@ssn", encryptedSsn);
            command2.ExecuteNonQuery();

            return hashCode;
        }

        /// <summary>
        /// The reverse lookup reads the first row for the hash and decrypts its stored Base64
        /// ciphertext with the current account's key.
        /// </summary>
        public string GetSsn(string hash)
        {
            SQLiteCommand command = new SQLiteCommand("SELECT * FROM SsnData WHERE hash = @hash", _dbConnection);
            command.Parameters.AddWithValue("@hash", hash);
            SQLiteDataReader reader = command.ExecuteReader();

            reader.Read();
            var encryptedSsn = reader["ssn"].ToString();
            //Decrypt
            var ssn = _encryption.DecryptDataToString(encryptedSsn);

            return ssn;
        }
    }
}
