/*
 * Adapts a MenuOpeningEvent to a MenuHost. Each override passes the menu key and value straight to
 * the matching MenuHost method, so handlers of the event can enable, retitle, show or hide menu
 * items.
 */
using BelnoRen.Exceptions;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.UI.Menus
{
    internal class UpdateMenuEvent : MenuOpeningEvent
    {
        readonly MenuHost _menu;

        internal UpdateMenuEvent(MenuHost mnu)
        {
            _menu = mnu;
        }

        public override void EnableMenu(string menuKey, bool enable)
        {
            _menu.Enable(menuKey, enable);
        }

        public override void SetMenuText(string menuKey, string text)
        {
            _menu.SetText(menuKey, text);
        }

        public override void ShowHideMenu(string menuKey, bool show)
        {
            _menu.ShowMenu(menuKey, show);
        }
    }
}
