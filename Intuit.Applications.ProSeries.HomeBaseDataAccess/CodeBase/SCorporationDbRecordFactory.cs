/*
 * Gives the AllDbRecordFactory base the S-corporation parts: the locator's SCorporationDbFullPath
 * as the secondary table, a new SCorporationDbRecord on each NewRecord call, and that record's
 * type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    class SCorporationDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.SCorporationDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new SCorporationDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(SCorporationDbRecord);
        }
    }
}
