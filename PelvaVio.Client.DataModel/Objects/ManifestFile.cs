/*
 * Describes one local document for a manifest. Build throws FileNotFoundException when the file is
 * missing. Otherwise it emits an entity with a path identity and an id alias in the domain, UTC
 * creation and last-write times, the size in hexadecimal, one category property per tag, and any
 * extra properties.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
  public class ManifestFile : IManifestItem
  {
    public string Id;
    public string Path;
    public FileInfo FileInfo;
    public string[] Tags;
    /// <summary>
    /// A value of -1 means the size has not been read yet. Length reads FileInfo.Length once and
    /// caches it, and a 0-byte file caches 0.
    /// </summary>
    private long _length = -1;
    private HashSet<NamedValue> _properties;

    public IEnumerable<NamedValue> Properties { get { return _properties ?? Enumerable.Empty<NamedValue>(); } }

    public void SetProperty(NamedValue namedValue)
    {
      if (_properties == null)
        _properties = new HashSet<NamedValue>(NamedValue.KeyComparer);
      // When the set's comparer treats a new value as equal to one already held, HashSet.Add keeps
      // the existing one.
      _properties.Add(namedValue);
    }

    public long Length
    {
      get { return _length < 0 ? (_length = FileInfo.Length) : _length; }
    }

    SimpleEntity IManifestItem.Build(string domain)
    {
      var info = FileInfo;
      if (!info.Exists)
        throw new FileNotFoundException("Unable to locate document " + this.Id, this.FileInfo.FullName);

      // Example of the size property: Length 1000 is written as "000003E8". Tags must be non-null
      // for the Select.
      var file = new SimpleEntity.Builder()
        .SetIdentity(new Identity.Builder().SetType("path").SetValue(Path))
        .AddAliases(new Identity.Builder().SetDomain(domain).SetType("id").SetValue(Id))
        .SetCreated(new ModificationEvent.Builder().SetOn(info.CreationTimeUtc.ToString("u")))
        .SetLastUpdated(new ModificationEvent.Builder().SetOn(info.LastWriteTimeUtc.ToString("u")))
        .AddProperties(new Property.Builder().SetDomain(domain).SetKey("size").SetValue(Length.ToString("X8")))
        .AddRangeProperties(Tags.Select(name => new Property.Builder().SetDomain(domain).SetKey("category").SetValue(name).Build()));

      if (_properties != null)
        file.AddRangeProperties(_properties.Select(p => p.ToProperty()));

      return file.Build();
    }
  }
}
