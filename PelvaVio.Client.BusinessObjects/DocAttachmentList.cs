/*
 * Keeps a child CSLA list of DocAttachment items and disposes each attachment as it leaves the
 * list, whether through RemoveItem, ClearItems or Dispose. Saving the list disposes the items in
 * DeletedList. The list reports itself valid only when it holds exactly one attachment and the
 * base checks pass.
 */
using System;

using BelnoRen.Client;
using PelvaVio;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Utils;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

using Csla;
using Csla.Core;
using System.IO;
using Ionic.Zip;

namespace PelvaVio.Client.BusinessObjects
{
    public class DocAttachmentList : BusinessListBase<DocAttachmentList, DocAttachment>, IDisposable
    {
        private DocAttachmentList()
        {
            // MarkAsChild makes the list save through its parent rather than on its own.
            MarkAsChild();
        }

        #region Factory Methods

        public static DocAttachmentList New()
        {
            DocAttachmentList list = DataPortal.Create<DocAttachmentList>();

            return list;
        }

        [RunLocal]
        protected override void DataPortal_Create()
        {

        }
        #endregion

        #region Data Access

        /// <summary>
        /// This override only releases attachments that were already removed; it makes no server
        /// call for the items still in the list.
        /// </summary>
        protected override void DataPortal_Update()
        {
            foreach (DocAttachment doc in DeletedList)
            {
                doc.Dispose();
            }

        }
        #endregion

        protected override void ClearItems()
        {
            foreach (DocAttachment doc in this)
            {
                doc.Dispose();
            }
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            // Disposes the attachment before the base call removes it, so the caller does not have
            // to release it separately.
            this[index].Dispose();
            base.RemoveItem(index);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Disposal empties the list through ClearItems, which disposes each attachment before
            // the base clear.
            ClearItems();
        }
        #endregion

        #region Accessors
        
        public DocAttachment this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                SetItem(index, value);
            }
        }

        #endregion

        public override bool IsValid
        {
            get
            {
                // An empty list or a list of two or more makes the list invalid, even when every
                // item is valid.
                return base.IsValid && this.Count == 1;
            }
        }
    }
}
