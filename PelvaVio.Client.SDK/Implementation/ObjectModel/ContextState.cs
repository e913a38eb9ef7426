/*
 * Exposes an IContextState to COM by passing each property and method straight through to the
 * wrapped instance, with no caching or checks of its own. Because the class interface is None, COM
 * callers reach it only through the interfaces it implements.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
	[ComVisible( true )]
	[ClassInterface( ClassInterfaceType.None )]
	[DebuggerNonUserCode]
	public class ContextState : ComInstanceBase, IContextState
	{
		private readonly IContextState _state;

		/// <summary>
		/// No null check is made here, so a null state fails only when a member is first read or
		/// called.
		/// </summary>
		public ContextState( IContextState state )
		{
			_state = state;
		}

		public ClientConnectionState ConnectionState
		{
			get { return _state.ConnectionState; }
		}

		public ContextAssociationState AssociationState
		{
			get { return _state.AssociationState; }
		}

		public bool IsNewItem
		{
			get { return _state.IsNewItem; }
		}

		public bool CanAttach
		{
			get { return _state.CanAttach; }
		}

		public bool CanViewDocuments
		{
			get { return _state.CanViewDocuments; }
		}

		public bool CanViewNote
		{
			get { return _state.CanViewNote; }
		}

		public bool CanViewInbox
		{
			get { return _state.CanViewInbox; }
		}

		public bool CanViewMessages
		{
			get { return _state.CanViewMessages; }
		}

		public IContextDocumentList GetDocuments()
		{
			return _state.GetDocuments();
		}

		public IContextDocumentList GetInbox()
		{
			return _state.GetInbox();
		}

		public IContextNoteList GetMessages()
		{
			return _state.GetMessages();
		}

		public IContextNoteList GetNotes()
		{
			return _state.GetNotes();
		}
	}
}
