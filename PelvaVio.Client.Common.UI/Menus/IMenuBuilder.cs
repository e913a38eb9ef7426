/*
 * Internal contract for a type that supplies one menu item.
 */
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Menus
{
    internal interface IMenuBuilder
    {
        ToolStripMenuItem Item { get; }
    }
}
