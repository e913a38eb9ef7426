using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Menus
{
    public partial class MenuInfo
    {
        /// <summary>
        /// The menu item of this menu, made on first use and kept, so its state follows Visible,
        /// Enabled and Text. A click dispatches the menu's event.
        /// </summary>
        ToolStripMenuItem IMenuBuilder.Item
        {
            get
            {
                if (_item == null)
                {
                    _item = new ToolStripMenuItem(_text, _image);
                    _item.Name = _name;
                    _item.Visible = _visible || !ShowOnMenu;
                    _item.Enabled = _enabled;
                    if (_dispatcher != null)
                        _item.Click += (sender, args) => _dispatcher.Dispatch(sender, args);
                }
                return _item;
            }
        }
    }
}
