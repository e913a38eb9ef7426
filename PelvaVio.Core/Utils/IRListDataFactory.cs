namespace PelvaVio.Core.Utils {
  /// <summary>
  /// Builds the nodes of a parsed list: a leaf from its text, or a list from its children.
  /// </summary>
  public interface IRListDataFactory<T> {
    T Create(string data);
    T Create(System.Collections.Generic.List<T> children);
  }
}
