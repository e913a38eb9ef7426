/*
 * Defines name-to-variable dictionaries with case-insensitive keys, an abstract collection that
 * adds description and title texts, and a default collection that returns one type name for all
 * three texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public class VariableCollection : Dictionary<string, Variable>
    {
        /// <summary>
        /// With OrdinalIgnoreCase, "Name" and "name" are the same entry, so adding both throws as a
        /// duplicate key.
        /// </summary>
        public VariableCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        protected string SafeGet(string name)
        {
            Variable var = null;
            string val = string.Empty;
            if(TryGetValue(name, out var))
            {
                // A missing name yields an empty string rather than null; a present variable's
                // value is returned even if it is null.
                val = var.Value;
            }

            return val;
        }
   }

    public abstract class StandardVariableCollection : VariableCollection
    {
        public abstract string Description { get; }
        public abstract string WindowTitle { get; }
        public abstract string ScanTitle { get; }
    }

    public class DefaultStandardVariableCollection : StandardVariableCollection
    {
        public DefaultStandardVariableCollection(ItemObjectType obj)
        {
            // This captures the type's raw name through ToString, not its mapped folder name.
            _obj = obj.ToString();
        }

        public DefaultStandardVariableCollection()
        {
            // Without a type, all three texts are empty strings.
            _obj = string.Empty;
        }

        public override string Description
        {
            get { return _obj.ToString(); }
        }

        public override string WindowTitle
        {
            get { return _obj.ToString(); }
        }

        public override string ScanTitle
        {
            get { return _obj.ToString(); }
        }

        string _obj;
    }

    /// <summary>
    /// A variable that can be populated by a plugin module.
    /// We can retrieve these variables from the plugin module and stash them into a word document
    /// </summary>
    public class Variable
    {
        string _name;
        string _value;
        public string Name { get { return _name; } }
        public string Value { get { return _value; } }
        /// <summary>
        /// Name and value are fixed at construction.
        /// </summary>
        public Variable(string name, string value)
        {
            _name = name;
            _value = value;
        }
    }
}
