// Named by BelnoRenSignupLacerte's usings; no type of it is used.
namespace Intuit.Applications.PTDesktopSDK.Core.Views.UI.Infrastructure
{
}
