/*
 * Hosts the report options: which QuickBooks list types and transaction types to analyze, an
 * optional start and end date, an export folder, a file name with a TXT or CSV format, and an
 * attachment filter. Public properties read and write the controls directly, and nine of them are
 * registered by name with a PersistentControl, so their values are restored in the constructor and
 * written back when SaveViewState is called. Type selections are kept only as comma-separated text
 * in read-only boxes, and the List properties split that text again whenever a count or a picker
 * needs it. Callers are expected to run ValidateInputs before using ExploreToFilePath, because it
 * checks the required fields and settles clashes with an existing file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using PelvaVio.Client.QuickbookReport.UI.Dialogs;
using PelvaVio.Client.QuickBooks;
using PelvaVio.Client.Common.UI.Utilities;
using PelvaVio.Core;

namespace PelvaVio.Client.QuickbookReport.UI.Panels
{
    public partial class QBReportPanel : UserControl
    {
        #region Variables and Properties
        /// <summary>
        /// Builds a plain-text preamble: the resource title with the current local time, then one
        /// line for lists and one for transaction types. Each line gives the count from the split
        /// list plus the raw box text, or a resource message when nothing is chosen; for example
        /// "Customer, Vendor" yields " - 2 List: Customer, Vendor".
        /// </summary>
        public string QBReportHeader
        {
            get
            {
                string reportHeader = Resource1.QBReportFormHeaderText + " (" + DateTime.Now + ")" + Environment.NewLine + Environment.NewLine;
                reportHeader += "Report Options: " + Environment.NewLine + Environment.NewLine;
                var selectedListTypesCount = SelectedQBListsTypesList.Count;
                var selectedTransTypesCount = SelectedQBTransactionTypesList.Count;

                if (selectedListTypesCount > 0)
                    reportHeader += " - " + selectedListTypesCount + " List: " + selectedListsTextBox.Text + Environment.NewLine;
                else
                    reportHeader += " - " + Resource1.BlankListTypes + Environment.NewLine;

                if (selectedTransTypesCount > 0)
                    reportHeader += " - " + selectedTransTypesCount + " Transaction Type: " + selectedTransactionTypesTextBox.Text + Environment.NewLine;
                else
                    reportHeader += " - " + Resource1.BlankTransactionTypes + Environment.NewLine;

                return reportHeader;

            }
        }

        #region Properties
        public bool HasStartDateTime
        {
            get
            {
                return hasStartDateTimeCheckBox.Checked;
            }
            set
            {
                hasStartDateTimeCheckBox.Checked = value;
            }
        }
        public bool HasEndDateTime
        {
            get
            {
                return hasEndDateTimeCheckBox.Checked;
            }
            set
            {
                hasEndDateTimeCheckBox.Checked = value;
            }
        }
        public DateTime StartDateTime
        {
            get
            {
                return startDateTimePicker.Value;
            }
            set
            {
                startDateTimePicker.Value = value;
            }
        }
        public DateTime EndDateTime
        {
            get
            {
                return endDateTimePicker.Value;
            }
            set
            {
                endDateTimePicker.Value = value;
            }
        }
        public string SaveResultsDirectory
        {
            get
            {
                return exportFolderTextBox.Text;
            }
            set
            {
                exportFolderTextBox.Text = value;
            }
        }
        public string SaveResultsFileName
        {
            get
            {
                return exportFileTextBox.Text;
            }
            set
            {
                exportFileTextBox.Text = value;
            }
        }
        /// <summary>
        /// Only the WITH button is read, so false means the WITHOUT option, which the designer
        /// checks by default. The value is still returned while the filter group is hidden for CSV.
        /// </summary>
        public bool ShowWithAttachedDocuments
        {
            get { return withAttachedRadioButton.Checked; }
            set { withAttachedRadioButton.Checked = value; }
        }
        /// <summary>
        /// These strings are the persisted form of the selections and the source for the List
        /// properties below; the picker handlers write them as items joined by ", ".
        /// </summary>
        public string SelectedQBListsTypes
        {
            get {
                    return selectedListsTextBox.Text;
            }
            set { selectedListsTextBox.Text = value; }
        }
        public string SelectedQBTransactionTypes
        {
            get {
                return selectedTransactionTypesTextBox.Text;
            }
            set { selectedTransactionTypesTextBox.Text = value; }
        }
        /// <summary>
        /// A fresh list is parsed on every read, so changes made to the returned list do not affect
        /// the panel.
        /// </summary>
        public System.Collections.Generic.List<string> SelectedQBListsTypesList
        {
            get { return GetListFromConcatedString(SelectedQBListsTypes); }
        }
        public System.Collections.Generic.List<string> SelectedQBTransactionTypesList
        {
            get { return GetListFromConcatedString(SelectedQBTransactionTypes); }
        }
        /// <summary>
        /// Joins the trimmed folder with the trimmed file name plus the lower-cased format; for
        /// example folder "C:\Reports", name "summary" and format CSV give
        /// "C:\Reports\summary.csv". An empty name still yields ".txt" or ".csv" in the folder, and
        /// any Path.Combine exception is rethrown unchanged.
        /// </summary>
        public string ExploreToFilePath
        {
            get
            {
                string fileName = exportFileTextBox.Text.Trim() + "." +   fileFormatCombo.Text.ToLower();
                string exportFolderPath = exportFolderTextBox.Text.Trim();
                try
                {
                    return Path.Combine(exportFolderPath, fileName);
                }
                catch (Exception)
                {
                    throw;

                }
            }

        }
        /// <summary>
        /// Index 0 is TXT in the designer's item list, so any other index counts as CSV.
        /// </summary>
        public bool IsCSV
        {
            get
            {
                if (fileFormatCombo.SelectedIndex == 0)
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #endregion
        #region ctor
        public QBReportPanel()
        {
            InitializeComponent();
            // DropDownList stops free text in the format box; setting index 0 raises the handler
            // that shows the filter group.
            fileFormatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            fileFormatCombo.SelectedIndex = 0; //TXT is default
            folderBrowserDialog = null;
            // The date limits are set before saved values are read back.
            DefaultSettings();
            //serialize/deserialze view states
            _serializier = new PersistentControl(this);
            // Properties must be registered before ReadViewState runs. The file format is not
            // among them, so each new panel starts as TXT.
            SaveSettings();
            _serializier.ReadViewState();
            // A restored folder that no longer exists is cleared here, without a message.
            ValidateUserSettings();
        }
        #endregion
        #region Public Method
        /// <summary>
        /// Writes the registered property values through the same PersistentControl that read them
        /// in the constructor.
        /// </summary>
        public void SaveViewState()
        {
            _serializier.SaveViewState();
        }
        #endregion
        #region Private Events
        private void PickExportFolderButton_Click(object sender, EventArgs e)
        {
            // The dialog is kept in the public field, but the using block disposes it when the
            // handler returns.
            folderBrowserDialog = new FolderBrowserDialog();

            using (folderBrowserDialog)
            {
                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.Description = "Pick a folder in which to export the report.";
                
                // The dialog starts in the current folder text or, when that is empty, in the
                // user's Personal folder. Only OK replaces the text.
                if(string.IsNullOrEmpty(exportFolderTextBox.Text))
                {
                    folderBrowserDialog.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
                else
                {
                    folderBrowserDialog.SelectedPath = exportFolderTextBox.Text;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    exportFolderTextBox.Text = folderBrowserDialog.SelectedPath;
            }
        }
        private void SelectTransactionTypesButton_Click(object sender, EventArgs e)
        {
            // Opens the picker in Transaction mode, seeded with the current selection parsed from
            // the box. On OK the box is rebuilt from the picks, so choosing Invoice and Bill gives
            // "Invoice, Bill". OK with no picks clears the box, and Cancel leaves it as it was.
            using (QBTypePickerForm transactionTypePickerForm = new QBTypePickerForm(SelectedQBTransactionTypesList, QBObjectClass.Transaction))
            {
                if (transactionTypePickerForm.ShowDialog(this) == DialogResult.OK)
                {
                    //clear current
                    selectedTransactionTypesTextBox.Text = "";
                    
                    //loop selected items
                    foreach (string qbTypeString in transactionTypePickerForm.SelectedQBTypeList)
                    {
                        // The first item is written without a separator and later ones follow ",
                        // ", so GetListFromConcatedString can split them again.
                        if (string.IsNullOrEmpty(selectedTransactionTypesTextBox.Text.Trim()))
                            selectedTransactionTypesTextBox.Text = qbTypeString;
                        else
                            selectedTransactionTypesTextBox.Text += ", " + qbTypeString;
                    }
                }
            }

        }
        private void SelectListsButton_Click(object sender, EventArgs e)
        {
            // Same flow as the transaction picker, but for list types and selectedListsTextBox.
            using (QBTypePickerForm listTypePickerForm = new QBTypePickerForm(SelectedQBListsTypesList, QBObjectClass.List))
            {
                if (listTypePickerForm.ShowDialog(this) == DialogResult.OK)
                {
                    //clear current
                    selectedListsTextBox.Text = "";

                    //loop and build out str
                    foreach (string qbTypeString in listTypePickerForm.SelectedQBTypeList)
                    {
                        if (string.IsNullOrEmpty(selectedListsTextBox.Text.Trim()))
                            selectedListsTextBox.Text = qbTypeString;
                        else
                            selectedListsTextBox.Text += ", " + qbTypeString;
                    }
                }
            }

        }
        private void HasEndDateTimeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only visibility changes here; the end value is kept, and HasEndDateTime tells
            // callers whether to use it.
            endDateTimePicker.Visible = hasEndDateTimeCheckBox.Checked;
        }
        private void HasStartDateTimeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // While a start is set, the end picker's lower bound is tied to the start date.
            // Unchecking returns that bound to the widest value the control allows.
            startDateTimePicker.Visible = hasStartDateTimeCheckBox.Checked;

            if (hasStartDateTimeCheckBox.Checked)
                endDateTimePicker.MinDate = startDateTimePicker.Value;
            else
                endDateTimePicker.MinDate = System.Windows.Forms.DateTimePicker.MinimumDateTime; //reset to minimum

        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Save view state settings
        /// </summary>
        private void SaveSettings()
        {
            // Each string names one public property of this panel. This list is all the
            // PersistentControl is given, so a property not named here is not registered.
            _serializier.AddViewStateProperty("StartDateTime");
            _serializier.AddViewStateProperty("EndDateTime");
            _serializier.AddViewStateProperty("HasStartDateTime");
            _serializier.AddViewStateProperty("HasEndDateTime");
            _serializier.AddViewStateProperty("SaveResultsDirectory");
            _serializier.AddViewStateProperty("SaveResultsFileName");
            _serializier.AddViewStateProperty("ShowWithAttachedDocuments");
            _serializier.AddViewStateProperty("SelectedQBListsTypes");
            _serializier.AddViewStateProperty("SelectedQBTransactionTypes");
        }
        /// <summary>
        /// Common validation of the inputs
        /// </summary>
        /// <returns></returns>
        public bool ValidateInputs()
        {
            //required
            if (string.IsNullOrEmpty(SelectedQBListsTypes) && string.IsNullOrEmpty(SelectedQBTransactionTypes))
            {
                // At least one list type or transaction type must be chosen; either one alone is
                // enough. The first failed check shows its message and stops.
                MessageBox.Show(Resource1.SelectQBTypesErrorMsg, Resource1.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Only blankness is checked here. Whether the folder exists is checked when the box
            // loses focus and at startup.
            if(string.IsNullOrEmpty(exportFolderTextBox.Text.Trim()))
            {
                MessageBox.Show(Resource1.FolderNameNullError, Resource1.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if(string.IsNullOrEmpty(exportFileTextBox.Text.Trim()))
            {
                MessageBox.Show(Resource1.FileNameNullError, Resource1.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Runs last, so the overwrite prompt appears only for otherwise complete input; it may
            // also change the folder and file name boxes.
            if (!CheckForExistingFile(ExploreToFilePath))
            {
                return false;
           }
            
            return true;
        }

        /// <summary>
        ///  Alert user not a valid folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportFolderTextBox_Leave(object sender, EventArgs e)
        {
            // Existence is tested on the untrimmed text. An unknown folder is reported and
            // cleared, so ValidateInputs will then stop on the blank folder.
            if (!string.IsNullOrEmpty(exportFolderTextBox.Text))
            {
                if (!Directory.Exists(exportFolderTextBox.Text))
                {
                    MessageBox.Show(Resource1.ExportToFolderError, Resource1.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    exportFolderTextBox.Text = "";
                    return;
                }
            }
        }
        private void ValidateUserSettings()
        {
            if (!string.IsNullOrEmpty(exportFolderTextBox.Text))
            {
                // Same check as the Leave handler, but silent, because it runs on restored
                // settings during construction.
                if (!Directory.Exists(exportFolderTextBox.Text))
                {
                    exportFolderTextBox.Text = "";
                    return;
                }
            }
        }
        private void startDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Runs for any change, including values set through StartDateTime, so the end picker's
            // lower bound follows the start value whether or not the start checkbox is ticked.
            endDateTimePicker.MinDate = startDateTimePicker.Value;
        }
        private void DefaultSettings()
        {
            // Dates later than today fall outside both pickers' range.
            startDateTimePicker.MaxDate = DateTime.Today;
            endDateTimePicker.MaxDate = DateTime.Today;
        }
        private bool CreateFile(String filePath)
        {
            // Returns true only when File.Create does not throw; on failure it shows a message
            // naming the file and clears the file name.
            try
            {
                File.Create(filePath);

                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(Resource1.UnableToCreateFileError(Path.GetFileName(filePath)), Resource1.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                exportFileTextBox.Text = "";
            }
            return false;
        }
        private bool CheckForExistingFile(String filePath)
        {
            // Returns true when the path is free or the user accepts it. For an existing file, Yes
            // keeps the path and returns true, Cancel returns false, and No opens a save dialog to
            // choose another .txt name.
            if (File.Exists(filePath))
            {
                var r = MessageBox.Show(Resource1.FileAlreadyExistMsg, Resource1.ErrorHeader, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                //resave as?
                if (r == DialogResult.No)
                {
                    using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                    {
                        saveFileDialog.Filter = "txt files (*.txt)|*.txt";
                        if (string.IsNullOrEmpty(filePath))
                        {
                            saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                        }
                        else
                        {
                            saveFileDialog.InitialDirectory = exportFolderTextBox.Text;
                        }
                        saveFileDialog.RestoreDirectory = true;

                        // Takes both the folder and the name from the chosen path, replacing what
                        // the user had typed.
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            //user changed the folder
                            exportFolderTextBox.Text = Path.GetDirectoryName(saveFileDialog.FileName);
                            //get filename wihtout extension
                            exportFileTextBox.Text = Path.GetFileName(saveFileDialog.FileName);
                            try
                            {
                                // Strips ".txt" and anything after it, so the format extension can
                                // be added again; for example "report.txt" becomes "report". A
                                // match at index 0 is left alone.
                                int endFileNameIdx = exportFileTextBox.Text.IndexOf(".txt", StringComparison.CurrentCultureIgnoreCase);
                                if (0 < endFileNameIdx)
                                {
                                    exportFileTextBox.Text = exportFileTextBox.Text.Substring(0, endFileNameIdx);
                                }
                            }
                            catch(Exception ex)
                            {
                                ExceptionHandling.Instance.OnError(Resource1.InvalidFileName(exportFileTextBox.Text), ex);
                                return false;
                            }
                            // For CSV, ExploreToFilePath adds ".csv" to the new name, giving a
                            // path the dialog never checked, so the check runs again on it. For
                            // TXT the chosen name is accepted.
                            if (IsCSV)
                                return CheckForExistingFile(ExploreToFilePath);
                        }
                        else
                        {
                            // Closing the save dialog without choosing a file cancels validation.
                            return false;
                        }
                    }
                }
                if (r == DialogResult.Cancel)
                    return false;
            }

            return true;
        }
        private bool ValidateFileName(string fileName)
        {
            // Any character from Path.GetInvalidFileNameChars, such as '?' in "a?b", rejects the
            // name and clears the box.
            if(0 <= fileName.IndexOfAny(Path.GetInvalidFileNameChars()))
            {
                MessageBox.Show(Resource1.InvalidFileName(fileName), Resource1.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                exportFileTextBox.Text = "";
                return false;
            }
            return true;
        }
        private void exportFileTextBox_Leave(object sender, EventArgs e)
        {
            // The result is not used; the message and the clearing are the only effect.
            ValidateFileName(exportFileTextBox.Text);
        }
        private List<string> GetListFromConcatedString(string value)
        {
            var transList = new List<string>();

            // Null or empty gives an empty list. Otherwise the text is split on commas and each
            // part trimmed, so "Customer,  Vendor" gives Customer and Vendor; text without a comma
            // becomes one trimmed item.
            if (!string.IsNullOrEmpty(value))
            {
                //it's concated
                if (value.Contains(","))
                {
                    foreach (string systemTransactionTypeStr in value.Split(','))
                    {
                        transList.Add(systemTransactionTypeStr.Trim());
                    }
                }
                else
                {
                    transList.Add(value.Trim());
                    
                }
            }

            return transList;
        }
#endregion

        private void fileFormatCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The attachment filter is shown only for TXT and hidden for CSV.
            if (fileFormatCombo.SelectedIndex == 0)
                filterGroupBox.Visible = true;
            else
                filterGroupBox.Visible = false;
        }
    }
}
