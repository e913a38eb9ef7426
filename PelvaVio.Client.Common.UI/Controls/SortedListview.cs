using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace PelvaVio.Client.Common.UI.Controls {
    /// <summary>
    /// Adds support for sorting to the .NET ListView class by implementing
    /// IComparer.
    /// To specify a custom sort procedure, inherit from this class and override the CompareItems method
    /// </summary>    
    public class SortedListView : ListView, IComparer {
        public int SortColumn { get; set; }

        private readonly IComparer<object> DefaultComparer = Comparer<object>.Default;

        public SortedListView() {
            View = View.Details;
            ListViewItemSorter = this;
            HeaderStyle = ColumnHeaderStyle.Clickable;
            Sorting = SortOrder.Ascending;
        }


        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);

            if (Visible)
                Sort();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e) {
            base.OnColumnClick(e);

            // Clicking the same column again flips the order; a new column always starts
            // ascending.
            if (SortColumn == e.Column) {
                Sorting = Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            } else {
                Sorting = SortOrder.Ascending;
                SortColumn = e.Column;
            }
            Sort();
        }

        protected virtual int CompareItems(ListViewItem a, ListViewItem b) {
            int col = SortColumn;
            // A negative SortColumn makes every pair equal, so the current order is kept.
            if (col < 0)
                return 0;

            object x = null, y = null;

            if (a.SubItems.Count > col) //If there are less subitems than the column, the value stays empty
            {
                ListViewItem.ListViewSubItem subItem = a.SubItems[col];
                // A Tag wins over the text, so callers can store typed values, such as dates or
                // numbers, to sort by.
                x = subItem.Tag ?? subItem.Text;
            }

            if (b.SubItems.Count > col) {
                ListViewItem.ListViewSubItem subItem = b.SubItems[col];
                y = subItem.Tag ?? subItem.Text;
            }

            // Two strings are compared ignoring case and culture; other values use their own
            // CompareTo.
            if (x is string && y is string)
                return StringComparer.InvariantCultureIgnoreCase.Compare(x, y);
            if (x is IComparable)
                return ((IComparable)x).CompareTo(y);

            // When neither value can be compared, it falls back to the default comparer on the
            // items, which can throw unless the items themselves are comparable.
            return DefaultComparer.Compare(a, b);
        }

        int IComparer.Compare(object x, object y) {
            if (Sorting == SortOrder.None)
                return 0;

            int result = CompareValues(x, y);
            // Descending flips only the sign, so any positive or negative result becomes -1 or 1,
            // and ties stay 0.
            return Sorting == SortOrder.Ascending ? result : result < 0 ? 1 : result > 0 ? -1 : 0;
        }

        private int CompareValues(object x, object y) {
            ListViewItem a = x as ListViewItem;
            ListViewItem b = y as ListViewItem;

            if (a == null && b == null)
                return 0;

            // Null items sort before real items.
            if (a == null)
                return -1;

            if (b == null)
                return 1;

            // Any exception during comparison falls back to comparing the item texts, so one bad value
            // does not stop the sort.
            try {
                return CompareItems(a, b);

            } catch {
                //Default sort
                return StringComparer.InvariantCultureIgnoreCase.Compare(a.Text, b.Text);
            }

        }
    }
}
