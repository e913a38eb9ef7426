namespace BelnoRen.WebServices
{
	/// <summary>
	/// The web service's registry of back-end services: the process-wide service manager, in which
	/// the host registers its IVaultApplicationServer before the first request.
	/// </summary>
	public static class ServiceManager
	{
		public static PelvaVio.IServiceManager Instance
		{
			get { return PelvaVio.ServiceManager.Instance; }
		}
	}
}
