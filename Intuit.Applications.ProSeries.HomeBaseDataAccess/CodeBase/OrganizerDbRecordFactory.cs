/*
 * Gives the AllDbRecordFactory base the organizer-specific parts: the locator's organizer database
 * path as the secondary table, a new OrganizerDbRecord on each NewRecord call, and that record's
 * type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    class OrganizerDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.OrganizerDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new OrganizerDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(OrganizerDbRecord);
        }
    }
}
