/*
 * Holds application contexts in memory keyed by Id and answers queries by application type, name
 * or Id. Add and Update require an associated context and persist its local information. Both
 * Remove overloads clear that information, and AddInitial only inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.ContextManagement.Implementation {
    public class DatabaseLookup : IDatabaseLookup{
        internal DatabaseLookup() {
        }

        private Dictionary<string, IApplicationContext> _databases = new Dictionary<string, IApplicationContext>();

        #region IDatabaseLookup Members

        public IApplicationContext[] GetDatabases(string applicationType) {
            var ret = new List<IApplicationContext>();

            foreach (var c in _databases.Values) {
                // Matching uses string.Equals, so the application type comparison is ordinal and
                // case-sensitive.
                if (c.ApplicationType.Equals(applicationType)) {
                    ret.Add(c);
                }
            }

            return ret.ToArray();
        }

        public IApplicationContext[] Databases {
            get {
                // Returns a copy, so callers cannot change the dictionary through it.
                return new List<IApplicationContext>(_databases.Values).ToArray();
            }
        }

        public IApplicationContext GetByName(string name) {
            foreach (var c in _databases.Values) {
                // The comparison ignores case; the first match in dictionary enumeration order is
                // returned, or null if none matches.
                if (String.Compare(c.Name, name, true) == 0) {
                    return c;
                }
            }

            return null;
        }

        public IApplicationContext Get(string id) {
            IApplicationContext ret = null;
            _databases.TryGetValue(id, out ret);
            return ret;
        }

        public void Add(IApplicationContext database) {
            // InternalAdd uses Dictionary.Add, so an Id already present throws before anything is
            // persisted.
            ParameterChecker.IsTrue(database.Associated);

            InternalAdd(database);
            database.PersistLocalInformation();
        }

        public void Remove(IApplicationContext ctx) {
            lock (_databases) {
                _databases.Remove(ctx.Id);
                // Local information is cleared even when the Id was not in the dictionary.
                ctx.ClearLocalInformation();
            }
        }

        public void Remove(string id) {
            lock (_databases) {
                IApplicationContext ctx = null;

                if (_databases.TryGetValue(id, out ctx)) {
                    _databases.Remove(id);
                    ctx.ClearLocalInformation();
                }
            }
        }

        public void Update(IApplicationContext database) {
            ParameterChecker.IsTrue(database.Associated);

            lock (_databases) {
                // The down count is clamped to the backup count: BackupDownCount 7 with
                // BackupTimes 5 becomes 5, while a lower value is kept.
                database.BackupDownCount = Math.Min(database.BackupDownCount, database.BackupTimes);
                database.IsDirty = false;

                // The indexer inserts or replaces, so Update also adds contexts not yet present.
                _databases[database.Id] = database;
                database.PersistLocalInformation();
            }
        }
        #endregion

        private void InternalAdd(IApplicationContext database) {
            _databases.Add(database.Id, database);
        }

        private IConfigurationManager ConfigurationManager {
            get {
                return ServiceManager.Instance.Get<IConfigurationManager>();
            }
        }

        private ILog Logger = LogManager.GetLogger();


        /// <summary>
        /// Unlike Add, this skips the Associated check and does not persist local information.
        /// </summary>
        public void AddInitial(IApplicationContext ctx) {
            InternalAdd(ctx);
        }
    }
}
