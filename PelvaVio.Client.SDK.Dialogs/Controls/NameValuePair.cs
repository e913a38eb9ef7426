namespace PelvaVio.Client.SDK.Dialogs.Controls
{
    /// <summary>
    /// The client's label-and-value control (023), under the name the SDK dialogs use.
    /// </summary>
    public class NameValuePair : PelvaVio.Client.Common.UI.Controls.NameValuePair
    {
    }
}
