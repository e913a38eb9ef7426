/*
 * Shows a fixed-size dialog where the user tags a routed file and uploads it. TagDocumentPanel is
 * created on load and supplies the file name, description, client, firm, engagement, period and
 * tag, and its DocumentPropertyChanged event turns the Upload button on or off by the panel's
 * validity. Upload renames the file if the name changed, saves the choices as the panel's previous
 * values, builds the engagement hierarchy, uploads through TaggedDocumentUpload and publishes a
 * routed-success event. Closing without a successful upload hands the file to
 * RouteFileTo.OnCancelUpload. The exception is a FileRouteExitedEventArgs, whose handler moves the
 * file back out of the auto-file temp folder itself and sets the shared IsExiting flag so closing
 * skips that call.
 */
namespace PelvaVio.Client.FileRouter.UI.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Common.Interfaces.Events;
    using Common.Interfaces.Tasks;
    using Common.UI.Dialogs;
    using Common.UI.Taskpad;
    using Core;
    using Core.EventBroker;
    using DataModel;
    using DataModel.Accounting;
    using DataModel.FileRouter;
    using DataModel.Objects;
    using FeatureAccounting.UI.Events;
    using Panels;
    using Resources = PelvaVio.Client.FileRouter.UI.Resources;

    public sealed class UploadTaggedDocumentDlg : DialogBox
    {
        /// <summary>
        /// Task context shared with the panel; it carries the source file path, the
        /// use-previous-values flag and the route task context with its IsExiting flag.
        /// </summary>
        private readonly UploadTaggedDocumentTask _context;

        private readonly Button _cancelBtn;
        private readonly Button _uploadBtn;
        private readonly CheckBox _usePreviousValues;

        /// <summary>
        /// Null until OnLoad runs InitializeDialog; both the checkbox handler and the Upload
        /// handler read it.
        /// </summary>
        private TagDocumentPanel _tagDocumentPanel;
        private ToolTip _toolTip;

        private IContainer components;

        #region DialogBox

        public UploadTaggedDocumentDlg(UploadTaggedDocumentTask context)
            : base(DialogHeaderStyle.Large, DialogFooterStyle.Default)
        {
            // Subscriber registration is paired with the EventSubscription attribute on
            // FileRouteExitedEvent; both registrations are undone in the Disposed handler.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);

            _context = context;

            KeyPreview = true;
            TitleText = Resources.DialogTitle;
            SubTitleText = Resources.DialogSubTitle;
            HeaderImage = null;

            // Cancel takes tab index 10 and Upload 11; the checkbox keeps its default tab index.
            int tabindex = 10;

            // Its DialogResult of Cancel is what closes a modally shown dialog; CancelBtnOnClick
            // itself does not call Close.
            _cancelBtn = new Button
            {
                UseVisualStyleBackColor = true,
                DialogResult = DialogResult.Cancel,
                Anchor = AnchorStyles.Right,
                Location = new Point(551, 13),
                Size = new Size(75, 23),
                TabIndex = tabindex++,
                Text = @"Cancel"
            };

            // Starts disabled and changes only through EnableUploadButton, which the panel's
            // validity events and the clearing of the checkbox drive.
            _uploadBtn = new Button
            {
                UseVisualStyleBackColor = true,
                Anchor = AnchorStyles.Right,
                Location = new Point(471, 13),
                Size = new Size(75, 23),
                TabIndex = tabindex++,
                Text = @"Upload",
                Enabled = false,
            };

            // The checkbox's tooltip text travels in its Tag and is read as a string when the
            // tooltip is first built.
            _usePreviousValues = new CheckBox
            {
                Text = Resources.UsePreviousValuesTitle,
                CheckState = CheckState.Unchecked,
                Anchor = AnchorStyles.Left,
                Location = new Point(10, 13),
                AutoSize = true,
                CheckAlign = ContentAlignment.MiddleLeft,
                BackColor = Color.Transparent,
                Tag = Resources.UsePreviousValuesTip,
            };

            DialogButtonPanel.Controls.AddRange(new Control[] { _cancelBtn, _uploadBtn, _usePreviousValues, });

            // With Upload as AcceptButton, Enter starts an upload, but only while the button is
            // enabled.
            AcceptButton = _uploadBtn;

            _uploadBtn.Click += UploadBtnOnClick;
            _cancelBtn.Click += CancelBtnOnClick;
            _usePreviousValues.HelpRequested += UsePreviousValuesOnMouseHover;
            _usePreviousValues.MouseHover += UsePreviousValuesOnMouseHover;
            _usePreviousValues.CheckedChanged += UsePreviousValuesOnCheckedChanged;
            Disposed += UploadTaggedDocumentDlg_Disposed;
            FormClosing += OnFormClosing;

            // Runs after the footer controls are added and sets the body and window sizes.
            InitializeComponent();
        }

        /// <summary>
        /// Keeps _context.UsePreviousValues in step with the checkbox; UploadBtnOnClick later
        /// copies that flag into the panel's UsePrevSelectedValues for the next session.
        /// </summary>
        private void UsePreviousValuesOnCheckedChanged(object sender, EventArgs eventArgs)
        {
            _context.UsePreviousValues = _usePreviousValues.Checked;

            // Before the panel has a window handle only the flag is recorded; InitializeDialog
            // sets Checked before it adds the panel to the dialog body.
            if (!_tagDocumentPanel.IsHandleCreated)
            {
                return;
            }

            // Clearing the box resets the panel and disables Upload until the panel reports a
            // valid document again; checking it reloads the saved selections.
            if (!_usePreviousValues.Checked)
            {
                _tagDocumentPanel.RestoreDefaults();
                EnableUploadButton(false);
            }
            else
            {
                _tagDocumentPanel.RestorePrevSelections();
            }
        }

        /// <summary>
        /// The balloon tooltip is built on the first hover or help request and bound to the
        /// checkbox; later events reuse the same instance.
        /// </summary>
        private void UsePreviousValuesOnMouseHover(object sender, EventArgs eventArgs)
        {
            if (_toolTip == null)
            {
                _toolTip = new ToolTip
                {
                    InitialDelay = 1,
                    ReshowDelay = 100,
                    UseAnimation = true,
                    AutoPopDelay = 20000,
                    IsBalloon = true,
                    ToolTipTitle = _usePreviousValues.Text,
                    ToolTipIcon = ToolTipIcon.Info,
                };
                _toolTip.SetToolTip(_usePreviousValues, (string)_usePreviousValues.Tag);
            }

            if (!_toolTip.Active)
            {
                _toolTip.Show("", this);
            }
        }

        /// <summary>
        /// The tagging panel is built at load time rather than in the constructor, so
        /// _tagDocumentPanel is null until the dialog loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InitializeDialog();
        }

        /// <summary>
        /// Undoes the broker registrations made in the constructor and unhooks OnFormClosing.
        /// </summary>
        private void UploadTaggedDocumentDlg_Disposed(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            ServiceManager.Instance.Get<IEventBroker>().UnregisterPublisher(this);

            FormClosing -= OnFormClosing;
        }

        #endregion

        public void EnableUploadButton(bool enabled)
        {
            _uploadBtn.Enabled = enabled;
        }

        /// <summary>
        /// Layout is suspended while the filling panel is created, wired and added, then resumed
        /// once.
        /// </summary>
        private void InitializeDialog()
        {
            SuspendLayout();

            _tagDocumentPanel = new TagDocumentPanel(this, _context)
            {
                Padding = new Padding(0),
                Dock = DockStyle.Fill
            };
            _tagDocumentPanel.DocumentPropertyChanged += OnDocumentPropertyChanged;

            // The checkbox starts from the panel's stored preference, which UploadBtnOnClick saves
            // through SaveViewState.
            _usePreviousValues.Checked = _tagDocumentPanel.UsePrevSelectedValues;

            DialogBody.Controls.Add(_tagDocumentPanel);

            ResumeLayout();
        }

        /// <summary>
        /// Every property change in the panel re-evaluates DocumentIsValid, so Upload tracks the
        /// current validity.
        /// </summary>
        private void OnDocumentPropertyChanged(object sender, DocumentPropertyChangedEventArgs eventArgs)
        {
            EnableUploadButton(_tagDocumentPanel.DocumentIsValid);
        }

        /// <summary>
        /// Runs the whole upload. Any exception ends with success set to false. The finally block
        /// always closes and disposes the dialog, either deleting the files or handing the file to
        /// OnCancelUpload.
        /// </summary>
        private void UploadBtnOnClick(object sender, EventArgs eventArgs)
        {
            bool success = true;
            string destFilename = string.Empty;

            try
            {
                // Rename example: with source C:\Work\a.pdf and a panel name of b, destFilename is
                // C:\Work\b, gains .pdf, and the file is copied over any existing b.pdf before the
                // source is deleted. A panel name of a or a.pdf resolves back to the source path,
                // so nothing is copied. The comparison is case-sensitive.
                destFilename = Path.GetDirectoryName(_context.Filename) + "\\" + _tagDocumentPanel.FileName;
                if (!destFilename.Equals(_context.Filename))
                {
                    if (!Path.HasExtension(destFilename))
                    {
                        destFilename += Path.GetExtension(_context.Filename);
                    }

                    if (!destFilename.Equals(_context.Filename))
                    {
                        File.Copy(_context.Filename, destFilename, true);
                        File.Delete(_context.Filename);
                    }
                }

                string fileDescription = _tagDocumentPanel.FileDescription;
                var engDef = _tagDocumentPanel.SelectedEngagement;

                IEnumerable<EngagementDefinition> engagements = _tagDocumentPanel.EngagementsUnfiltered;
                FeatureAccounting.UI.Panels.EngagementPicker.EngagementPeriod period = _tagDocumentPanel.SelectedPeriod;
                ClientEntity client = _tagDocumentPanel.SelectedClient;
                FirmEntity firm = _tagDocumentPanel.SelectedFirm;
                string tag = _tagDocumentPanel.SelectedTag;

                // The chosen period, tag, flag and description are stored on the panel and
                // persisted before the upload, so they are kept even if the upload then fails.
                _tagDocumentPanel.PrevSelectedYear = period.Year;
                _tagDocumentPanel.PrevSelectedMonth = period.Month;
                _tagDocumentPanel.PrevSelectedQuarter = period.Quarter;
                _tagDocumentPanel.PrevSelectedTag = tag;
                _tagDocumentPanel.UsePrevSelectedValues = _context.UsePreviousValues;
                _tagDocumentPanel.PrevFileDescription = fileDescription;
                _tagDocumentPanel.SaveViewState();

                EngagementInfoHierarchy engagementInfoHierarchy = null;

                // create the model - reconstruct the engagement object - the one the user selected is 
                // potentially a child engagement - we need to find it's parent to get it's contextual identifiers
                if (engDef.IsChild)
                {
                    // The parent is looked up by name in the unfiltered list; if no match exists,
                    // engagementInfoHierarchy stays null and is passed to the upload as null.
                    var engagementDef = engagements.FirstOrDefault(x => x.Name == engDef.ParentName);

                    if (engagementDef != null)
                    {
                        engagementInfoHierarchy = new EngagementInfoHierarchy(CreateEngagement(engagementDef, client, period), engagementDef.Uri);
                        string childDate = FeatureAccounting.UI.Panels.EngagementPicker.GetSelectedPeriodValue(engDef, period);
                        // A child level is added only for a non-empty period value other than -1.
                        // A value that is not an integer makes int.Parse throw, which the outer
                        // catch logs.
                        if (!string.IsNullOrEmpty(childDate) && int.Parse(childDate) != -1)
                        {
                            engagementInfoHierarchy.SetChild(new EngagementInfoHierarchy(CreateEngagement(engDef, client, period), engDef.Uri));
                        }
                    }
                }
                else
                {
                    engagementInfoHierarchy = new EngagementInfoHierarchy(CreateEngagement(engDef, client, period), engDef.Uri);
                }

                try
                {
                    // An empty or null tag becomes an empty tag list; otherwise the list holds
                    // that one tag.
                    var upload = new TaggedDocumentUpload(firm, client, destFilename, fileDescription, engagementInfoHierarchy, string.IsNullOrEmpty(tag) ? new List<string>() : new List<string>{tag});
                    upload.UploadDocumemt();

                    var routedSuccessEvent = new FileRoutedSuccessEventArgs { Filename = destFilename, Canceled = false, Client = client.ClientId, };
                    // Published with a null sender; it carries the final file path and the client
                    // id.
                    FileRoutedSuccessEventArgs.Publish(null, routedSuccessEvent);
                }
                catch (Exception ex)
                {
                    // Upload failures are also reported through ExceptionHandling, while earlier
                    // failures such as the rename or the parse are only logged.
                    success = false;
                    Logger.Error(ex);
                    ExceptionHandling.Instance.OnError(ex);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                success = false;
            }
            finally
            {
                // Unhooked first so the Close calls below do not trigger OnFormClosing; each
                // branch here decides itself what happens to the file.
                FormClosing -= OnFormClosing;
                // After a successful upload, both the source and the renamed copy are deleted if
                // still on disk, then the dialog closes.
                if (success)
                {
                    // clean up
                    if (File.Exists(_context.Filename))
                    {
                        File.Delete(_context.Filename);
                    }
                    if (File.Exists(destFilename))
                    {
                        File.Delete(destFilename);
                    }
                    Close();
                    Dispose();
                }
                else
                {
                    // The failure path passes the renamed file when the original is gone.
                    RouteFileTo.OnCancelUpload(!File.Exists(_context.Filename) && !string.IsNullOrEmpty(destFilename) && File.Exists(destFilename) ? destFilename : _context.Filename);
                    Close();
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Passes the original source path to RouteFileTo.OnCancelUpload.
        /// </summary>
        private void CancelBtnOnClick(object sender, EventArgs eventArgs)
        {
            RouteFileTo.OnCancelUpload(_context.Filename);
        }

        /// <summary>
        /// Runs on every close except the closes after an upload, unless the route task is
        /// exiting. FileRouteExitedEvent moves the file back itself in that case.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs formClosingEventArgs)
        {
            if (!_context.FileRouteTaskContext.IsExiting)
            {
                RouteFileTo.OnCancelUpload(_context.Filename);
            }
        }

        [EventSubscription(@"event://PelvaVio/FileRouteExitedEventArgs")]
        public void FileRouteExitedEvent(object sender, FileRouteExitedEventArgs args)
        {
            // Ignores the event unless this dialog is created and visible, so a hidden or unloaded
            // dialog leaves the file alone.
            if (!IsHandleCreated || !Visible)
            {
                return;
            }

            // IsExiting must be set before Close so that OnFormClosing skips OnCancelUpload. The
            // file is found by name in AutoFileTempFolder and moved to the full path given in
            // args.Filename.
            _context.FileRouteTaskContext.IsExiting = true;
            File.Move(Path.Combine(_context.FileRouteTaskContext.AutoFileTempFolder, Path.GetFileName(args.Filename)), 
                Path.Combine(Path.GetDirectoryName(args.Filename), Path.GetFileName(args.Filename)));
            Close();
        }

        /// <summary>
        /// Empty overrides: the base DialogBox shutdown handlers are not called for this dialog.
        /// </summary>
        protected override void OnShutdownRequested(object sender, ShutdownRequestEventArgs args)
        {
        }

        protected override void OnShutdown(object sender, ShutdownEventArgs args)
        {
        }

        /// <summary>
        /// Builds one engagement level; the parent and the child both use the same selected period,
        /// each read through its own definition's period type.
        /// </summary>
        private static EngagementInfo CreateEngagement(EngagementDefinition engDef, ClientEntity client, FeatureAccounting.UI.Panels.EngagementPicker.EngagementPeriod period)
        {
            EngagementInfo engagement = new EngagementInfo(engDef.Name,
                                               client.TypeQualifier,
                                               FeatureAccounting.UI.Panels.EngagementPicker.GetEngagementPeriodType(engDef),
                                               FeatureAccounting.UI.Panels.EngagementPicker.GetSelectedPeriodValue(engDef, period),
                                               engDef.ApiName);

            return engagement;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // DialogBody
            //
            DialogBody.Padding = new Padding(3);
            DialogBody.Size = new Size(444, 470);
            DialogBody.TabIndex = 2;
            // 
            // UploadTaggedDocumentDlg
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(444, 570);
            MaximizeBox = false;
            MaximumSize = new Size(460, 608);
            MinimizeBox = true;
            MinimumSize = new Size(460, 608);
            Name = @"UploadTaggedDocumentDlg";
            StartPosition = FormStartPosition.CenterParent;
            Text = @"Upload Document - BelnoRen";
            ResumeLayout(false);
        }

        #endregion
    }
}
