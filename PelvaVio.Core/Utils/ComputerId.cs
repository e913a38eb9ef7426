/*
 * Exposes one identifier from UniqueId.New, created once per type initialization.
 */
using PelvaVio.Core.Log;

namespace PelvaVio.Core.Utils
{
	public class ComputerId
	{
		private static readonly string __myUid = UniqueId.New();
		
		public static string LocalMachineId
		{
			get { return __myUid; }
		}
	}
}
