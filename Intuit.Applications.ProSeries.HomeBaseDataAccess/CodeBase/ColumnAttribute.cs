/*
 * Attaches a column name to a property and records whether that column is primary; a column counts
 * as primary unless the constructor receives false.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;

    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    internal class ColumnAttribute : Attribute
    {
        public string Name { get; private set; }

        public bool IsPrimary { get; private set; }

        public ColumnAttribute(string name, bool isPrimary = true)
        {
            this.Name = name;
            this.IsPrimary = isPrimary;
        }
    }
}
