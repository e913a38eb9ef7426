/*
 * Gives the AllDbRecordFactory base the gift-specific parts: the locator's gift database path as
 * the secondary table, a new GiftDbRecord on each NewRecord call, and that record's type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    internal class GiftDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.GiftDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new GiftDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(GiftDbRecord);
        }
    }
}
