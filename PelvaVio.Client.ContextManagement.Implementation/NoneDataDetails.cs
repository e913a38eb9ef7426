/*
 * Stands for "no item": its identity comes from NoneItemIdentifier for the given context.
 * Properties return fixed values, such as an empty window title, an empty document list and a
 * default variable collection. State is always None, so Enabled is false and every permission flag
 * is false. Operations that need a real item, such as committing, creating uploads, saving notes,
 * or reading the folder or note, throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Constants;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Implementation {
    [Serializable]
    class NoneDataDetails : IItemDataDetails {
        private IApplicationContextDetails _details;
        private ItemObjectIdentifier _id;
        
        internal NoneDataDetails(IApplicationContextDetails details) {
            _details = details;
            _id = ItemObjectIdentifier.NoneItemIdentifier(details);
        }
        #region IItemDataDetails Members

        public ItemObjectIdentifier Id { get { return _id; } }

        public bool ItemEquals(IItemDataDetails details) {
            // Any non-null details in the None state count as equal, whatever their identifier.
            if (null == details) return false;                                
            if (details.State != State) return false;
            return true;
        }

        public void OnCommit(List<IDocument> documents, NoteInfo note) { throw new NotImplementedException(); }

        public IItemDataDetails GetUpdated() {
            return ServiceManager.Instance.Get<IItemDataDetailsFactory>().Refresh(this);
        }

        #endregion

        #region IQBDataInfo Members

        public IDynamicData WindowTitle {
            get { return new DynamicData(delegate { return string.Empty; }); }
        }

        public IDynamicData ScanTitle {
            get {
                // Returns the automatic-naming placeholder itself rather than a real title.
                return new DynamicData(delegate { return DocUpload.UseAutomaticNaming; });
            }
        }

        public DocUpload CreateDocUpload() { throw new NotImplementedException(); }

        public void SaveNote(NoteInfo note) { throw new NotImplementedException(); }

        /// <summary>
        /// Returns an empty enumerator instead of throwing, so code that lists documents works
        /// without an item.
        /// </summary>
        public IDocInfoEnumerator Documents { get { return DocInfoEnumerator.Empty; } }

        public string Folder { get { throw new NotImplementedException(); } }

        public NoteInfo Note { get { throw new NotImplementedException(); } }

        public StandardVariableCollection Details {
            // Each read creates a new default collection for the object type of the none
            // identifier.
            get { return new DefaultStandardVariableCollection(Id.ObjectType); }
        }

        public void Refresh() {
            // Nothing to do.
        }

        public DataState State => DataState.None;

        public QueueName Queue {
            // Builds an immediate queue for the details' user context.
            get { return new ImmediateQueue(((IHaveUserContext) _details).Context); }
        }

        /// <summary>
        /// Always false, because State is fixed at None.
        /// </summary>
        public bool Enabled => State != DataState.None;

        public bool Create => false;

        public bool Delete => false;

        public bool Read => false;

        public bool Write => false;

        #endregion

        #region IHaveUserContext Members

        IUserContext IHaveUserContext.Context { get { return _details.Context; } }
        
        #endregion

        public IApplicationContextDetails ApplicationDetails {
            get {
                return _details;
            }
        }
    }
}
