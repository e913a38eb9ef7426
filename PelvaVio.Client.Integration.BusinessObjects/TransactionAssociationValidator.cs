using System;

using BelnoRen.Client;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Integration.BusinessObjects
{
  /// <summary>
  /// Checks a document's attributes for a transaction link before anything is uploaded, with the
  /// rules a document has on the server: a file-system compatible name of at most 255
  /// characters, a description of at most 512, and a folder.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class TransactionAssociationValidator
  {
    private TransactionAssociation _association;

    public TransactionAssociationValidator(TransactionAssociation association)
    {
      _association = association;
    }

    /// <summary>
    /// Throws ELTABEX_InvalidDocumentAttributesException with the first broken rule's text.
    /// </summary>
    public void Validate()
    {
      Check("Name", _association.Name, new RequiredValue(), new FileSystemCompatibleName(), new MaxLengthValue(255));
      Check("Description", _association.Description, new MaxLengthValue(512));
      Check("Parent", _association.Parent, new RequiredValue());
    }

    private void Check(string propertyName, string value, params BusinessRule[] rules)
    {
      foreach (BusinessRule rule in rules)
      {
        string desc;
        if (!rule.Test(_association, propertyName, value, out desc))
        {
          throw new ELTABEX_InvalidDocumentAttributesException(desc);
        }
      }
    }
  }
}
