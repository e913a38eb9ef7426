/*
 * A tree node for the bracketed list format: each node is either data holding non-empty text or a
 * list of child nodes. IsData tells the two apart by whether the text is empty. Static helpers
 * convert between text, arrays and trees, using RListParser with one shared default config for
 * both parsing and writing.
 */
namespace PelvaVio.Core.Utils {
  public sealed class RListData : IRListData {
    static RListParserConfig _config = new RListParserConfig();
    System.Collections.Generic.List<PelvaVio.Core.Utils.RListData> _children;
    string _data;
    /// <summary>
    /// Returns a new empty list node on each read, because the private constructor leaves the
    /// children unset.
    /// </summary>
    public static RListData EmptyList
    {
      get {
        RListData l = new RListData();
        l._children = new System.Collections.Generic.List<PelvaVio.Core.Utils.RListData>();
        return l;
      }
    }
    RListData()
    {
    }
    public RListData(string data1, string data2, params string[] data3)
    {
      _children = new System.Collections.Generic.List<PelvaVio.Core.Utils.RListData>();
      _children.Add(new RListData(data1));
      _children.Add(new RListData(data2));
      foreach (string s in data3) {
        _children.Add(new RListData(s));
      }
    }
    public RListData(System.Collections.Generic.IEnumerable<string> data)
    {
      _children = new System.Collections.Generic.List<PelvaVio.Core.Utils.RListData>();
      foreach (string s in data) {
        _children.Add(new RListData(s));
      }
    }
    public RListData(string data)
    {
      _data = data;
      // Empty text is refused, since an empty string would make the node read as a list.
      ParameterChecker.NotEmpty(_data);
      _children = new System.Collections.Generic.List<PelvaVio.Core.Utils.RListData>();
    }
    public RListData(System.Collections.Generic.List<PelvaVio.Core.Utils.RListData> children)
    {
      // Keeps the caller's list itself rather than a copy, so later changes to that list show in
      // this node.
      _children = children;
      _data = string.Empty;
    }
    public System.Collections.Generic.IEnumerable<IRListData> Children
    {
      get {
        // Data nodes have no children to enumerate, though ChildCount on them returns 0.
        if (IsData) {
          throw new System.InvalidOperationException();
        }
        foreach (IRListData d in _children) {
          yield return d;
        }
      }
    }
    public int ChildCount
    {
      get {
        return _children.Count;
      }
    }
    public IRListData GetChild(int i)
    {
      return _children[i];
    }
    public string Data
    {
      get {
        if (!IsData) {
          throw new System.InvalidOperationException();
        }
        return _data;
      }
    }
    public bool IsData
    {
      get {
        return !string.IsNullOrEmpty(_data);
      }
    }
    public string[] ToArray()
    {
      // Only a list whose children are all data can flatten, e.g. the tree for "([a][b])" gives
      // ["a", "b"]; a nested list child fails the check.
      ParameterChecker.IsTrue(IsData == false);
      string[] r = new string[ChildCount];
      for (int i = 0; i < r.Length; i++) {
        IRListData c = GetChild(i);
        ParameterChecker.IsTrue(c.IsData);
        r[i] = c.Data;
      }
      return r;
    }
    public static RListData FromString(string data)
    {
      RListParser parser = new RListParser(_config,data);
      return parser.GetData();
    }
    public static string[] FromStringToArray(string data)
    {
      // Null or empty text gives an empty array without parsing; any other text must parse to a
      // flat list.
      if (string.IsNullOrEmpty(data)) {
        return new string[0];
      }
      return FromString(data).ToArray();
    }
    public static string FromArrayToString(params object[] data)
    {
      RListData d = FromArray(data);
      if (d != null) {
        return d.ToString();
      }
      return null;
    }
    public static RListData FromArray(params object[] data)
    {
      if (data == null || data.Length == 0) {
        return EmptyList;
      }
      System.Collections.Generic.List<RListData> list = new System.Collections.Generic.List<RListData>();
      for (int i = 0; i < data.Length; i++) {
        if (data[i] is RListData) {
          list.Add(data[i] as RListData);
        }
        else {
          // Items that are not already nodes become data nodes from their ToString, e.g.
          // FromArrayToString(1, "x") gives "([1][x])".
          list.Add(new RListData(data[i].ToString()));
        }
      }
      RListData d = new RListData(list);
      return d;
    }
    public override string ToString()
    {
      return RListParser.ToString(this,_config);
    }
  }
}
