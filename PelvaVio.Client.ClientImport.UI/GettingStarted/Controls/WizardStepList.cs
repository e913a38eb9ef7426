/*
 * Builds a vertical list of wizard step items inside a panel and keeps it in step with the
 * controller's property-change notifications. On a "CurrentStep" change it picks the background,
 * moves the active mark from the previous item to the new one, shows only the steps of the active
 * group and sets the owner's title image. "SetStepComplete" and "SetStepInComplete" carry the step
 * as sender and flip that item's completion flag. Items are always looked up by scanning the
 * panel's child controls for a matching step name.
 */
namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Controls {
	using System;
	using PelvaVio.Client.Artwork;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
	using PelvaVio.Client.DataModel.Controllers;
	using PelvaVio.Client.DataModel.GettingStarted;
	using PelvaVio.Core.Log;

	internal class WizardStepList : UserControl {
		private static readonly ILog Logger = LogManager.GetLogger();

		private readonly GettingStartedDlg _owner;

		private readonly GettingStartedController _data;

		private readonly List<WizardStepItem> _menuItems = new List<WizardStepItem>();

		private WizardStepItem _currentStep;

		private WizardStepItem _lastStep;

		private IContainer components;

		private Panel _wizardStepList;

		public WizardStepList( GettingStartedDlg owner ) {
			InitializeComponent();

			_owner = owner;
			_data = owner.Controller;
			_data.PropertyChanged += DataOnPropertyChanged;
			_wizardStepList.Visible = false;

			CreateWizardMenu();
		}

		protected override void Dispose( Boolean disposing ) {
			if ( disposing && components != null ) {
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		private void CreateWizardMenu() {
			// Each item takes its caption, its own step and the step of its group, so an item
			// whose two steps are equal heads its group (Step0, Step1, Step6, Step9).
			_menuItems.AddRange( new[] {
				new WizardStepItem( Resources.Step_Welcome, WizardStep.Step.Step0, WizardStep.Step.Step0 ),
				new WizardStepItem( Resources.Step_BuildYourTemplate, WizardStep.Step.Step1, WizardStep.Step.Step1 ),
				new WizardStepItem( Resources.Step_PreviewYourCurrentFolderTemplate, WizardStep.Step.Step2, WizardStep.Step.Step1 ),
				new WizardStepItem( Resources.Step_IdentifyCurrentTaxEngagementsFolder, WizardStep.Step.Step3, WizardStep.Step.Step1 ),
				new WizardStepItem( Resources.Step_CreateTaxEngagementsTemplate, WizardStep.Step.Step4, WizardStep.Step.Step1 ),
				new WizardStepItem( Resources.Step_IdentifyCurrentTaxReturnsFolder, WizardStep.Step.Step5, WizardStep.Step.Step1 ),
				new WizardStepItem( Resources.Step_ConfigureClientSharingFolders, WizardStep.Step.Step6, WizardStep.Step.Step6 ),
				new WizardStepItem( Resources.Step_ViewAndCreateClientSharingFolders,WizardStep.Step.Step7, WizardStep.Step.Step6 ),
				new WizardStepItem( Resources.Step_SelectTaxReturnsFolder, WizardStep.Step.Step8, WizardStep.Step.Step6 ),
				new WizardStepItem( Resources.Step_PreivewAndSave, WizardStep.Step.Step9, WizardStep.Step.Step9 ),
				new WizardStepItem( Resources.Step_ViewAndCompare, WizardStep.Step.Step10, WizardStep.Step.Step9 ),
				new WizardStepItem( Resources.Step_ImportClients, WizardStep.Step.Step11, WizardStep.Step.Step9 ),
				new WizardStepItem( Resources.Step_ContactServices, WizardStep.Step.Step12, WizardStep.Step.Step3 )
			} );

			// With DockStyle.Top, a control added later is docked above earlier ones, so reversing
			// the list first makes Welcome appear at the top.
			_menuItems.Reverse();
			foreach ( WizardStepItem item in _menuItems ) {
				item.Dock = DockStyle.Top;
				_wizardStepList.Controls.Add( item );
			}

			// Seeds the current item so the first SetStepState has a previous item to deactivate.
			_currentStep = GetWizardStepItem( WizardStep.Step.Step0 );
		}

		private void DataOnPropertyChanged( Object sender, PropertyChangedEventArgs propertyChangedEventArgs ) {
			SuspendLayout();
			if ( propertyChangedEventArgs.PropertyName == "CurrentStep" ) {
				var step = GetWizardStepItem( _data.CurrentStep );
				// Step0, Step11 and Step12 get the welcome background and all other steps get the
				// wizard one.
				if ( BackgroundImage != ClientArtwork.wizard_bg_one_w_logo ) {
					BackgroundImage = step.WizardStep.StepName == WizardStep.Step.Step0 ||
						step.WizardStep.StepName == WizardStep.Step.Step11 ||
						step.WizardStep.StepName == WizardStep.Step.Step12
						? ClientArtwork.welcome_screen_bg_w_logo
						: ClientArtwork.wizard_bg_one_w_logo;

					BackgroundImageLayout = ImageLayout.Center;
				}

				// The step being entered is shown as not complete.
				step.WizardStep.IsComplete = false;
				SetStepState();
				SetStepHeaderImg( step.WizardStep );
			}

			if ( propertyChangedEventArgs.PropertyName == "SetStepComplete" ) {
				// The controller must pass a WizardStep.Step as sender for these two
				// notifications, otherwise the cast throws.
				var step = GetWizardStepItem( ( WizardStep.Step ) sender );
				step.WizardStep.IsComplete = true;
				step.SetStepState();
			}

			if ( propertyChangedEventArgs.PropertyName == "SetStepInComplete" ) {
				var step = GetWizardStepItem( ( WizardStep.Step ) sender );
				step.WizardStep.IsComplete = false;
				step.SetStepState();
			}

			ResumeLayout();
		}

		private void SetStepState() {
			_wizardStepList.SuspendLayout();

			// The old item is deactivated before the new one is read from the controller. For
			// example, going from Step2 to Step3 clears Step2 and activates Step3, both drawn with
			// the Step1 header.
			_lastStep = _currentStep;
			_lastStep.WizardStep.IsActive = false;
			_lastStep.SetStepState( GetWizardStepItemGroup( _currentStep.WizardStep.GroupName ) );

			_currentStep = GetWizardStepItem( _data.CurrentStep );
			_currentStep.WizardStep.IsActive = true;
			_currentStep.SetStepState( GetWizardStepItemGroup( _currentStep.WizardStep.GroupName ) );
			// The list is hidden on the same three steps that use the welcome background.
			_wizardStepList.Visible = _currentStep.WizardStep.StepName != WizardStep.Step.Step0 &&
				_currentStep.WizardStep.StepName != WizardStep.Step.Step11 &&
				_currentStep.WizardStep.StepName != WizardStep.Step.Step12;

			SetGroupState();

			_wizardStepList.ResumeLayout();
		}

		private void SetGroupState() {
			_wizardStepList.SuspendLayout();
			// Headers are skipped, so their visibility never changes here. With Step7 current
			// (group Step6), Step7 and Step8 are shown and Step2–Step5 and Step10–Step12 are
			// hidden.
			IEnumerable<WizardStepItem> stepItems = _menuItems.Select( item => GetWizardStepItem( item.WizardStep.StepName ) ).Where( stepItem => !stepItem.WizardStep.IsGroup );
			foreach ( WizardStepItem stepItem in stepItems ) {
				stepItem.SetStepVisibility( stepItem.WizardStep.GroupName == _currentStep.WizardStep.GroupName );
			}

			_wizardStepList.ResumeLayout();
		}

		private void SetStepHeaderImg( WizardStep step ) {
			// Steps outside these three groups leave the title image as it was.
			if ( step.GroupName == WizardStep.Step.Step1 ) {
				_owner.TitleImage = ClientArtwork.header_part_1_icon;
			}

			if ( step.GroupName == WizardStep.Step.Step6 ) {
				_owner.TitleImage = ClientArtwork.header_part_2_icon;
			}

			if ( step.GroupName == WizardStep.Step.Step9 ) {
				_owner.TitleImage = ClientArtwork.header_part_3_icon;
			}
		}

		/// <summary>
		/// Returns the item whose step and group both equal stepGroup, or null if there is none.
		/// </summary>
		private WizardStepItem GetWizardStepItemGroup( WizardStep.Step stepGroup ) {
			return _wizardStepList.Controls.Cast<Control>().FirstOrDefault( control => ( ( WizardStepItem ) control ).WizardStep.GroupName == stepGroup &&
				( ( WizardStepItem ) control ).WizardStep.StepName == stepGroup ) as WizardStepItem;
		}

		private WizardStepItem GetWizardStepItem( WizardStep.Step step ) {
			// Returns null when no item matches, and callers use the result without a check, so
			// step must be one of the thirteen listed.
			return _wizardStepList.Controls.Cast<Control>().FirstOrDefault( control => ( ( WizardStepItem ) control ).WizardStep.StepName == step ) as WizardStepItem;
		}

		/// <summary>
		/// The panel fills the control and has 10 pixels of top padding above the docked items.
		/// </summary>
		private void InitializeComponent() {
			_wizardStepList = new Panel();
			SuspendLayout();

			// _wizardStepList
			_wizardStepList.BackColor = Color.Transparent;
			_wizardStepList.Dock = DockStyle.Fill;
			_wizardStepList.Location = new Point( 0, 0 );
			_wizardStepList.Margin = new Padding( 0 );
			_wizardStepList.Name = "_wizardStepList";
			_wizardStepList.Padding = new Padding( 0, 10, 0, 0 );
			_wizardStepList.Size = new Size( 252, 174 );
			_wizardStepList.TabIndex = 0;

			// WizardStepList
			AutoScaleDimensions = new SizeF( 6F, 13F );
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.LightGray;
			Controls.Add( _wizardStepList );
			Name = "WizardStepList";
			Size = new Size( 252, 174 );
			ResumeLayout( false );
		}
	}
}
