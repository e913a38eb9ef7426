using System;
using System.Reflection;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI.Dialogs;

namespace PelvaVio.Client.Misc.UI.Dialogs
{
    /// <summary>
    /// About box: product name, version and copyright of the running program, with a link to the
    /// credits of the third-party software it uses.
    /// </summary>
    public class AboutBox : DialogBox
    {
        public AboutBox()
            : base(DialogHeaderStyle.Standard, DialogFooterStyle.Close)
        {
            // GetEntryAssembly is null when the process was not started from a managed executable.
            // This library's own assembly then supplies the name and version.
            Assembly program = Assembly.GetEntryAssembly() ?? typeof(AboutBox).Assembly;
            AssemblyName name = program.GetName();
            var copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(program, typeof(AssemblyCopyrightAttribute));

            TitleText = "About BelnoRen";
            SubTitleText = String.Format("Version {0}", name.Version);
            HeaderImage = ClientArtwork.about_48;
            Text = Resources.MakeDlgTitle(TitleText);

            var info = new Label
            {
                Dock = DockStyle.Fill,
                Text = String.Format("{0}\r\nVersion {1}\r\n{2}", name.Name, name.Version, copyright == null ? String.Empty : copyright.Copyright),
            };
            var credits = new LinkLabel { Dock = DockStyle.Bottom, Text = Resources.CreditsTitle };
            credits.LinkClicked += delegate
            {
                using (var dlg = new PelvaVioCredits())
                    dlg.ShowDialog(this);
            };
            // The bottom-docked link, added last, is docked first; the Fill label takes the space
            // left.
            DialogBody.Controls.Add(info);
            DialogBody.Controls.Add(credits);
            Width = 450;
            Height = 300;
        }
    }
}
