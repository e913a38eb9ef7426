/*
 * Shows a fixed-size dialog with a checklist of the QuickBooks list or transaction types the vault
 * supports, and hands back the ticked ones. The constructor builds the controls, then fills the
 * checklist from the support table for the chosen object class, ticking each entry the caller
 * already selected. Pressing OK copies the ticked entries into the list read through
 * SelectedQBTypeList, before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Client.QuickBooks;

namespace PelvaVio.Client.QuickbookReport.UI.Dialogs
{
    /// <summary>
    /// Lets the user tick the QuickBooks list types or transaction types (those the vault supports)
    /// to include in the attachment report. The types already chosen start ticked; OK returns the
    /// ticked ones, in the order shown, through SelectedQBTypeList.
    /// </summary>
    public class QBTypePickerForm : Form
    {
        private readonly CheckedListBox qbTypesCheckedListBox;
        private readonly Button okButton;
        private readonly Button cancelButton;
        /// <summary>
        /// Stays empty until OK is pressed, so a caller that reads it after Cancel gets an empty
        /// list.
        /// </summary>
        private readonly List<string> _selectedQBTypeList = new List<string>();

        public QBTypePickerForm(List<string> selectedQBTypes, QBObjectClass objectClass)
        {
            qbTypesCheckedListBox = new CheckedListBox();
            okButton = new Button();
            cancelButton = new Button();
            // Layout is suspended while the controls are set up and resumed once, with no forced
            // layout pass, after all three are added.
            SuspendLayout();

            qbTypesCheckedListBox.CheckOnClick = true;
            qbTypesCheckedListBox.Location = new System.Drawing.Point(12, 12);
            qbTypesCheckedListBox.Size = new System.Drawing.Size(260, 274);
            qbTypesCheckedListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            okButton.Text = "OK";
            // Because a DialogResult is set, a click both runs OkButton_Click and closes the form
            // as OK; Enter does the same through AcceptButton.
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(116, 296);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Click += OkButton_Click;

            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(197, 296);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(284, 331);
            Controls.Add(qbTypesCheckedListBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = objectClass == QBObjectClass.List ? "Select QuickBooks Lists" : "Select QuickBooks Transaction Types";
            ResumeLayout(false);

            // Any objectClass other than List gets the transaction types.
            string[] qbTypes = objectClass == QBObjectClass.List
                ? SVSupport.GetSupportedQBLists()
                : SVSupport.GetSupportedTransactions();
            // A selected type missing from the supported list never appears, so it drops out of
            // the result; a null selection starts with nothing ticked.
            foreach (string qbType in qbTypes)
                qbTypesCheckedListBox.Items.Add(qbType, selectedQBTypes != null && selectedQBTypes.Contains(qbType));
        }

        /// <summary>
        /// The ticked types; filled when the user presses OK.
        /// </summary>
        public List<string> SelectedQBTypeList
        {
            get { return _selectedQBTypeList; }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Clearing first keeps a repeated OK from adding entries twice; CheckedItems yields
            // the entries in display order.
            _selectedQBTypeList.Clear();
            foreach (object item in qbTypesCheckedListBox.CheckedItems)
                _selectedQBTypeList.Add((string)item);
        }
    }
}
