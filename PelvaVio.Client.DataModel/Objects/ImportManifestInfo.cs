/*
 * Collects a client's folders, files and issues and turns them into an ImportManifest. Build
 * combines the firm aliases, the client identity with an entity_id property, and each item's own
 * Build for the domain. HasChanges compares a SHA-1 of the manifest, with its contents sorted,
 * against a hash stored on the client. UploadComplete saves that hash after a successful upload.
 * The hash is cached on first use, so items added afterwards do not change it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel.Objects
{
  public class ImportManifestInfo
  {
    private readonly string _domain;
    private readonly FirmInfo _firm;
    private readonly AccountNode _account;
    private readonly ClientEntity _client;
    private readonly ClientInfo _clientInfo;
    private readonly NamedValue _clientId;
    private readonly List<IManifestItem> _items;
    private string _sha1ContentHash;

    public ImportManifestInfo(string domain, FirmInfo firm, AccountNode account, ClientEntity client, ClientInfo clientInfo)
    {
      _domain = domain;
      _firm = firm;
      _account = account;
      _client = client;
      _clientInfo = clientInfo;
      _clientId = clientInfo.Identity;
      _items = new List<IManifestItem>();
    }

    protected ClientEntity Client { get { return _client; } }

    public string ClientName { get { return this.Client.Name; } }

    public string ClientId { get { return _clientId.Value; } }

    public string GetClientProperty(NamedKey namedKey)
    {
      return _clientInfo.GetProperty(namedKey);
    }

    public bool HighPriority { get; set; }

    public void AddContents(ManifestFolder folder)
    {
      AddContents((IManifestItem)folder);
    }

    public void AddContents(IManifestItem item)
    {
      _items.Add(item);
    }

    /// <summary>
    /// Version is always 3. Priority is set to 1 only when HighPriority is true and is otherwise
    /// left unset. Every call rebuilds all items, and ManifestFile.Build throws for a missing file.
    /// </summary>
    internal ImportManifest Build()
    {
      var manifest = new ImportManifest.Builder();
      manifest.SetFirm(
        new Firm.Builder().AddRangeAliases(_firm.Aliases.Select(a => a.ToIdentity())).Build()
      );
      manifest.SetClient(
        new BelnoRen.Proto.Client.Builder()
        .SetIdentity(_clientId.ToIdentity())
        .AddProperties(new NamedValue("belnoren.com", "entity_id", _client.Id).ToProperty())
        .Build()
      );
      manifest.AddRangeContents(_items.Select(i => i.Build(_domain)));
      manifest.Version = 3;
      if (HighPriority)
        manifest.SetPriority(1);
      return manifest.Build();
    }

    /// <summary>
    /// Only ManifestFile items. Upload uses them to match server entries and to total the sizes.
    /// </summary>
    internal IEnumerable<ManifestFile> Files { get { return _items.OfType<ManifestFile>(); } }

    public bool HasContents { get { return _items.Count > 0; } }

    public bool HasChanges
    {
      get
      {
        // Ordinal comparison of the computed hash with the value stored on the client under
        // Sha1HashProperty.
        if (StringComparer.Ordinal.Equals(Sha1ContentHash, _client.GetProperty(this.Sha1HashProperty)))
          return false;
        return true;
      }
    }

    private NamedKey Sha1HashProperty
    {
      get
      {
        // Example: first firm alias "ab" and client id "42" give the key "import-ab-42". First
        // throws when the firm has no aliases.
        return new NamedKey(
          _domain,
          string.Format("import-{0}-{1}", _firm.Aliases.First().Value, this.ClientId)
        );
      }
    }

    private string Sha1ContentHash
    {
      get
      {
        if (_sha1ContentHash != null)
          return _sha1ContentHash;

        byte[] hash;
        using (var sha1 = new SHA1Managed())
        {
          var file = this.Build();
          // Only the firm, the client and the contents are copied, sorted ordinally by identity
          // value. Version and priority are therefore left out of the hash, and the order of
          // AddContents calls does not affect it.
          var builder = new ImportManifest.Builder()
                        .SetFirm(file.Firm)
                        .SetClient(file.Client)
                        .AddRangeContents(file.ContentsList.OrderBy(f => f.Identity.Value, StringComparer.Ordinal));
          hash = sha1.ComputeHash(builder.BuildPartial().ToByteArray());
        }
        return _sha1ContentHash = Convert.ToBase64String(hash);
      }
    }

    public void UploadComplete()
    {
      try
      {
        // Failures are only logged, so a finished upload is not reported as failed. In that case
        // the hash is simply not stored.
        _client.ClearVaultCache();
        this._client.UpdateClientInfo(ci => ci.SetProperty(this.Sha1HashProperty, this.Sha1ContentHash));
      }
      catch (Exception x) { PelvaVio.Core.Log.LogManager.GetLogger().Warn(x); }
    }
  }
}
