/*
 * Builds a tree of menu nodes and turns it into Windows Forms tool strip items. Each node holds a
 * MenuInfo, or none for the root. Children are kept in order in a linked list filled by AddToBegin
 * and AddToEnd. Reading Children walks the tree depth first, adds separators, and attaches each
 * node's own children to that node's item as drop-down entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Menus
{
    internal class MenuStructure
    {
        LinkedList<MenuStructure> _children = new LinkedList<MenuStructure>();
        MenuInfo _info;

        internal MenuInfo Info
        {
            get { return _info; }
        }

        internal bool Root
        {
            get { return _info == null; }
        }

        internal ToolStripItem[] Children
        {
            get
            {
                List<ToolStripItem> list = new List<ToolStripItem>();
                // The counter is shared by all siblings in a single read, which keeps separator
                // names distinct: a first child named a with Before and a second child named b
                // with After give atoolStripSeparator0 and btoolStripSeparator1.
                int separatorCount = 0;
                foreach (MenuStructure y in _children)
                {
                    if (y.Info.Separator == SeparatorInfo.Before)
                    {
                        ToolStripSeparator ts = new ToolStripSeparator();
                        ts.Name = y.Info.Name + @"toolStripSeparator" + separatorCount.ToString();
                        separatorCount++;
                        ts.Size = new System.Drawing.Size(202, 6);
                        list.Add(ts);
                    }
                    IMenuBuilder ib = y.Info;
                    list.Add(ib.Item);
                    if (y.Info.Separator == SeparatorInfo.After)
                    {
                        ToolStripSeparator ts = new ToolStripSeparator();
                        ts.Name = y.Info.Name + @"toolStripSeparator" + separatorCount.ToString();
                        separatorCount++;
                        ts.Size = new System.Drawing.Size(202, 6);
                        list.Add(ts);
                    }

                    // This recursion makes the grandchildren drop-down entries of this child's
                    // item, while only direct children go into the array that is returned.
                    ToolStripItem[] items = y.Children;
                    if (items.Length > 0)
                        ib.Item.DropDownItems.AddRange(items);
                }
                return list.ToArray();
            }
        }

        internal MenuStructure(MenuInfo info)
        {
            _info = info;
        }

        internal MenuStructure()
        {
        }
        internal void AddToBegin(MenuStructure child)
        {
            _children.AddFirst(child);
        }

        internal void AddToEnd(MenuStructure child)
        {
            _children.AddLast(child);
        }
    }
}
