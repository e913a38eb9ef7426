/*
 * Serializable request holding an item ID, an array of user strings and a message. The constructor
 * keeps the users array reference as passed. No check is made for an empty array or a null
 * message.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class SendLinkRequest {
    private string _id;
    private string[] _users;
    private string _message;
    public SendLinkRequest() {
    }
    public SendLinkRequest(string id, string[] users, string message) {
      _id = id;
      _users = users;
      _message = message;
    }
    public string ID {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
    public string[] Users {
      get {
        return _users;
      }
      set {
        _users = value;
      }
    }
    public string Message {
      get {
        return _message;
      }
      set {
        _message = value;
      }
    }
  }
}
