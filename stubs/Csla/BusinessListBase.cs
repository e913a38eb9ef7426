// Stand-in for the Csla library (3.x API), written for this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    /// <summary>
    /// Base of an editable list of child objects. Items removed or replaced are marked deleted and
    /// kept in DeletedList until the list is saved.
    /// </summary>
    [Serializable]
    public abstract class BusinessListBase<T, C> : BindingList<C>
        where T : BusinessListBase<T, C>
        where C : Core.BusinessBase
    {
        private readonly List<C> _deletedList = new List<C>();
        private bool _isChild;

        public bool IsChild
        {
            get { return _isChild; }
        }

        /// <summary>
        /// Changed when an item was removed or an item is changed.
        /// </summary>
        public virtual bool IsDirty
        {
            get
            {
                if (_deletedList.Count > 0)
                    return true;
                foreach (C item in this)
                {
                    if (item.IsDirty)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Valid when every item is valid.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                foreach (C item in this)
                {
                    if (!item.IsValid)
                        return false;
                }
                return true;
            }
        }

        protected List<C> DeletedList
        {
            get { return _deletedList; }
        }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        // The item leaves the list before it is marked, so the list no longer relays its events.
        protected override void RemoveItem(int index)
        {
            C item = this[index];
            base.RemoveItem(index);
            Deleted(item);
        }

        protected override void SetItem(int index, C item)
        {
            C old = this[index];
            base.SetItem(index, item);
            Deleted(old);
        }

        protected override void ClearItems()
        {
            C[] items = new C[Count];
            CopyTo(items, 0);
            base.ClearItems();
            foreach (C item in items)
            {
                Deleted(item);
            }
        }

        private void Deleted(C item)
        {
            item.MarkDeleted();
            _deletedList.Add(item);
        }

        protected virtual void DataPortal_Create()
        {
            throw new NotSupportedException(GetType().Name + " does not implement DataPortal_Create.");
        }

        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException(GetType().Name + " does not implement DataPortal_Update.");
        }
    }
}
