/*
 * Describes an editable document that reports property changes and must be disposed. It has an id,
 * a name, a parent id, a description, attachments and a property bag. It can be cloned, checked
 * for validity and moved to another id.
 */
using System;
using System.ComponentModel;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.BusinessObjects
{
  public interface IDocument : INotifyPropertyChanged, IDisposable
  {
    IDocument Clone();

    string Id { get; }

    string Name { get; set; }

    string ParentId { get; set; }

    string Description { get; set; }

    DocAttachmentList DocAttachments { get; }

    PropertyBag Properties { get; }

    string FileExtension { get; }

    bool IsValid { get; }

    void MoveExisting(string id);

    bool IsUpload { get; }
  }
}
