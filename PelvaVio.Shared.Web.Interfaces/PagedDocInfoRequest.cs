/*
 * A serializable paging request: the parameterless constructor leaves everything at defaults (null
 * criteria, zero page index and size, each enum at its zero value) while the five-argument one
 * copies its arguments as given, and the properties let either form be changed afterwards without
 * checks.
 */
using System;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// One page of the documents matching Criteria, in the given order. A PageSize of 0 asks only for
  /// the full count.
  /// </summary>
  [Serializable]
  public sealed class PagedDocInfoRequest {
    private DocInfoRequestCriteria _criteria;
    private SortDirection _direction;
    private DocumentOrdering _ordering;
    /// <summary>
    /// PageIndex and PageSize are uint, so negative values cannot be sent; the class computes no
    /// offset, which for index 2 and size 25 would be 50 if the index counts from zero.
    /// </summary>
    private uint _pageindex;
    private uint _pagesize;
    public PagedDocInfoRequest() {
    }
    public PagedDocInfoRequest(DocInfoRequestCriteria criteria, SortDirection direction, DocumentOrdering ordering, uint pageindex, uint pagesize) {
      _criteria = criteria;
      _direction = direction;
      _ordering = ordering;
      _pageindex = pageindex;
      _pagesize = pagesize;
    }
    public DocInfoRequestCriteria Criteria {
      get {
        return _criteria;
      }
      set {
        _criteria = value;
      }
    }
    public SortDirection Direction {
      get {
        return _direction;
      }
      set {
        _direction = value;
      }
    }
    public DocumentOrdering Ordering {
      get {
        return _ordering;
      }
      set {
        _ordering = value;
      }
    }
    public uint PageIndex {
      get {
        return _pageindex;
      }
      set {
        _pageindex = value;
      }
    }
    public uint PageSize {
      get {
        return _pagesize;
      }
      set {
        _pagesize = value;
      }
    }
  }
}
