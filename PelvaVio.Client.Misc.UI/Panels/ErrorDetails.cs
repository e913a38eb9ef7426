using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// Support request details: the user's e-mail and description (edited into the request), the
    /// error details read-only, and a link to save the request to a file instead of sending it.
    /// </summary>
    public class ErrorDetails : UserControl
    {
        /// <summary>
        /// Only signals that the user wants the request in a file; the subscriber writes it. It is
        /// null while nobody subscribes, which the link handler checks.
        /// </summary>
        public event EventHandler SaveToFile;

        /// <summary>
        /// The e-mail and description boxes write into ctx.SupportRequest on every keystroke, so
        /// the request always holds the edited text and needs no apply step.
        /// </summary>
        public ErrorDetails(ErrorReportDlgTask ctx)
        {
            var request = ctx.SupportRequest;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // The summary and e-mail rows fit their content. The description and details rows
            // share the rest of the height 40:60. The link row fits the link.
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            var email = new TextBox { Dock = DockStyle.Fill, Text = request.UserEmail };
            email.TextChanged += delegate { request.UserEmail = email.Text; };
            var description = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, Text = request.Description };
            description.TextChanged += delegate { request.Description = description.Text; };
            // Read-only, and never copied back into the request. With no wrapping and both scroll
            // bars, long lines stay whole.
            var details = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = request.ExceptionDetails };
            var save = new LinkLabel { AutoSize = true, Text = "Save to file..." };
            save.LinkClicked += delegate { if (SaveToFile != null) SaveToFile(this, EventArgs.Empty); };

            layout.Controls.Add(new Label { AutoSize = true, Text = "Summary:" }, 0, 0);
            layout.Controls.Add(new Label { AutoSize = true, Text = request.SummaryInfo }, 1, 0);
            layout.Controls.Add(new Label { AutoSize = true, Text = "Your e-mail:" }, 0, 1);
            layout.Controls.Add(email, 1, 1);
            layout.Controls.Add(new Label { AutoSize = true, Text = "What happened:" }, 0, 2);
            layout.Controls.Add(description, 1, 2);
            layout.Controls.Add(new Label { AutoSize = true, Text = "Details:" }, 0, 3);
            layout.Controls.Add(details, 1, 3);
            layout.Controls.Add(save, 1, 4);
            Controls.Add(layout);
        }
    }
}
