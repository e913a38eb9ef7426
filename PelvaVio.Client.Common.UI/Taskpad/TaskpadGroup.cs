using System;
using System.Collections.Generic;

namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>
    /// One launch-pad button: title, description, icon, the link its click opens (menu://, http,
    /// mailto; may be null) and the links listed under it.
    /// </summary>
    public class TaskpadGroup
    {
        private readonly string _title;
        private readonly string _description;
        private readonly string _link;
        private readonly TaskpadIcons _icon;
        private readonly List<TaskpadItem> _items;

        public TaskpadGroup(string title, string description, string link, TaskpadIcons icon, params TaskpadItem[] items)
        {
            _title = title;
            _description = description;
            _link = link;
            _icon = icon;
            _items = new List<TaskpadItem>(items);
        }

        public IEnumerable<TaskpadItem> Items
        {
            get { return _items; }
        }

        /// <summary>False for a group without title or with a link that is no absolute URI.</summary>
        public bool IsValid(out string title, out string description, out Uri uri, out TaskpadIcons icon)
        {
            title = _title;
            description = _description ?? string.Empty;
            icon = _icon;
            uri = null;
            if (string.IsNullOrEmpty(_title))
                return false;
            return _link == null || Uri.TryCreate(_link, UriKind.Absolute, out uri);
        }
    }
}
