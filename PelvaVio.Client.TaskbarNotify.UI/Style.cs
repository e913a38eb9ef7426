/*
 * Popup styles; TaskbarNotifier picks its background skin from the chosen one.
 */
namespace PelvaVio.Client.TaskbarNotify.UI
{
    public enum Style
    {
		Warning,
		Error,
		Status,
		Prompt,
		Notification,
		Normal,
    }
}
