namespace Intuit.Applications.PTDesktopSDK.Interface
{
    /// <summary>
    /// Contains information about the firm.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("7CDC9F30-55C2-4C0D-BA78-BA8296E65D4C")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IPTFirm
    {
        /// <summary>
        /// The firm ID.
        /// </summary>
        string FirmID { get; }
        /// <summary>
        /// The firm name.
        /// </summary>
        string FirmName { get; }
    }
}
