namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    /// <summary>
    /// Defines a criteria which sorts the given results newest first.
    /// </summary>
    public class NewestDocumentsFirstCriteria<T> : SortOrCriteria<PaginatedOrCriteria<T>>
    {
        /// <summary>
        /// Wraps the paging inside the sort, ordering the results by CreatedOn descending.
        /// </summary>
        public NewestDocumentsFirstCriteria(T criteria, uint startIndex, uint count)
            : base(new PaginatedOrCriteria<T>(criteria, startIndex, count), new SortCriteria[] {new SortCriteria("CreatedOn", SortDirection.Desc)}) {
        }
    }
}
