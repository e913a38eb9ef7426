using System;
using System.Web.Services.Protocols;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// The sign-in details sent as the SOAP header of each authenticated call. The client's proxy
  /// holds it as AuthenticationTokenValue and the server's facade binds it as Authentication; both
  /// name this type, so the header element is the same on both sides. With the header InOut, the
  /// server's copy (a newly issued Token, a changed MaintenanceMode) comes back to the client.
  /// </summary>
  [Serializable]
  public sealed class AuthenticationToken : SoapHeader, IAuthenticationToken {
    private string _username;
    private string _password;
    private string _token;
    private string _clientid;
    private string _clientversion;
    private int _maintenancemode;
    public AuthenticationToken() {
    }
    public string Username {
      get {
        return _username;
      }
      set {
        _username = value;
      }
    }
    public string Password {
      get {
        return _password;
      }
      set {
        _password = value;
      }
    }
    public string Token {
      get {
        return _token;
      }
      set {
        _token = value;
      }
    }
    public string ClientId {
      get {
        return _clientid;
      }
      set {
        _clientid = value;
      }
    }
    public string ClientVersion {
      get {
        return _clientversion;
      }
      set {
        _clientversion = value;
      }
    }
    public int MaintenanceMode {
      get {
        return _maintenancemode;
      }
      set {
        _maintenancemode = value;
      }
    }
    /// <summary>
    /// A copy of the whole header object, header state included.
    /// </summary>
    public AuthenticationToken Clone() {
      return (AuthenticationToken)MemberwiseClone();
    }
    /// <summary>
    /// A new token carrying only the six sign-in values.
    /// </summary>
    public AuthenticationToken Duplicate() {
      AuthenticationToken copy = new AuthenticationToken();
      copy.Username = _username;
      copy.Password = _password;
      copy.Token = _token;
      copy.ClientId = _clientid;
      copy.ClientVersion = _clientversion;
      copy.MaintenanceMode = _maintenancemode;
      return copy;
    }
    /// <summary>
    /// Equal when all six values are: a token whose MaintenanceMode changed is a new token.
    /// </summary>
    public override bool Equals(object obj) {
      AuthenticationToken other = obj as AuthenticationToken;
      return other != null
        && _username == other._username
        && _password == other._password
        && _token == other._token
        && _clientid == other._clientid
        && _clientversion == other._clientversion
        && _maintenancemode == other._maintenancemode;
    }
    public override int GetHashCode() {
      return (_username ?? string.Empty).GetHashCode() ^ (_token ?? string.Empty).GetHashCode() ^ _maintenancemode;
    }
  }
}
