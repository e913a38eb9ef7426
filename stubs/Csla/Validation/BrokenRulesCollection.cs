// Stand-in for the Csla library (3.x API), written for this project.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace Csla.Validation
{
    /// <summary>
    /// The rules an object currently breaks. ToString gives their descriptions, one per line.
    /// </summary>
    [Serializable]
    public class BrokenRulesCollection : ReadOnlyCollection<BrokenRule>
    {
        internal BrokenRulesCollection()
            : base(new List<BrokenRule>())
        {
        }

        /// <summary>
        /// This stub makes ErrorCount internal. In Csla 3.x, ErrorCount is public, and the
        /// collection also offers WarningCount and InformationCount, which this stub does not have.
        /// </summary>
        internal int ErrorCount
        {
            get
            {
                int count = 0;
                foreach (BrokenRule rule in this)
                {
                    if (rule.Severity == RuleSeverity.Error)
                        count++;
                }
                return count;
            }
        }

        internal void Add(BrokenRule rule)
        {
            Items.Add(rule);
        }

        internal void Clear()
        {
            Items.Clear();
        }

        internal void RemoveProperty(string propertyName)
        {
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (Items[i].Property == propertyName)
                    Items.RemoveAt(i);
            }
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (BrokenRule rule in this)
            {
                if (text.Length > 0)
                    text.Append(Environment.NewLine);
                text.Append(rule.Description);
            }
            return text.ToString();
        }
    }
}
