/*
 * Turns collections and item containers into arrays or read-only views, either sharing the
 * elements or cloning each one through IClone. Each method returns an empty result instead of
 * throwing when it is given null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PelvaVio.Core.Utils
{
    public static class CollectionHelper
    {
        public static T[] ShallowCopy<T>(ICollection<T> rhs)
        {
            if (rhs == null || rhs.Count == 0)
                return new T[0];

            T[] list = new T[rhs.Count];
            int i = 0;
            // Elements are copied by reference, so the new array shares its objects with rhs.
            foreach (T item in rhs)
                list[i++] = item;

            return list;
        }

        public static ReadOnlyCollection<T> MakeReadOnly<T>(IItemContainer<T> rhs)
        {
            if (rhs == null || rhs.Items == null)
            {
                T[] list = new T[0];
                return new ReadOnlyCollection<T>(list);
            }

            // The view wraps rhs.Items without copying it, so later changes to elements of that
            // array show through the view.
            return new ReadOnlyCollection<T>(rhs.Items);
        }

        public static T[] CopyItems<T>(IItemContainer<T> rhs)
            where T : IClone<T>
        {
            if (rhs == null || rhs.Items == null)
                return new T[0];

            T[] list = new T[rhs.Items.Length];
            for (int i = 0; i < rhs.Items.Length; ++i)
            {
                // A null element throws here because Clone is called on it.
                list[i] = rhs.Items[i].Clone();
            }

            return list;
        }

        public static T[] Copy<T>(ICollection<T> rhs)
            where T : IClone<T>
        {
            if (rhs == null)
                return new T[0];

            T[] list = new T[rhs.Count];
            int i = 0;
            foreach (T item in rhs)
            {
                list[i] = item.Clone();
                ++i;
            }

            return list;
        }

        public static A[] Transform<A, B>(ICollection<B> rhs, ConvertFrom<A, B> convert)
        {
            if (rhs == null)
                return new A[0];

            A[] arr = new A[rhs.Count];
            int i = 0;
            foreach (B item in rhs)
            {
                // convert is called once per element, in enumeration order.
                arr[i] = convert(item);
                ++i;
            }

            return arr;
        }
    }
}
