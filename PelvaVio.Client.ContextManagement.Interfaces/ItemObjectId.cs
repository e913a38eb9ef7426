/*
 * Wraps a transaction id string that round-trips through a property bag under one key and compares
 * by its ordinal string value. Null and empty ids both count as None.
 */
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Core.Constants;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public class ItemObjectId : IPropertyBagItem
    {
        private string _id;

        public ItemObjectId(string id)
        {
            _id = id;
        }

        public bool None
        {
            get { return string.IsNullOrEmpty(_id); }
        }

        #region IPropertyBagItem Members

        public void Add(PropertyBag bag)
        {
            bag.AddValue("Quickbooks.TransactionId", _id);
        }

        public static ItemObjectId Get(PropertyBag bag)
        {
            // Paired with Add, this reads back the same key that Add writes.
            string id = bag.GetSingleValue("Quickbooks.TransactionId");
            return new ItemObjectId(id);
        }

        #endregion

        public override bool Equals(object obj)
        {
            ItemObjectId item = obj as ItemObjectId;
            if (item == null)
            {
                return false;
            }

            // A null id and an empty id are not equal here, even though both report None.
            return item._id == _id;
        }

        public override int GetHashCode()
        {
            // Null maps to 0, so GetHashCode never throws and equal null ids share a hash.
            if (_id == null)
            {
                return 0;
            }

            return _id.GetHashCode();
        }

        public string AsId()
        {
            return _id;
        }

        public override string ToString()
        {
            return _id;
        }
    }
}
