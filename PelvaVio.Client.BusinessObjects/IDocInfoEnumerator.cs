/*
 * Pages through a sorted collection of document info records. The page size, sort direction and
 * sort ordering can be set, and each page is fetched as an array. Single items can be read by
 * index or through a lookup that returns false instead of failing.
 */
using System.Collections.Generic;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.BusinessObjects
{
  public interface IDocInfoEnumerator : IEnumerable<DocInfoInfo>
  {
    uint Count {
      get;
    }

    uint PageCount {
      get;
    }

    uint PageSize {
      get;
      set;
    }

    SortDirection SortDirection {
      get;
      set;
    }

    DocumentOrdering SortedBy {
      get;
      set;
    }

    DocInfoInfo this[int index] {
      get;
    }

    DocInfoInfo[] GetPage(uint page);

    bool TryGetItem(uint itemIndex, out DocInfoInfo document);
  }
}
