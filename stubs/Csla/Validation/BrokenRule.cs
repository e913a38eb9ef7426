// Stand-in for the Csla library (3.x API), written for this project.
using System;

namespace Csla.Validation
{
    /// <summary>
    /// One broken rule: the property, the rule's description and its severity.
    /// </summary>
    [Serializable]
    public class BrokenRule
    {
        private readonly string _property;
        private readonly string _description;
        private readonly RuleSeverity _severity;

        internal BrokenRule(string property, string description, RuleSeverity severity)
        {
            _property = property;
            _description = description;
            _severity = severity;
        }

        internal string Property
        {
            get { return _property; }
        }

        internal string Description
        {
            get { return _description; }
        }

        internal RuleSeverity Severity
        {
            get { return _severity; }
        }
    }
}
