/*
 * Edits one note in a user context. It carries titles for display, read and write rights, and an
 * enabled flag, and it saves a note.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.BusinessObjects.Interfaces
{
  public interface INoteEditTask
  {
    IUserContext Context { get; }
    string ContextTitle { get; }
    string ContextSubTitle { get; }
    NoteInfo Note { get; }
    bool Enabled { get; }
    bool Read { get; }
    bool Write { get; }

    void SaveNote(NoteInfo note);
  }
}
