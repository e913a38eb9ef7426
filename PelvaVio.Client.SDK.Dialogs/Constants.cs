/*
 * Holds a registry path string as a static constant.
 */
namespace PelvaVio.Client.SDK.Dialogs
{
    class Constants
    {
        public static readonly string RegistrySoftwarePath = "Software\\BelnoRen";
    }
}
