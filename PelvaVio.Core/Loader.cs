#region

using PelvaVio.Core.Services;

#endregion

namespace PelvaVio.Core
{
	/// <summary>
	/// Access to the process's service loader.
	/// </summary>
	public static class Loader
	{
		public static ILoader Instance
		{
			get
			{
				return ServiceLoader.Instance;
			}
		}
	}
}
