using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// A new account's details. The type name keeps its spelling, which is part of the contract.
  /// Password travels in clear inside the envelope; SoapTraceExtension masks it in the log.
  /// </summary>
  [Serializable]
  public sealed class SingupRequest {
    private string _firstname;
    private string _lastname;
    private string _company;
    private string _email;
    private string _password;
    private string _referralcode;
    private string _phonenumber;
    public SingupRequest() {
    }
    public string FirstName {
      get {
        return _firstname;
      }
      set {
        _firstname = value;
      }
    }
    public string LastName {
      get {
        return _lastname;
      }
      set {
        _lastname = value;
      }
    }
    public string Company {
      get {
        return _company;
      }
      set {
        _company = value;
      }
    }
    public string Email {
      get {
        return _email;
      }
      set {
        _email = value;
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
    public string ReferralCode {
      get {
        return _referralcode;
      }
      set {
        _referralcode = value;
      }
    }
    public string PhoneNumber {
      get {
        return _phonenumber;
      }
      set {
        _phonenumber = value;
      }
    }
  }
}
