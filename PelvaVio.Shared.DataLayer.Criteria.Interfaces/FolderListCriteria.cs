/*
 * Turns a list of folder ids into an or-criteria in which each id becomes its own single-field
 * and-group on Id. The ids come from a string collection, from the Id of each folder association,
 * or from the Items setter.
 */
using System.Collections.Generic;

using PelvaVio.Core.Utils;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class FolderListCriteria : IOrCriteria
    {
        private string[] items;

        public FolderListCriteria() { }

        public FolderListCriteria(ICollection<string> items)
        {
            this.items = CollectionHelper.ShallowCopy(items);
        }

        public FolderListCriteria(ICollection<FolderAssociation> associations)
        {
            items = CollectionHelper.Transform(associations, association => association.Id);
        }

        public string[] Items { get { return items; } set { items = value; } }

        private string FolderAssociationToId(FolderAssociation association) { return association.Id; }

        /// <summary>
        /// Built lazily from the current items. For example, items {"a","b"} give two groups,
        /// Id="a" and Id="b". An empty array gives no groups, and Items must be set before
        /// enumerating, because foreach over a null array throws.
        /// </summary>
        public IEnumerable<IAndEqualCriteria> Criteria
        {
            get
            {
                foreach (string id in items)
                {
                    yield return new AndEqualCriteria(new ValueTriple(typeof(string), "Id", id));
                }
            }
        }


        public object TestIdCriteria() { return null; }
    }
}
