using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.DocManager.UI.Events
{
  /// <summary>
  /// Carries the document that has been selected.
  /// </summary>
  public class DocumentSelectedEventArgs : DataEventArgs<DocInfoInfo>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentSelectedEventArgs"/> class.
    /// </summary>
    /// <param name="doc">The selected document.</param>
    public DocumentSelectedEventArgs(DocInfoInfo doc)
      : base(doc)
    {
    }
  }
}
