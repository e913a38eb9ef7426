/*
 * Read-only wrapper around one vault reply, built by VaultInfoList for each returned item. Its
 * properties pass the reply's fields through. HasChildren always returns true, IsDocument always
 * returns false, and ToString returns Name for display.
 */
using System;
using System.Xml.Serialization;

using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
  [Serializable()]
  public class VaultInfo
  {
    private VaultReply reply;

    internal VaultInfo(VaultReply reply)
    {
      this.reply = reply;
    }

    public bool HasChildren
    {
      get { return true; }
    }

    public bool IsDocument
    {
      get { return false; }
    }

    private VaultInfo()
    { }

    public string DisplayName
    {
      get { return reply.DisplayName; }
    }

    public string Id
    {
      get { return reply.Id; }
    }

    public string Name
    {
      get { return reply.Name; }
    }

    public string OwnerId
    {
      get { return reply.OwnerId; }
    }

    /// <summary>
    /// Passing true to Obsolete makes any use of this property a compile error, not just a warning.
    /// </summary>
    [Obsolete("Invalid, do not use.", true)]
    public string RootFolder
    {
      get { return reply.RootFolder; }
    }

    public override string ToString()
    {
      return Name;
    }
  }
}
