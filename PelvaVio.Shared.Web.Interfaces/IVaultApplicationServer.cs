/*
 * Server-side contract: every IVaultApplication operation plus Authenticate, which receives an
 * IAuthenticationToken.
 */
using System.Web.Services;
using PelvaVio.Shared.Web.Interfaces;
using PelvaVio.Client.Web.Interfaces;
using BelnoRen.Exceptions;

namespace PelvaVio.Shared.Web.Interfaces
{
	public interface IVaultApplicationServer : IVaultApplication
	{
		void Authenticate(IAuthenticationToken token);
	}
}
