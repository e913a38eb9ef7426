using System.Collections.Generic;

namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>One side of the launch pad: its button groups, top to bottom.</summary>
    public class TaskpadSide
    {
        private readonly List<TaskpadGroup> _groups;

        public TaskpadSide(params TaskpadGroup[] groups)
        {
            _groups = new List<TaskpadGroup>(groups);
        }

        public IEnumerable<TaskpadGroup> Groups
        {
            get { return _groups; }
        }
    }
}
