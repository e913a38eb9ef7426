/*
 * Shows a stretched instruction background with a header and body text built from resource
 * strings. The optional inbox paragraph in the body depends on the InboxState passed to the
 * constructor.
 */
namespace PelvaVio.Client.Scanner.UI.Panels
{
    using System;
    using System.Windows.Forms;
    using PelvaVio.Client.Common.UI;
    using PelvaVio.Client.BusinessObjects;
    using PelvaVio.Core;
    using PelvaVio.Client.Common.Interfaces.Events;
    using PelvaVio.Client.Artwork;
    using Resources = PelvaVio.Client.Scanner.UI.Resources;
    
    [CLSCompliant(false)]
    public partial class InstructionPanel : UserControl
    {
        public InstructionPanel(InboxState _allowInbox)
        {
            InitializeComponent();
            // Stretched, so the artwork fills the panel at whatever size the layout gives it.
            BackgroundImage = ClientArtwork.dlg_instruction;
            BackgroundImageLayout = ImageLayout.Stretch;
            
            _headerLabel.Text = Resources.Instructions;
            _label.Text = Resources.InstructionInfo;
            // Pieces are joined directly with no separator, so any spacing between paragraphs must
            // come from the resource strings themselves.
            _label.Text += Resources.InstructionInfoUpload;
            // The inbox paragraph is appended only when InboxState.Allow. The parts always appear
            // in the order info, upload, inbox.
            _label.Text += (_allowInbox == InboxState.Allow ? Resources.InstructionInfoInbox : string.Empty);
        }
    }
}
