using System.ComponentModel;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Menus
{
    public partial class IgnoredMenuHost
    {
        /// <summary>An empty menu, so callers can attach it without a null check.</summary>
        ContextMenuStrip IMenuHost.ConstructMenu(IContainer container)
        {
            return container == null ? new ContextMenuStrip() : new ContextMenuStrip(container);
        }
    }
}
