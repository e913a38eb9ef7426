// Stand-in for the CSharpTest.Net library, written for this project: a stable sort in place.
using System.Collections.Generic;

namespace CSharpTest.Net.Collections
{
    /// <summary>
    /// Sorts a copy top-down, merging halves through a scratch array; a tie takes the left item, so
    /// equal items stay in order.
    /// </summary>
    public static class MergeSort
    {
        /// <summary>Sorts <paramref name="list"/> in place; equal items keep their order.</summary>
        public static void Sort<T>(IList<T> list, IComparer<T> comparer)
        {
            if (list.Count < 2)
                return;
            T[] items = new T[list.Count];
            list.CopyTo(items, 0);
            T[] work = new T[items.Length];
            Sort(items, work, 0, items.Length, comparer ?? Comparer<T>.Default);
            for (int i = 0; i < items.Length; i++)
                list[i] = items[i];
        }

        private static void Sort<T>(T[] items, T[] work, int start, int end, IComparer<T> comparer)
        {
            if (end - start < 2)
                return;
            int mid = (start + end) / 2;
            Sort(items, work, start, mid, comparer);
            Sort(items, work, mid, end, comparer);
            int a = start, b = mid, o = start;
            while (a < mid && b < end)
                work[o++] = comparer.Compare(items[b], items[a]) < 0 ? items[b++] : items[a++];
            while (a < mid) work[o++] = items[a++];
            while (b < end) work[o++] = items[b++];
            System.Array.Copy(work, start, items, start, end - start);
        }
    }
}
