/*
 * UI task context for client signup, registered under CommonTasks.ClientSignup and carrying the
 * signup data passed by the caller.
 */
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public class ClientSignupTask : IUITaskContext
	{
		private ISignup _signupData;

		public ClientSignupTask(IWin32Window owner, ISignup signupData)
			: base(owner, CommonTasks.ClientSignup)
		{
			_signupData = signupData;
		}

		public ISignup SignupData
		{
			get { return _signupData; }
		}
	}
}
