using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	/// <summary>
	/// Passed when requesting the options dialog to display.
	/// </summary>
	public class ChangeOptionsTask : IUITaskContext
	{
		private readonly string _ctxTitle;
		private readonly string _ctxSubTitle;
		/// <summary>
		/// Config has a setter, so Completed saves whichever config object is assigned when the
		/// task ends.
		/// </summary>
		private PelvaVio.Client.BusinessObjects.OptionsConfig _config;
		/// <summary>
		/// Must not be null, because Completed iterates it unconditionally.
		/// </summary>
		private IOptionsDlgItem[] _items;


		/// <summary>
		/// Create an Options dialog UI task
		/// </summary>
		/// <param name="owner">Owner window for the dialog.</param>
		/// <param name="title">Title name to display at the top of the dialog.</param>
		/// <param name="subTitle">Sub title name to display as header text.</param>
		/// <param name="items">The pages to display in the dialog.</param>
		/// <param name="cfg">The configuration object to update if user saves.</param>
		public ChangeOptionsTask(IWin32Window owner, string title, string subTitle, IOptionsDlgItem[] items, OptionsConfig cfg) :
			base(owner, CommonTasks.ChangeOptions)
		{
			_ctxTitle = title;
			_ctxSubTitle = subTitle;
			_items = items;
			_config = cfg;
		}

		public string ContextTitle
		{
			get{return _ctxTitle;}
		}

		public string ContextSubTitle
		{
			get{return _ctxSubTitle;}
		}

		/// <summary>
		/// The configuration object to be updated if save is chosen.
		/// </summary>
		public OptionsConfig Config
		{
			get{return _config;}
			set{_config = value;}
		}

		/// <summary>
		/// The options pages to display in the configuration window.
		/// </summary>
		public IOptionsDlgItem[] Items
		{
			get{return _items;}
		}

		/// <summary>
		/// The options dialog appears to be a modal task, but some other 
		/// thread could be spawning the dialog UI task.  So to allow waiting
		/// further clean-up to occur, we have the completed event to perform
		/// cleanup of pages.
		/// </summary>
		/// <param name="sender">The object calling or stating that the task has been completed.</param>
		/// <param name="args">Task completed event arguments</param>
		public override void Completed(object sender, TaskCompletedEventArgs args)
		{
			// Only a successful completion commits the edit and then saves. On failure the config
			// is neither applied nor saved.
			if(args.Success)
			{
				_config.ApplyEdit();
				_config.Save();
			}
			// Pages are disposed whether or not the user saved. Each Dispose is wrapped
			// separately, so one page that throws does not stop the rest from being disposed.
			foreach(IOptionsDlgItem item in _items)
			{
				try
				{
					item.Dispose();
				}
				catch
				{}
			}
		}
	}
}
