// Stand-in for the Csla library (3.x API), written for this project.
using System;
using System.Collections.Generic;

namespace Csla.Validation
{
    /// <summary>
    /// The rules of one business object, by property, and the rules it currently breaks.
    /// </summary>
    [Serializable]
    public class ValidationRules
    {
        [NonSerialized] private object _target;
        [NonSerialized] private List<KeyValuePair<string, RuleHandler>> _rules;
        private readonly BrokenRulesCollection _brokenRules = new BrokenRulesCollection();

        internal ValidationRules()
        {
        }

        internal bool IsValid
        {
            get { return _brokenRules.ErrorCount == 0; }
        }

        internal BrokenRulesCollection BrokenRules
        {
            get { return _brokenRules; }
        }

        internal void SetTarget(object target)
        {
            _target = target;
            _rules = new List<KeyValuePair<string, RuleHandler>>();
        }

        public void AddRule(RuleHandler handler, string propertyName)
        {
            _rules.Add(new KeyValuePair<string, RuleHandler>(propertyName, handler));
        }

        /// <summary>
        /// Runs every rule of the object.
        /// </summary>
        public void CheckRules()
        {
            _brokenRules.Clear();
            foreach (KeyValuePair<string, RuleHandler> rule in _rules)
            {
                Run(rule);
            }
        }

        /// <summary>
        /// Runs the rules of one property, in the order they were added; each failing rule is
        /// listed.
        /// </summary>
        public void CheckRules(string propertyName)
        {
            _brokenRules.RemoveProperty(propertyName);
            foreach (KeyValuePair<string, RuleHandler> rule in _rules)
            {
                if (rule.Key == propertyName)
                    Run(rule);
            }
        }

        private void Run(KeyValuePair<string, RuleHandler> rule)
        {
            RuleArgs args = new RuleArgs(rule.Key);
            if (!rule.Value(_target, args))
                _brokenRules.Add(new BrokenRule(rule.Key, args.Description, args.Severity));
        }
    }
}
