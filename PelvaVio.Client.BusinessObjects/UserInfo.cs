/*
 * A read-only business object for the signed-in user. Get calls DataPortal.Fetch with null
 * criteria, and that leads to DataPortal_Fetch, which stores the reply from the vault client's
 * GetMyInfo. Email, Id and Name all read from that stored reply.
 */
using System;
using System.Security.Principal;
using System.Xml.Serialization;

using Csla;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
  [Serializable()]
  public class UserInfo : ReadOnlyBase<UserInfo>
  {
    private UserReply _reply;

    private UserInfo()
    { }

    public string Email
    {
      get { return _reply.Email; }
    }

    public string Id
    {
      get { return _reply.Id; }
    }

    public string Name
    {
      get { return _reply.Name; }
    }

    public static UserInfo Get()
    {
      return DataPortal.Fetch<UserInfo>(null);
    }

    protected override void DataPortal_Fetch(object criteria)
    {
      _reply = ServiceManager.Instance.Get<IVaultApplicationClient>().GetMyInfo();
    }

    /// <summary>
    /// Uses the reply's Id as the object's identity, so it is only meaningful after a fetch.
    /// </summary>
    protected override object GetIdValue()
    {
      return _reply.Id;
    }
  }
}
