using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	/// <summary>
	/// Passed when requesting the note edit dialog to display.
	/// </summary>
	public class NoteEditTask : IUITaskContext, INoteContext, IPermissionContext, IHaveUserContext, INoteEditTask
	{
		private readonly string _ctxTitle;
		private IDynamicData _ctxSubTitle;
		/// <summary>
		/// Every member except SaveNote dereferences this without a null check, so it must be
		/// non-null. The permission members also cast it to IPermissionContext, which it must
		/// implement or the cast throws.
		/// </summary>
		private INoteContext _note;


		/// <summary>
		/// Create a note edit dialog UI task
		/// </summary>
		/// <param name="owner">Owner window for the dialog.</param>
		/// <param name="title">Title name to display at the top of the dialog.</param>
		/// <param name="subTitle">Sub title name to display as header text.</param>
		/// <param name="context">The note domain context to edit.</param>
		public NoteEditTask(IWin32Window owner, string title, IDynamicData subTitle, INoteContext context) : base(owner, CommonTasks.NoteEdit)
		{
			_ctxTitle = title;
			_ctxSubTitle = subTitle;
			_note = context;
		}

		public IUserContext Context
		{
			get { return _note.Context; }
		}

		public string ContextTitle
		{
			get{return _ctxTitle;}
		}

		public string ContextSubTitle
		{
			// Read through IDynamicData on every access, so the value reflects the current text
			// rather than a snapshot.
			get{return _ctxSubTitle.Text;}
		}

		/// <summary>
		/// The note object for which this is an edit dialog.
		/// </summary>
		public NoteInfo Note
		{
			get {return _note.Note;}
		}

		public void SaveNote(NoteInfo note)
		{
			// The save is passed on only when a context exists, it is enabled and it grants write
			// permission. Otherwise the note is silently not saved.
			if(_note != null && _note.Enabled && ((IPermissionContext) _note).Write)
				_note.SaveNote(note);
		}

		public bool Enabled
		{
			get { return _note.Enabled; }
		}

		/// <summary>
		/// Completion method.
		/// </summary>
		/// <param name="sender">The object calling or stating that the task has been completed.</param>
		/// <param name="args">Task completed event arguments</param>
		private void Completed(object sender, TaskCompletedEventArgs args)
		{}

		public bool Read
		{
			get { return ((IPermissionContext) _note).Read; }
		}

		public bool Write
		{
			get { return ((IPermissionContext) _note).Write; }
		}

		public bool Delete
		{
			get { return ((IPermissionContext) _note).Delete; }
		}

		public bool Create
		{
			get { return ((IPermissionContext) _note).Create; }
		}
	}
}
