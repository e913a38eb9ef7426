namespace PelvaVio.Core.Utils {
  /// <summary>
  /// Node of a nested list: a leaf holding Data, or a list of children.
  /// </summary>
  public interface IRListData {
    System.Collections.Generic.IEnumerable<IRListData> Children { get; }
    int ChildCount { get; }
    IRListData GetChild(int i);
    string Data { get; }
    bool IsData { get; }
  }
}
