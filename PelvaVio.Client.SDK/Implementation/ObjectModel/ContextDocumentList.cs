/*
 * Document list bound to one item's details: refreshing, enumerating and creating uploads are
 * handed to that details object, and the count, auto name, auto description and attach permission
 * are read from it. Any property change on the details clears the base list's cache, so the next
 * read rebuilds it.
 */
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ContextDocumentList : AbstractDocumentList
    {
        /// <summary>
        /// Defines a ContextDocumentList that is silly and has no documents 
        /// </summary>
        public static readonly IContextDocumentList Empty = new EmptyDocumentList();

        private readonly ItemDetailInfo _details;

        public ContextDocumentList(ItemDetailInfo details)
        {
            _details = details;
            // Subscribes for the lifetime of the details object, so every property change,
            // whatever its name, drops the cached documents.
            _details.PropertyChanged += (param0, param1) => ClearCached();
        }

        protected override void RefreshContext()
        {
            _details.Refresh();
        }

        protected override IDocInfoEnumerator GetDocuments()
        {
            return _details.GetDocuments();
        }

        protected override DocUpload CreateUpload()
        {
            return _details.CreateDocUpload();
        }

        public override int Count
        {
            // DocCount is narrowed to int with an unchecked cast.
            get { return (int) _details.DocCount; }
        }

        public override string AutoName
        {
            get { return _details.DocumentAutoName; }
        }

        public override string AutoDescription
        {
            get { return _details.AutoDescription; }
        }

        public override bool CanAttach
        {
            // Attaching is allowed only when the folder access grants Create.
            get { return _details.FolderAccess.Create; }
        }
    }
}
