/*
 * Implements IOrCriteria with an empty Criteria sequence and a TestIdCriteria that returns null,
 * so callers get no AND branches and no single-id value.
 */
using System.Collections;
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public class AllCriteria  :IOrCriteria
    {
                #region IOrCriteria Members

        public IEnumerable<IAndEqualCriteria> Criteria
        {
            get
            {

                yield break;
            }
        }

        #endregion

        #region IDataObject Members

        public object TestIdCriteria()
        {
            return null;
        }

        #endregion
    }
}
