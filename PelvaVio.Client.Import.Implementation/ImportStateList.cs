/*
 * Finds and creates the import state files that belong to one identity inside a state directory.
 * Each file name starts with a hex MD5 digest of the identity's bytes, so each identity only sees
 * its own jobs. On construction every matching file is loaded, states with no saved options are
 * dropped, and the rest are ordered newest first. CreateNew hands out a fresh state under the next
 * free numbered name, and Remove deletes a job's file.
 */
#region Reframe Header

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;

#endregion Reframe Header

namespace PelvaVio.Client.Import.Implementation {
    /// <summary>
    /// A list of import states
    /// </summary>
    public class ImportStateList : IEnumerable<ImportState> {
        #region Constructors

        public ImportStateList(string stateDirectory, Identity fid) {
            _fid = fid;
            _stateDirectory = stateDirectory;
            if (!Directory.Exists(stateDirectory)) { Directory.CreateDirectory(stateDirectory); }

            
            // The digest is 32 uppercase hex characters once the dashes are removed, and it is
            // used only as a file name prefix.
            _keyfile = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(fid.ToByteArray())).Replace("-", "");

            // Unreadable files load as fresh states without options and are dropped from the list,
            // but they stay on disk.
            _existing = Directory.GetFiles(stateDirectory, _keyfile + "*.svimport")
                .Select(f => new ImportState(f))
                .Where(i => i.HasDefinition)
                .OrderByDescending(i => i.DateCreated)
                .ToList()
            ;
        }

        #endregion Constructors

        #region Fields

        private readonly string _stateDirectory;
        private readonly Identity _fid;
        private readonly List<ImportState> _existing;
        private string _keyfile;

        #endregion Fields

        #region Properties

        public bool HasExisting { get { return _existing.Count > 0; } }

        public int Count { get { return _existing.Count; } }

        #endregion Properties

        #region Methods

        public IEnumerator<ImportState> GetEnumerator() {
            return _existing.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// The first loop can only return a state whose options were never saved, such as one
        /// handed out by an earlier CreateNew. Otherwise it tries keyfile.1.svimport through
        /// keyfile.9999.svimport and takes the first name with no file. The new state goes to the
        /// front of the list and is written only once its options are saved. If all 9999 names
        /// exist, it throws.
        /// </summary>
        public ImportState CreateNew() {
            foreach (var state in _existing.Take(1).Where(state => !state.HasDefinition)) {
                return state;
            }

            for (int i = 1; i < 10000; i++) {
                string filePath=Path.Combine(_stateDirectory, string.Format("{0}.{1}.svimport", _keyfile, i));
                if (!File.Exists(filePath)) {
                    var state = new ImportState(filePath);
                    if (!state.HasDefinition) {
                        _existing.Insert(0, state);
                        return state;
                    }
                }
            }

            throw new ApplicationException("Too many import jobs.");
        }

        /// <summary>
        /// Only states held in this list are abandoned, which deletes their file and resets them.
        /// </summary>
        public bool Remove(ImportState sel) {
            if (_existing.Remove(sel)) {
                sel.AbandonImport();
                return true;
            }
            return false;
        }

        #endregion Methods
    }
}
