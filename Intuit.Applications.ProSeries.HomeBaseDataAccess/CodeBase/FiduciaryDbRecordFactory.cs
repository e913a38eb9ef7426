/*
 * Gives the AllDbRecordFactory base the fiduciary-specific parts: the locator's fiduciary database
 * path as the secondary table, a new FiduciaryDbRecord on each NewRecord call, and that record's
 * type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    internal class FiduciaryDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.FiduciaryDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new FiduciaryDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(FiduciaryDbRecord);
        }
    }
}
