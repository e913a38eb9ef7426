/*
 * Serializable result describing an item's folder and inbox, holding an id string, an access
 * string and a count for each side. It also holds a sticky note status, a Success flag and Error
 * text. The folder and inbox values are separate fields, so one side can be filled while the other
 * stays null and zero.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class ItemDetailReply {
    private bool _success;
    private string _error;
    private string _folderid;
    /// <summary>
    /// FolderAccess and InboxAccess are free text rather than a typed value, so their meaning comes
    /// from whatever code fills them.
    /// </summary>
    private string _folderaccess;
    /// <summary>
    /// The counts are uint, so they can never be negative, and a default instance reports 0 for
    /// both.
    /// </summary>
    private uint _doccount;
    private DataCommonTypes.StickyNoteStatus _notestatus;
    private string _inboxid;
    private string _inboxaccess;
    private uint _inboxcount;
    public ItemDetailReply() {
    }
    public bool Success {
      get {
        return _success;
      }
      set {
        _success = value;
      }
    }
    public string Error {
      get {
        return _error;
      }
      set {
        _error = value;
      }
    }
    public string FolderId {
      get {
        return _folderid;
      }
      set {
        _folderid = value;
      }
    }
    public string FolderAccess {
      get {
        return _folderaccess;
      }
      set {
        _folderaccess = value;
      }
    }
    public uint DocCount {
      get {
        return _doccount;
      }
      set {
        _doccount = value;
      }
    }
    public DataCommonTypes.StickyNoteStatus NoteStatus {
      get {
        return _notestatus;
      }
      set {
        _notestatus = value;
      }
    }
    public string InboxId {
      get {
        return _inboxid;
      }
      set {
        _inboxid = value;
      }
    }
    public string InboxAccess {
      get {
        return _inboxaccess;
      }
      set {
        _inboxaccess = value;
      }
    }
    public uint InboxCount {
      get {
        return _inboxcount;
      }
      set {
        _inboxcount = value;
      }
    }
  }
}
