// Stand-in for the Google.ProtocolBuffers library, written for this project: the list behind a
// repeated field. It is changeable while the builder owns it and frozen once the message is built.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Google.ProtocolBuffers.Collections
{
    public interface IPopsicleList<T> : IList<T>
    {
        void Add(IEnumerable<T> collection);
    }

    [System.Serializable]
    public sealed class PopsicleList<T> : IPopsicleList<T>
    {
        private readonly List<T> items = new List<T>();
        private bool readOnly;

        /// <summary>Freezes the list; any later change throws NotSupportedException.</summary>
        public void MakeReadOnly()
        {
            readOnly = true;
        }

        private void ValidateModification()
        {
            if (readOnly)
                throw new NotSupportedException("List is read-only");
        }

        private static void ValidateItem(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "A repeated field cannot hold null.");
        }

        public void Add(IEnumerable<T> collection)
        {
            ValidateModification();
            if (collection == null)
                throw new ArgumentNullException("collection");
            // Items are checked and added one at a time, so a null partway through leaves the
            // items before it in the list; the library checks the whole collection before adding
            // any.
            foreach (T item in collection)
            {
                ValidateItem(item);
                items.Add(item);
            }
        }

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            ValidateModification();
            ValidateItem(item);
            items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            ValidateModification();
            items.RemoveAt(index);
        }

        public T this[int index]
        {
            get { return items[index]; }
            set
            {
                ValidateModification();
                ValidateItem(value);
                items[index] = value;
            }
        }

        public void Add(T item)
        {
            ValidateModification();
            ValidateItem(item);
            items.Add(item);
        }

        public void Clear()
        {
            ValidateModification();
            items.Clear();
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return readOnly; }
        }

        public bool Remove(T item)
        {
            ValidateModification();
            return items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
