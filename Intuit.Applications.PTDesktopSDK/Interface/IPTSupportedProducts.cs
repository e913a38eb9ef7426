namespace Intuit.Applications.PTDesktopSDK.Interface
{
    /// <summary>
    /// COM-visible dual interface; its Guid identifies the contract to COM callers, so keep it
    /// unchanged once clients bind to it.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.Guid("FCD4CC20-46D9-4026-820E-BD8FE2495123")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IPTSupportedProducts
    {
        /// <summary>
        /// Number of products; use as the exclusive upper bound for GetSupportedProduct indexes.
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Represents the PTProductType supported by the SDK.
        /// </summary>
        /// <param name="index">The index of the PTProductType.</param>
        /// <returns>one of the PTProductType values.</returns>
        PTProductType GetSupportedProduct(int index);
    }
}
