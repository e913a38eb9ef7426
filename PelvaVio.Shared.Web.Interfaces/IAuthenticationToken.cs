/*
 * Credentials and client details that IVaultApplicationServer.Authenticate receives, each exposed
 * as a read-write property.
 */
using System.Web.Services;

namespace PelvaVio.Shared.Web.Interfaces
{
  public interface IAuthenticationToken
  {
      string Username { get; set; }
      string Password { get; set; }
      string Token { get; set; }
      string ClientId { get; set; }
      string ClientVersion { get; set; }
      int MaintenanceMode { get; set; }
  }
}
