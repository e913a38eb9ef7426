/*
 * Gives the AllDbRecordFactory base the tax-exempt organization parts: the locator's
 * TaxExemptOrganizationDbFullPath as the secondary table, a new TaxExemptOrganizationDbRecord on
 * each NewRecord call, and the matching record type.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using System;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    class TaxExemptOrganizationDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.TaxExemptOrganizationDbFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new TaxExemptOrganizationDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(TaxExemptOrganizationDbRecord);
        }
    }
}
