/*
 * Lists three sticky note states: urgent, normal and empty.
 */
namespace PelvaVio.Client.Toolbar.UI.State
{
  public enum NoteState { Urgent, Normal, Empty }
}
