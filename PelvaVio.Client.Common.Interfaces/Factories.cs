/*
 * Declares a generic parameterless factory delegate and a fix-up callback run on queue commit.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.Status;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Interfaces
{
	public delegate T FactoryMethod<T>();

	/// <summary>
	/// Matches the fixUp parameter of IQueueManager.CommitQueue.
	/// </summary>
	public delegate void FixUpOnCommitDelegate(List<IDocument> documents, NoteInfo note);
}
