/*
 * Describes, per record type, where its rows come from and how they join: the primary table path,
 * an optional secondary table path, two tag names, the join column, and a blank record of the
 * matching type. The derived factories reuse the base's primary table, tags and join column, and
 * override only the secondary table and the record type.
 */
using System;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    internal class AllDbRecordFactory
    {
        public virtual string GetPrimaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.AllDbfFullPath;
        }

        public virtual string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            // Only the joining factories supply a secondary table, so callers should ask for one
            // only from them.
            throw new NotSupportedException("This record type has no secondary table");
        }

        public virtual string GetMasterTagName()
        {
            return "ALLKEY_TAG";
        }

        public virtual string GetSlaveTagName()
        {
            return "PRIMTAG";
        }

        public virtual string GetJoinColumnName()
        {
            // Matches the FILENAME column that AllDbRecord maps to DataFile, which Client stores
            // as ClientId.
            return "FILENAME";
        }

        public virtual AllDbRecord NewRecord()
        {
            return new AllDbRecord();
        }

        public virtual Type RecordType()
        {
            return typeof(AllDbRecord);
        }
    }

    // ********** FDIDBF Joins ***********
    internal class AllDbJoinsFdiDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.FdiDbfFullPath;
        }

        /// <summary>
        /// NewRecord and RecordType must name the same class, because Client.GetClients chooses its
        /// GetClient overload from the record's runtime type; this class is what lets the extra fax
        /// and phone fields get filled.
        /// </summary>
        public override AllDbRecord NewRecord()
        {
            return new AllDbJoinsFdiDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(AllDbJoinsFdiDbRecord);
        }
    }

    internal class AllDbJoinsPtpDbRecordFactory : AllDbRecordFactory
    {
        public override string GetSecondaryTableName(HomeBaseLocator homebaseLocator)
        {
            return homebaseLocator.PtpDbfFullPath;
        }

        public override AllDbRecord NewRecord()
        {
            return new AllDbJoinsPtpDbRecord();
        }

        public override Type RecordType()
        {
            return typeof(AllDbJoinsPtpDbRecord);
        }
    }
}
