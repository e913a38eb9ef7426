/*
 * Gives the AllDbRecordFactory base the nonresident-specific parts: the locator's
 * NonResidentialDbFullPath as the secondary table, a new NonResidentialDbRecord on each NewRecord
 * call, and that record's type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    class NonResidentialDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.NonResidentialDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new NonResidentialDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(NonResidentialDbRecord);
        }
    }
}
