/*
 * Builds an issue entity whose identity is the Id with type "issue", created at Date in UTC "u"
 * format, with description and resolved properties. Resolved is written as "true" or "false" by
 * lowercasing bool.ToString. Only a resolved issue also gets the resolution text and a resolvedOn
 * time, which is converted to UTC the same way.
 */
using System;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
  public class ManifestIssue : IManifestItem
  {
    public string Id;
    public DateTime Date;
    public string Description;
    public bool Resolved;
    public DateTime ResolvedDate;
    public string ResolvedDesc;

    SimpleEntity IManifestItem.Build(string domain)
    {
      var entity = new SimpleEntity.Builder()
        .SetIdentity(new Identity.Builder().SetDomain(domain).SetType("issue").SetValue(Id))
        .SetCreated(new ModificationEvent.Builder().SetOn(Date.ToUniversalTime().ToString("u")))
        .AddProperties(new Property.Builder().SetDomain(domain).SetKey("description").SetValue(Description))
        .AddProperties(new Property.Builder().SetDomain(domain).SetKey("resolved").SetValue(Resolved.ToString().ToLower()))
        ;
      if (Resolved)
      {
        entity.AddProperties(new Property.Builder().SetDomain(domain).SetKey("resolution").SetValue(ResolvedDesc));
        entity.AddProperties(new Property.Builder().SetDomain(domain).SetKey("resolvedOn").SetValue(ResolvedDate.ToUniversalTime().ToString("u")));
      }
      return entity.Build();
    }
  }
}
