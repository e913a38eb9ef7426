/*
 * Panel with two public checkboxes for enabling tax-software integrations.
 */
using System.Windows.Forms;

namespace PelvaVio.Client.Misc.UI.Panels
{
    public partial class PluginExtensions : UserControl
    {
        public PluginExtensions()
        {
            // Creates both checkboxes, which stay null until this runs.
            InitializeComponent();
        }
    }
}
