/*
 * Builds an OR criteria with exactly one branch, which compares the Name property to the stored
 * string. The name is kept exactly as given, and TestIdCriteria always returns null.
 */
using System;
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.Criteria
{
    /// <summary>
    /// Lookup of Email Templates by Exact Name
    /// </summary>
    [Serializable]
    public class EmailTemplateByName : IOrCriteria
    {
        private String _name;


        public EmailTemplateByName(String name)
        {
            _name = name;
        }

        #region IOrCriteria Members

        public IEnumerable<IAndEqualCriteria> Criteria
        {
            get
            {
                // A new single-pair criteria is built each time the sequence is enumerated.
                yield return AndEqualCriteria.Create<string>("Name", _name);
            }
        }

        public object TestIdCriteria()
        {
            return null;
        }

        #endregion
    }
}
