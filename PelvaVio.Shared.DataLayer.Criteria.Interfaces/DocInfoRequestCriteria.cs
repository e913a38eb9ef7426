/*
 * Holds settable identifiers and metadata for a document-info request and exposes them as a single
 * AND criteria. Only Id, ParentId and VaultId are emitted, each as a string triple. These are read
 * when the values are enumerated, so later property changes still take effect. MetaData,
 * ApplicationId and RecordType are stored but are not part of the triples. TestIdCriteria returns
 * null even when only Id is set.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [Serializable]
    public sealed class DocInfoRequestCriteria : IAndEqualCriteria
    {
        private MetaData _metadata;

        private string _id;

        private string _parentid;

        private string _vaultid;

        private string _applicationId;

        private string _recordType;

        #region IDataObject Members

        public object TestIdCriteria()
        {
            return null;
        }

        #endregion

        public MetaData MetaData
        {
            get { return _metadata; }
            set { _metadata = value; }
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string ParentId
        {
            get { return _parentid; }
            set { _parentid = value; }
        }

        public string VaultId
        {
            get { return _vaultid; }
            set { _vaultid = value; }
        }

        public string ApplicationId
        {
            get { return _applicationId; }
            set { _applicationId = value; }
        }

        public string RecordType
        {
            get { return _recordType; }
            set { _recordType = value; }
        }

        #region IAndEqualCriteria Members

        /// <summary>
        /// This is visible only through the interface. Null properties are still yielded as triples
        /// with a null Value rather than skipped.
        /// </summary>
        IEnumerable<ValueTriple> IAndEqualCriteria.Values
        {
            get
            {
                yield return new ValueTriple(typeof(string), "Id", Id);
                yield return new ValueTriple(typeof(string), "ParentId", ParentId);
                yield return new ValueTriple(typeof(string), "VaultId", VaultId);
            }
        }

        #endregion
    }
}
