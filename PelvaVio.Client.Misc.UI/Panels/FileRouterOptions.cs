using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// "Upload To BelnoRen" section: where a file dropped into the watched upload folder goes. The
    /// choice is written straight into the options config; the dialog saves it.
    /// </summary>
    public class FileRouterOptions : UserControl
    {
        public FileRouterOptions(OptionsConfig config)
        {
            var application = new RadioButton { AutoSize = true, Text = "Ask where to upload each file", Checked = config.FileRouterUseApplication };
            var inbox = new RadioButton { AutoSize = true, Text = "Always upload to my Inbox", Checked = config.FileRouterUseInbox };
            var toolbar = new RadioButton { AutoSize = true, Text = "Always upload to the current toolbar item", Checked = config.FileRouterUseToolbar };
            application.CheckedChanged += delegate { if (application.Checked) config.FileRouterUseApplication = true; };
            inbox.CheckedChanged += delegate { if (inbox.Checked) config.FileRouterUseInbox = true; };
            toolbar.CheckedChanged += delegate { if (toolbar.Checked) config.FileRouterUseToolbar = true; };

            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            flow.Controls.AddRange(new Control[] { application, inbox, toolbar });
            Controls.Add(flow);
            Height = 80;
        }
    }
}
