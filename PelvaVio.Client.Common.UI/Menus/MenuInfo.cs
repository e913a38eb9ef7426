using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.Common.UI.Menus
{
    public partial class MenuInfo : IClone<MenuInfo>, IMenuBuilder
    {
        /// <summary>
        /// New items start visible and enabled; Clone does not copy these flags, the item, the
        /// events or ShowOnMenu, so a clone starts with defaults.
        /// </summary>
        bool _visible = true;
        bool _enabled = true;
        string _name;
        string _text;
        /// <summary>
        /// Constructors that take no parent keep this default, so those items sit at the top level.
        /// </summary>
        string _parent = Menus.Root;
        /// <summary>
        /// None means no separator; Before and After make MenuStructure add one on that side of the
        /// item.
        /// </summary>
        SeparatorInfo _separator = SeparatorInfo.None;
        public event EventHandler VisibleChanged;
        public event EventHandler EnabledChanged;
        public event EventHandler TextChanged;
        ToolStripMenuItem _item;
        IEventDispatcher _dispatcher;
        Image _image;

        /// <summary>
        /// This is for caller use already bound to the thread.
        /// </summary>
        internal IEventDispatcher Dispatcher
        {
            get { return _dispatcher; }
        }

        /// <summary>
        /// Where to inject the separator.
        /// </summary>
        internal SeparatorInfo Separator
        {
            get { return _separator; }
        }

        /// <summary>
        /// The key name for the menu.
        /// </summary>
        internal string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The parent name, which will be "root" if it is a top level menu item.
        /// </summary>
        internal string Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Whether or not the menu is visible.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                // The item is hidden only when ShowOnMenu is true, but the event fires either way
                // so listeners still see the change.
                if (ShowOnMenu && _item != null) _item.Visible = _visible;
                // Handlers run on the caller's thread, after the item has been updated.
                if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Whether or not the menu is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                // Before the item exists only the field is set; the event still fires.
                if (_item != null) _item.Enabled = _enabled;
                if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The text of the menu.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (_item != null) _item.Text = _text;
                // The item is updated before listeners are told, so they read the new text from
                // it.
                if (TextChanged != null) TextChanged(this, EventArgs.Empty);
            }
        }

        private MenuInfo()
        {
        }

        public MenuInfo Clone()
        {
            // Shares the dispatcher and image by reference rather than copying them.
            return new MenuInfo()
                       {
                           _name = _name,
                           _text = _text,
                           _separator = _separator,
                           _dispatcher = _dispatcher,
                           _image = _image,
                           _parent = _parent
                       };
        }

        /// <summary>
        /// Can be located on sub-menus.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, IEventDispatcher dispatcher)
        {
            _name = name;
            _text = text;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Can be located on sub-menus.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, string parent, IEventDispatcher dispatcher)
        {
            _name = name;
            _text = text;
            _parent = parent;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Can be located on sub-menus.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, SeparatorInfo separator, IEventDispatcher dispatcher)
        {
            _name = name;
            _text = text;
            _dispatcher = dispatcher;
            _separator = separator;
        }

        /// <summary>
        /// Creates a new menu item that is on a sub-menu, given the text and the name of
        /// the sub-menu.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, string parent, SeparatorInfo separator, IEventDispatcher dispatcher)
        {
            _name = name;
            _text = text;
            _parent = parent;
            _dispatcher = dispatcher;
            _separator = separator;
        }

        /// <summary>
        /// Creates a new menu item that appears under the root menu.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text)
        {
            _name = name;
            _text = text;
        }

        /// <summary>
        /// Creates a new menu item that appears under the root menu.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, Image image)
        {
            _name = name;
            _text = text;
            _image = image;
        }

        /// <summary>
        /// Creates a new menu item that appears under the root menu.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, Image image, IEventDispatcher dispatcher)
        {
            _name = name;
            _text = text;
            _image = image;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Creates a new menu item that is on a sub-menu, given the text and the name of
        /// the sub-menu.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, string parent)
        {
            _name = name;
            _text = text;
            _parent = parent;
        }

        /// <summary>
        /// Creates a new menu item, allowing specification of a separator bar.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, SeparatorInfo separator)
        {
            _name = name;
            _text = text;
            _separator = separator;
        }

        /// <summary>
        /// Creates a new menu item, allowing specification of a separator bar.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, SeparatorInfo separator, Image image)
        {
            _name = name;
            _text = text;
            _separator = separator;
            _image = image;
        }

        /// <summary>
        /// Creates a new menu item, allowing specification of a separator bar.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, SeparatorInfo separator, Image image, IEventDispatcher dispatcher)
        {
            _name = name;
            _text = text;
            _separator = separator;
            _image = image;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Creates a new sub-menu item item, allowing specification of a separator bar.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        public MenuInfo(string name, string text, string parent, SeparatorInfo separator)
        {
            _name = name;
            _text = text;
            _parent = parent;
            _separator = separator;
        }

        /// <summary>
        /// When false, setting Visible changes only the stored flag, not the shown item.
        /// </summary>
        public bool ShowOnMenu = true;
    }
}
