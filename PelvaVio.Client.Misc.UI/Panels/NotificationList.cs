/*
 * Shows notifications in a two-column list of time and title, with the selected row's message in a
 * read-only text box below it. Each row keeps its notification in Tag, which the selection handler
 * reads to fill the text box. MarkAsRead passes on the same list the constructor received.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// Lists server notifications (unread first in bold): time, title and message of the selected one.
    /// </summary>
    public class NotificationList : UserControl
    {
        private readonly IList<ClientNotification> _messages;
        private readonly ListView _list;
        private readonly TextBox _message;

        public NotificationList(IList<ClientNotification> messages)
        {
            // A null list becomes an empty one, so the loop and MarkAsRead need no null checks.
            _messages = messages ?? new List<ClientNotification>();

            _list = new ListView { Dock = DockStyle.Top, Height = 150, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            _list.Columns.Add("Date", 130);
            _list.Columns.Add("Title", 300);
            _message = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            // The Fill text box is added before the Top list, so the list docks first and the text
            // box takes the space left.
            Controls.Add(_message);
            Controls.Add(_list);

            foreach (ClientNotification item in _messages)
            {
                // Tag holds the notification so the selection handler can read its Message.
                var row = new ListViewItem(new[] { item.Time.ToString("g"), item.Title }) { Tag = item };
                if (!item.HasRead)
                    row.Font = new System.Drawing.Font(_list.Font, System.Drawing.FontStyle.Bold);
                _list.Items.Add(row);
            }
            _list.SelectedIndexChanged += delegate
            {
                // This also runs when the selection is cleared, so the text box is emptied when no
                // row is selected.
                _message.Text = _list.SelectedItems.Count == 0 ? String.Empty : ((ClientNotification)_list.SelectedItems[0].Tag).Message;
            };
            // With no notifications nothing is selected and the text box stays empty.
            if (_list.Items.Count > 0)
                _list.Items[0].Selected = true;
        }

        /// <summary>
        /// Marks every listed notification as read on the server.
        /// </summary>
        public void MarkAsRead()
        {
            // The whole list goes to the server, including notifications that are already read.
            ClientNotification.MarkAsRead(_messages);
        }
    }
}
