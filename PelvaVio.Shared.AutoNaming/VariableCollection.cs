/*
 * A name-to-variable map with case-insensitive keys, plus helpers that read values as strings and
 * replace entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PelvaVio.Shared.AutoNaming
{
    public class VariableCollection : Dictionary<string, Variable>
    {
        public VariableCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// A missing name and a null value both give the empty string.
        /// </summary>
        public string Get(string name)
        {
            Variable v = null;
            Object o = null;

            if (this.TryGetValue(name, out v))
            {
                o = v.Value;
            }

            return o == null ? string.Empty : o.ToString();
        }

        /// <summary>
        /// Removes any existing entry first, so the last Set for a name wins.
        /// </summary>
        public void Set(string name, string value)
        {
            if (this.ContainsKey(name))
            {
                this.Remove(name);
            }

            this.Add(name, new Variable(name, value));
        }

        /// <summary>
        /// Writes one line per variable, using each variable's own ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (Variable v in this.Values)
            {
                builder.AppendLine(v.ToString());
            }

            return builder.ToString();
        }
    }
}
