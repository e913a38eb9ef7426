/*
 * Implements INoteEditTask explicitly, so its members are reachable only through that interface.
 * It describes a disabled note edit with no user context, empty titles, no read or write rights,
 * and a SaveNote that does nothing.
 */
using System;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	/// <summary>
	/// An invalid note edit context.
	/// </summary>
	public class InvalidNoteEdit : INoteEditTask
	{
		IUserContext INoteEditTask.Context
		{
			get{return null;}
		}

		string INoteEditTask.ContextSubTitle
		{
			get {return String.Empty;}
		}
		
		string INoteEditTask.ContextTitle
		{
			get {return String.Empty;}
		}

		bool INoteEditTask.Enabled
		{
			get {return false;}
		}

		NoteInfo INoteEditTask.Note
		{
			// Calls NoteInfo.New on every read rather than keeping one note.
			get {return NoteInfo.New();}
		}

		bool INoteEditTask.Read
		{
			get {return false;}
		}

		bool INoteEditTask.Write
		{
			get {return false;}
		}

		void INoteEditTask.SaveNote(NoteInfo note)
		{}
	}
}
