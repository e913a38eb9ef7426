using System;

namespace PelvaVio.Shared.AutoNaming
{
    /// <summary>
    /// Names one record by its type and id. Used as a dictionary key, so two ids with the same
    /// type and id are equal.
    /// </summary>
    public class RecordTypeId
    {
        public string RecordType { get; set; }
        public string RecordId { get; set; }

        public override bool Equals(object obj)
        {
            RecordTypeId other = obj as RecordTypeId;
            if (other == null)
            {
                return false;
            }

            return String.Equals(RecordType, other.RecordType) && String.Equals(RecordId, other.RecordId);
        }

        public override int GetHashCode()
        {
            int hash = RecordType == null ? 0 : RecordType.GetHashCode();
            return (hash * 31) ^ (RecordId == null ? 0 : RecordId.GetHashCode());
        }
    }
}
