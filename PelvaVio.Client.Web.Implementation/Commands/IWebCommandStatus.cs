using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Web.Implementation.Commands
{
	/// <summary>
	/// Interface to help expose the internet command-specific status functions.
	/// </summary>
	public interface IWebCommandStatus : IStatusComplete, IStatus
	{
		/// <summary>
		/// Reports completion along with the command's result detail.
		/// </summary>
		void ReportComplete( CompleteDetailWithResult result );
	}
}
