using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Events;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Panels;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.Controllers;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs
{
	/// <summary>
	/// The Getting Started wizard: the step list on the left, the current page beside it. The
	/// pages share the choices through Controller and set the header through Title, SubTitle
	/// and TitleImage. Its window title is what ClientImportManager looks for to refuse an import
	/// while the wizard runs.
	/// </summary>
	public class GettingStartedDlg : WizardDialog
	{
		private readonly GettingStartedController _controller;
		private readonly WizardStepList _stepList;

		public GettingStartedDlg(ShowGettingStartedContext context)
		{
			_controller = new GettingStartedController(context.AccountId);

			SuspendLayout();
			Text = Resources.GettingStartedWizardTitle;
			TitleText = Resources.GettingStartedWizardTitle;
			SubTitleText = Resources.GettingStartedWizardSubTitle;
			ClientSize = new Size(970, 520);
			MinimumSize = new Size(900, 500);

			// Pages are docked Fill; the step list is kept last in the body's controls so it is
			// docked first and the page takes the space beside it.
			DialogBody.ControlAdded += DialogBodyOnControlAdded;
			_stepList = new WizardStepList(this) { Dock = DockStyle.Left, Width = 252 };
			DialogBody.Controls.Add(_stepList);
			ResumeLayout(false);

			// The pages update the step list (Invoke) when shown, which needs the window handles.
			Load += (sender, e) => ShowPanel(new WelcomePanel(this));
		}

		public GettingStartedController Controller
		{
			get { return _controller; }
		}

		public string Title
		{
			get { return TitleText; }
			set { TitleText = value; }
		}

		public string SubTitle
		{
			get { return SubTitleText; }
			set { SubTitleText = value; }
		}

		public Image TitleImage
		{
			get { return HeaderImage; }
			set { HeaderImage = value; }
		}

		private void DialogBodyOnControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control != _stepList)
				e.Control.BringToFront();
		}

		public static Form CreateDialog(ShowGettingStartedContext context)
		{
			return new GettingStartedDlg(context);
		}

		[PelvaVio.Singleton(PelvaVio.ServiceLocation.Local, PelvaVio.ServiceConfiguration.Normal, Priority = ServiceLoadPriority.UI)]
		internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<ShowGettingStartedContext>
		{
			public UIManager()
				: base(PelvaVio.Core.Constants.Wizards.GettingStarted, new DialogContext(CreateDialog), "event://GettingStartedTask/UpdateContext")
			{
			}
		}
	}
}
