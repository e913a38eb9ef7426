/*
 * Gives the AllDbRecordFactory base the corporation-specific parts: the locator's corporation
 * database path as the secondary table, a fresh CorporationDbRecord on each NewRecord call, and
 * that record's type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    internal class CorporationDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.CorporationDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new CorporationDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(CorporationDbRecord);
        }
    }
}
