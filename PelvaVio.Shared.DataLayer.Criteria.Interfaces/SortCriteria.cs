using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    /// <summary>
    /// Defines a criteria for sorting based on property and direction.
    /// </summary>
    public class SortCriteria
    {
        private String _property;
        private SortDirection _sort;

        /// <summary>
        /// The serializer needs a parameterless constructor. Property stays null and the direction
        /// keeps its default.
        /// </summary>
        [Obsolete("For serializer only, do not use")]
        public SortCriteria() { }
        public SortCriteria(string property, SortDirection direction)
        {
            _property = property;
            _sort = direction;
        }
        /// <summary>
        /// Defaults the sort direction to ascending.
        /// </summary>
        public SortCriteria(string property) : this(property, SortDirection.Asc) { }

        public String Property
        {
            get
            {
                return _property;
            }
        }
        public SortDirection SortDirection
        {
            get
            {
                return _sort;
            }
        }

        /// <summary>
        ///  Creates an array of sort criterias, all ASC, given the property names.
        /// </summary>
        /// <param name="properties">Properties to be ASC sorted on.</param>
        /// <returns>Array of ASC sort criterias.</returns>
        public static SortCriteria[] CreateAsc(params string[] properties)
        {
            // Keeps the order of the names given, which sets the sort priority.
            List<SortCriteria> all = new List<SortCriteria>();
            foreach (String str in properties)
            {
                all.Add(new SortCriteria(str, SortDirection.Asc));
            }

            return all.ToArray();
        }
        /// <summary>
        ///  Creates an array of sort criterias, all DESC, given the property names.
        /// </summary>
        /// <param name="properties">Properties to be DESC sorted on.</param>
        /// <returns>Array of DESC sort criterias.</returns>
        public static SortCriteria[] CreateDesc(params string[] properties)
        {
            List<SortCriteria> all = new List<SortCriteria>();
            foreach (String str in properties)
            {
                all.Add(new SortCriteria(str, SortDirection.Desc));
            }

            return all.ToArray();
        }
    }
}
