/*
 * Lists the toolbar background states; StartState applies None when it is constructed.
 */
namespace PelvaVio.Client.Toolbar.UI.State
{
  public enum DisabledBar { NoAccess, NoConnection, None, Enabled }
}
