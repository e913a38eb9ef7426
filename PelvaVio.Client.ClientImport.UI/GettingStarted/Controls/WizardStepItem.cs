/*
 * Renders one row of a wizard's step list as a fixed-size control: a group header with a numbered
 * icon, or an indented step row with a checkmark once complete. The constructor builds the row's
 * WizardStep and sets its first look. Callers then update that state and call SetStepState to
 * repaint colors, the checkmark and, optionally, the group's icon, or SetStepVisibility to show or
 * hide the row. Both run their UI changes through Invoke, so the control's handle must already
 * exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.DataModel.GettingStarted;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Controls
{
	public partial class WizardStepItem : UserControl
	{
		private readonly WizardStep _wizardStep;
		public WizardStep WizardStep
		{
			get { return _wizardStep; }
		}

		private readonly Color _activeBackgroundColor = Color.White;
		private readonly Color _inactiveBackgroundColor = Color.Transparent;
		private readonly Color _stepForeColorInactive = Color.White;
		private readonly Color _stepForeColorActive = Color.MidnightBlue;
		private readonly Image _stepCompleteImage = ClientArtwork.dms_1_03;

		public WizardStepItem(string text, WizardStep.Step stepName, WizardStep.Step groupName)
		{
			InitializeComponent();

			// A row is a group header exactly when its step and group names match, and every row
			// starts inactive.
			_wizardStep = new WizardStep()
			              	{
			              		Text = text,
			              		IsActive = false,
			              		StepName = stepName,
			              		GroupName = groupName,
			              		IsGroup = stepName == groupName
			              	};

			// Step rows are shifted 20 pixels right so they sit under their group header.
			Padding = _wizardStep.IsGroup ? new Padding(0) : new Padding(20, 0, 0, 0);

			ForeColor = _wizardStep.IsActive || _wizardStep.IsComplete ? _stepForeColorActive : _stepForeColorInactive;

			BackColor = _wizardStep.IsActive ? _activeBackgroundColor : _inactiveBackgroundColor;

			_stepLabel.Text = _wizardStep.Text;
			_stepImage.Image = _stepCompleteImage;
			// The checkmark is loaded now but stays hidden until SetStepState finds the step
			// complete.
			_stepImage.Visible = false;

			_stepImagePanel.Visible = !_wizardStep.IsGroup;

			_groupImage.Image = GetGroupIcon();
			_groupImagePanel.Visible = _wizardStep.IsGroup;

			Utilities.CenterPictureBox(_groupImage);
		}

		/// <summary>
		/// Returns the white icon for an inactive group and the blue one for an active group, and
		/// null for any other group; because it also hides the row, every call can hide it again.
		/// </summary>
		private Image GetGroupIcon()
		{
			//hide the "Getting Started" step (it's not a real step)
			if (_wizardStep.StepName == WizardStep.Step.GettingStarted)
			{
				Visible = false;
			}

			switch (_wizardStep.GroupName)
			{
				case WizardStep.Step.WelcomeScreen:
					if (!_wizardStep.IsActive)
					{
						return ClientArtwork.steps_1_white;
					}
					else
					{
						return ClientArtwork.steps_1_blue;
					}

				case WizardStep.Step.CreateLocalDocuments:
					if (!_wizardStep.IsActive)
					{
						return ClientArtwork.steps_2_white;
					}
					else
					{
						return ClientArtwork.steps_2_blue;
					}

				case WizardStep.Step.RunningProcess:
					if (!_wizardStep.IsActive)
					{
						return ClientArtwork.steps_3_white;
					}
					else
					{
						return ClientArtwork.steps_3_blue;
					}

				default:
					return null;
			}
		}

		public void SetStepState(WizardStepItem groupItem = null)
		{
			SuspendLayout();

			Invoke(new System.Action(() => ForeColor = _wizardStep.IsActive || _wizardStep.IsComplete ? _stepForeColorActive : _stepForeColorInactive));
			Invoke(new System.Action(() => BackColor = _wizardStep.IsActive ? _activeBackgroundColor : _inactiveBackgroundColor));

			Invoke(new System.Action(() => _stepImage.Visible = _wizardStep.IsComplete));
			Invoke(new System.Action(() => Utilities.CenterPictureBox(_stepImage)));

			if (groupItem != null)
			{
				// The icon comes from this item's GroupName and IsActive, not from groupItem's, so
				// call this on the step whose state should drive the header.
				Invoke(new System.Action(() => groupItem._groupImage.Image = GetGroupIcon()));
				Invoke(new System.Action(() => groupItem.ForeColor = _wizardStep.IsActive || _wizardStep.IsComplete ? _stepForeColorActive : _stepForeColorInactive));
			}

			ResumeLayout();
		}

		public void SetStepVisibility(bool isVisible)
		{
			// Skips Invoke and layout work when the visibility already matches.
			if (Visible == isVisible)
				return;

			SuspendLayout();
			Invoke(new System.Action(() => Visible = isVisible));
			ResumeLayout();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Composited painting double-buffers the control together with its children, which
				// cuts flicker when SetStepState swaps colors and images.
				cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
				return cp;
			}
		}
	}
}
