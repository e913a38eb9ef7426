/*
 * Gives the AllDbRecordFactory base the estate-specific parts: the locator's estate database path
 * as the secondary table, a new EstateDbRecord on each NewRecord call, and that record's type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    internal class EstateDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.EstateDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new EstateDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(EstateDbRecord);
        }
    }
}
