// Stand-in for the Csla library (3.x API), written for this project.
using System;
using System.ComponentModel;

namespace Csla
{
    /// <summary>
    /// Base of a read-only list. The list refuses changes while IsReadOnly is true, which it is
    /// unless the list's own fetch opens it.
    /// </summary>
    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : BindingList<C>
        where T : ReadOnlyListBase<T, C>
    {
        private bool _isReadOnly = true;

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            protected set { _isReadOnly = value; }
        }

        protected override void InsertItem(int index, C item)
        {
            CheckWritable();
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, C item)
        {
            CheckWritable();
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            CheckWritable();
            base.ClearItems();
        }

        private void CheckWritable()
        {
            if (_isReadOnly)
                throw new NotSupportedException("The list is read-only.");
        }
    }
}
