/*
 * Describes one folder for a manifest. Build emits an entity with a path identity, an id alias in
 * the domain, one category property per tag, and any extra properties. Tags must be non-null.
 * Properties use the same HashSet rule as ManifestFile, where a value equal to one already held is
 * not added again.
 */
using System.Linq;
using System.Collections.Generic;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
  public class ManifestFolder : IManifestItem
  {
    public string Id;
    public string Path;
    public string[] Tags;
    private HashSet<NamedValue> _properties;

    public IEnumerable<NamedValue> Properties { get { return _properties ?? Enumerable.Empty<NamedValue>(); } }

    public void SetProperty(NamedValue namedValue)
    {
      if (_properties == null)
        _properties = new HashSet<NamedValue>(NamedValue.KeyComparer);
      _properties.Add(namedValue);
    }

    SimpleEntity IManifestItem.Build(string domain)
    {
      var item = new SimpleEntity.Builder()
        .SetIdentity(new Identity.Builder().SetType("path").SetValue(Path))
        .AddAliases(new Identity.Builder().SetDomain(domain).SetType("id").SetValue(Id))
        .AddRangeProperties(Tags.Select(name => new Property.Builder().SetDomain(domain).SetKey("category").SetValue(name).Build()));

      if (_properties != null)
        item.AddRangeProperties(_properties.Select(p => p.ToProperty()));

      return item.Build();
    }
  }
}
