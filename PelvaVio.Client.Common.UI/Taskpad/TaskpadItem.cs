using System;

namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>A link listed under a launch-pad button.</summary>
    public class TaskpadItem
    {
        private readonly string _title;
        private readonly string _link;
        public readonly string Description;

        public TaskpadItem(string title, string description, string link)
        {
            _title = title;
            Description = description;
            _link = link;
        }

        /// <summary>False for an item without title or without an absolute URI.</summary>
        public bool IsValid(out string title, out Uri uri)
        {
            title = _title;
            uri = null;
            return !string.IsNullOrEmpty(_title) && Uri.TryCreate(_link, UriKind.Absolute, out uri);
        }
    }
}
