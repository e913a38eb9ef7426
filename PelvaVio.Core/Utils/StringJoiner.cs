namespace PelvaVio.Core.Utils {
  /// <summary>
  /// Joins the appended items with commas, in the order they were appended.
  /// </summary>
  public class StringJoiner {
    System.Text.StringBuilder _builder = new System.Text.StringBuilder();
    string _separator = ",";
    bool _empty = true;
    public void Append(string data)
    {
      if (!_empty) {
        _builder.Append(_separator);
      }
      _builder.Append(data);
      _empty = false;
    }
    public override string ToString()
    {
      return _builder.ToString();
    }
  }
}
