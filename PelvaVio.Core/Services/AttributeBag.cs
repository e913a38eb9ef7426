/*
 * A string-to-string dictionary whose keys compare ordinally and case-insensitively, with the
 * constructor serialization needs to rebuild it.
 */
using System.Collections.Generic;

namespace PelvaVio.Core.Services {
  [System.Serializable]
  public class AttributeBag : System.Collections.Generic.Dictionary<string,string>, IAttributeBag {
    public AttributeBag()
      : base(System.StringComparer.OrdinalIgnoreCase)
    {
    }
    public AttributeBag(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context
      )
      : base (info,context)
    {
    }
  }
}
