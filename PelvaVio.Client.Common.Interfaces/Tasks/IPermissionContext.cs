/*
 * Read, write, delete and create flags for the current context.
 */
namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public interface IPermissionContext
	{
		bool Read
		{
			get;
		}

		bool Write
		{
			get;
		}

		bool Delete
		{
			get;
		}

		bool Create
		{
			get;
		}
	}
}
