/*
 * Builds a line of double-quoted fields. Each value has its quotes doubled and is wrapped in
 * quotes before being passed to a StringJoiner, which does the joining.
 */
namespace PelvaVio.Core.Utils {
  public class QuotedStringJoiner {
    StringJoiner _joiner;
    string _quote = "\"";
    public static void WriteLine(System.IO.StringWriter writer, params string[] items)
    {
      QuotedStringJoiner joiner = new QuotedStringJoiner();
      joiner.AppendRange(items);
      writer.WriteLine(joiner.ToString());
    }
    public QuotedStringJoiner()
    {
      _joiner = new StringJoiner();
    }
    public void Append(string data)
    {
      if (data != null) {
        // Example: a"b becomes "a""b"; a null value becomes an empty pair of quotes because Concat
        // treats null as empty.
        data = data.Replace(_quote,_quote + _quote);
      }
      data = string.Concat(new string[] {
                             "\"",
                             data,
                             "\""
                           });
      _joiner.Append(data);
    }
    public void Append(object data)
    {
      if (data != null) {
        Append(data.ToString());
      }
      else {
        // Resolves to the string overload, so a null object also comes out as empty quotes.
        Append(null);
      }
    }
    public void AppendRange(params string[] data)
    {
      foreach (string s in data) {
        Append(s);
      }
    }
    public void AppendRange(params object[] data)
    {
      foreach (object o in data) {
        Append(o);
      }
    }
    public override string ToString()
    {
      return _joiner.ToString();
    }
  }
}
