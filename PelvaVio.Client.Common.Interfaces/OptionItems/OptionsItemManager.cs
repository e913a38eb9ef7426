using System;
using System.Collections.Generic;

namespace PelvaVio.Client.Common.Interfaces.OptionItems
{
    /// <summary>
    /// Groups items as tab, then section, then items; keeps a tab order and sorts each section's
    /// items by SectionOrder.
    /// </summary>
    public class OptionsItemManager
    {
        private Dictionary<string, Dictionary<string, List<IOptionsDlgItem>>> _items
            = new Dictionary<string, Dictionary<string, List<IOptionsDlgItem>>>();

        private List<string> _tabOrder = new List<string>();

        /// <summary>
        /// An empty array gives no tabs; a null TabName or SectionName makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public OptionsItemManager(IOptionsDlgItem[] items)
        {
            // Place each item in a tab and section from best to worst order. 

            Dictionary<string, int> tabOrders = new Dictionary<string, int>();

            foreach (IOptionsDlgItem item in items)
            {
                PlaceItemInTab(item, tabOrders);
            }

            // arrange tabs by their collective tab order from best to worst.

            List<KeyValuePair<string, int>> tabOrdersList = new List<KeyValuePair<string, int>>(tabOrders);
            // Ascending by tab order; List.Sort is unstable, so tabs with equal order have no
            // fixed sequence.
            tabOrdersList.Sort(delegate(KeyValuePair<string, int> a, KeyValuePair<string, int> b)
                                   {
                                       if (a.Value > b.Value) return 1;
                                       return a.Value < b.Value ? -1 : 0;
                                   });

            foreach (KeyValuePair<string, int> order in tabOrdersList)
            {
                _tabOrder.Add(order.Key);
            }
        }

        private void PlaceItemInTab(IOptionsDlgItem item, Dictionary<string, int> tabOrders)
        {
            Dictionary<string, List<IOptionsDlgItem>> tab;

            if (!_items.TryGetValue(item.TabName, out tab))
            {
                _items.Add(item.TabName, tab = new Dictionary<string, List<IOptionsDlgItem>>());
            }

            // Determine tab order for this item as average of item's tabOrder and current average.

            int savedTabOrder;

            int itemTabOrder = item.TabOrder;

            if (tabOrders.TryGetValue(item.TabName, out savedTabOrder))
            {
                // This is a running average, so later items weigh more: orders 10, 20, 30 give
                // (10+20)/2=15, then (15+30)/2=22.
                itemTabOrder = (itemTabOrder + savedTabOrder) / 2;
            }

            // save tab order 
            tabOrders[item.TabName] = itemTabOrder;

            // Lastly place item in section

            PlaceItemInSection(tab, item);
        }

        private void PlaceItemInSection(Dictionary<string, List<IOptionsDlgItem>> section, IOptionsDlgItem item)
        {
            List<IOptionsDlgItem> panels;

            if (!section.TryGetValue(item.SectionName, out panels))
            {
                section.Add(item.SectionName, panels = new List<IOptionsDlgItem>());
            }

            // add item to panels list in best to worst order
            panels.Add(item);
            // Re-sorted after every add, so the list is always ascending by SectionOrder.
            panels.Sort(delegate(IOptionsDlgItem a, IOptionsDlgItem b)
                            {
                                if (a.SectionOrder > b.SectionOrder) return 1;
                                return a.SectionOrder < b.SectionOrder ? -1 : StringComparer.Ordinal.Compare(a.SectionName, b.SectionName);
                            });
        }

        /// <summary>
        /// Returns an array of tab names in Tab Order.
        /// </summary>
        public string[] TabNames
        {
            get { return _tabOrder.ToArray(); }
        }

        /// <summary>
        /// Returns the sections that belong to the specified tab in Section Order
        /// </summary>
        public string[] SectionsByTab(string tab)
        {
            // to determine section order, average the section order for all items in the section.

            List<KeyValuePair<string, int>> sectionOrders = new List<KeyValuePair<string, int>>();

            // Throws KeyNotFoundException for a tab that has no items.
            Dictionary<string, List<IOptionsDlgItem>> sections = _items[tab];

            foreach (KeyValuePair<string, List<IOptionsDlgItem>> x in sections)
            {
                // average sectionorder for this section

                int count = 0;

                foreach (IOptionsDlgItem item in x.Value)
                {
                    count += item.SectionOrder;
                }

                // Integer mean of the items' orders, e.g. 5 and 8 give 6; a section always holds
                // at least one item, so there is no divide by zero.
                sectionOrders.Add(new KeyValuePair<string, int>(x.Key, count / x.Value.Count));
            }

            // Ascending by that mean; sections with equal means have no fixed sequence.
            sectionOrders.Sort(delegate(KeyValuePair<string, int> a, KeyValuePair<string, int> b)
                                   {
                                       if (a.Value > b.Value) return 1;
                                       return a.Value < b.Value ? -1 : 0;
                                   });

            string[] result = new string[sectionOrders.Count];

            for (int i = 0; i < sectionOrders.Count; i++)
            {
                result[i] = sectionOrders[i].Key;
            }

            return result;
        }

        /// <summary>
        /// Returns the options dlg items for this particular panel.
        /// </summary>
        public IOptionsDlgItem[] SectionPanels(string tab, string section)
        {
            // Both tab and section must exist or KeyNotFoundException is thrown; returns a copy in
            // SectionOrder.
            return _items[tab][section].ToArray();
        }
    }
}
