using System;
using System.Threading;
using System.Xml.XPath;

using BelnoRen.Client;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Shared.BusinessObjects;
using Interface = PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.Integration.BusinessObjects
{
  /// <summary>
  /// provides basic information about the server.
  /// </summary>
  [Serializable()]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ServerInfo
  {
    private ServerInfoReply _reply;
    IVaultApplicationClientProxy _proxy;

    private ServerInfo()
    {
    }


    #region properties

    /// <summary>
    /// the threshold for the data sent to the server after which data is chunked
    /// </summary>
    public long ChunkThreshold
    {
      // Every property reads straight from the reply that Fetch filled, so values reflect the
      // server at fetch time only.
      get { return _reply.ChunkThreshold; }
    }

    /// <summary>
    /// the threshold for the data sent to the server after which data is compressed
    /// before sending
    /// </summary>
    public long CompressionThreshold
    {
      get { return _reply.CompressionThreshold; }
    }

    /// <summary>
    /// gets the servers major version
    /// </summary>
    public int MajorVersion
    {
      get { return _reply.MajorVersion; }
    }

    /// <summary>
    /// gets the max number of items that can be requested from the server at once
    /// </summary>
    public int MaxItems
    {
      get { return _reply.MaxItems; }
    }

    /// <summary>
    /// gets the servers minor version
    /// </summary>
    public int MinorVersion
    {
      get { return _reply.MinorVersion; }
    }

    /// <summary>
    /// gets the disk space threshold for when the
    /// server will start to send warning messages.
    /// </summary>
    public double DiskUsageWarningThreshold
    {
      get { return _reply.DiskUsageWarningThreshold; }
    }

    /// <summary>
    /// gets the maximum file size allowed in the server. if this
    /// file is exceeded from a client, it will receive an error
    /// message back.
    /// </summary>
    public long MaxFileSize
    {
      get { return _reply.MaxFileSize; }
    }


    #endregion
    /// <summary>
    /// static method to fetch a Server information object
    /// </summary>
    public static ServerInfo Get(ref AuthenticationToken token)
    {
      // The constructor is private, so this is the only way to get an instance. It is always
      // fetched, so the property getters never run against an empty reply.
      ServerInfo info = new ServerInfo();
      info.Fetch(ref token);
      return info;
    }

    /// <summary>
    /// fetches the server information and clears the password
    /// from the token once the server has returned a token
    /// </summary>
    protected void Fetch(ref AuthenticationToken token)
    {

      // The caller's token must be set on the proxy before the call, because the server reads it
      // and may hand back a refreshed token.
      Proxy.AuthenticationTokenValue = token;

      try
      {
        this._reply = Proxy.GetServerInfo();
      } 
      catch (BelnoRen.MaintenanceException mex)
      {
        throw new ELTABEX_MaintenanceWindowException(mex.Message);
      }
      catch (BelnoRen.InvalidUsernameOrPassword ex)
      {
        // this shouldn't happen since we have already checked for this
        // but re-throw in the event it does
        throw new ELTABEX_InvalidUserNameOrPasswordException(ex);
      }
      // A reply that is still null after the call is reported as a communication failure rather
      // than left for the property getters to hit.
      ELTABEX_BelnoRenServerCommunicationException.Assert(this._reply != null);
      // fetch might have refreshed/changed token
      token = Proxy.AuthenticationTokenValue;
      // The password is dropped only when the server has given back a non-empty token. Without
      // one, the password stays so the caller can still log in again.
      if (!string.IsNullOrEmpty(token.Token))
      {
        token.Password = null; // clear password from object after the server has a chance to refresh it

      }

    }
    IVaultApplicationClientProxy Proxy
    {      
      get
      {
        // The proxy is created on first use and then reused, so the timeout below is set just once
        // per instance.
        if (_proxy == null)
        {
          _proxy = new Interface.VaultApplicationClient();
          // hardcode to 2 minutes since we are hardcoding our o/s upgrade pathway which takes a while
          _proxy.Timeout = new TimeSpan(0,2,0); // 02.min
        } 
        return _proxy;
      }
    }

	}

}
