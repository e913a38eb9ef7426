/*
 * Represents an item type that keeps its raw name for display and None checks. The folder name
 * mapped by the context is what it compares, hashes, writes to property bags and uses to build
 * queue names. Get rebuilds an instance by reading that folder value back and mapping it again.
 */
using System;
using PelvaVio.Core.Log;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Core.Constants;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public class ItemObjectType : IPropertyBagItem
    {
        private static ILog Logger = LogManager.GetLogger();

        private string _type;
        private string _compareType;
        private IApplicationContextDetails _context;

        public ItemObjectType(IApplicationContextDetails ctx, string type)
        {
            _context = ctx;
            _type = type;
            // The mapping is done once, here; the context is also kept for building QueueName.
            _compareType = ctx.MapTypeToFolder(type);
        }

        public bool None
        {
            get
            {
                // None looks at the raw name: null, empty or the known none-item name.
                return string.IsNullOrEmpty(_type) ||
                    _type == KnownObjectNames.NONE_ITEM_TYPE.Value;
            }
        }

        public override bool Equals(object obj)
        {
            ItemObjectType type = obj as ItemObjectType;
            if (type == null)
            {
                return false;
            }

            // Two types with different raw names are equal when the context maps them to the same
            // folder.
            return type._compareType == _compareType;
        }

        public override int GetHashCode()
        {
            if (_compareType == null)
            {
                return 0;
            }

            return _compareType.GetHashCode();
        }

        public override string ToString()
        {
            return _type;
        }

        public string FolderType
        {
            get { return _compareType; }
        }

        #region IPropertyBagItem Members

        public void Add(PropertyBag bag)
        {
            // This stores the mapped folder rather than the raw name, so Get passes a folder name
            // through MapTypeToFolder again.
            bag.AddValue("Quickbooks.TransactionType", _compareType);
        }

        public static ItemObjectType Get(IApplicationContextDetails ctx, PropertyBag bag)
        {
            string type = bag.GetSingleValue("Quickbooks.TransactionType");
            return new ItemObjectType(ctx, type);
        }

        #endregion

        public QueueName QueueName
        {
            get
            {
                return new QBNewQueueName(_context.Context, _compareType);
            }
        }

        public string AsId()
        {
            return _compareType;
        }


        public bool IsType(string type)
        {
            return _compareType.Equals(type);
        }
    }
}
