using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Interface
{
    /// <summary>
    /// Use this interface to access the SDK functionality.
    /// </summary>
    [ComVisible(true)]
    [Guid("CDFD8971-149D-4596-ACE5-D8DE6D4D786E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTDesktopAPI
    {
        /// <summary>
        /// Activates the SDK.
        /// </summary>
        /// <param name="LicenseKey">Your valid license key used for the activation.</param>
        /// <returns>Boolean True if the license is valid, false otherwise.</returns>
        /// <remarks>
        /// Activates the SDK so it will allow all SDK methods to function.
        /// This method should be called only once per application isntance.
        /// </remarks>
        bool ActivateSDK(string LicenseKey);

        /// <summary>
        /// Requests access to Prior Year Tax Data.
        /// </summary>
        /// <param name="requestToAppName">One of the PTProductType that are supported by this SDK.</param>
        /// <param name="appId">
        /// A unique identifier of your application, or what you would like the Tax Year Export program to identify
        /// your application as. If the Tax Year Export program doesn't have your application Id in the TY Export program
        /// list it will add it as a new application and request access from the user.
        /// </param>
        /// <param name="appDisplayName">The display name to use in the request for access.</param>
        /// <returns>
        /// A valid reference to an IPTClientDataAccess object if the call was successful or null if the call failed.
        /// </returns>
        /// <remarks>
        /// The request to access will pop up a message for the user to allow or deny access. 
        /// This method does not return until there is user input or the call times out.
        /// </remarks>
        /// <example>
        /// <code test="CS">
        ///PTDesktopSDK.ActivateSDK("your license key"); // do this once per application instance;
        ///IPTClientDataAccess thisApp = null;
        ///if(PTDesktopSDK.HaveClientAccess(PTProductType.ProSeries, "My PTDesktopSDK App ID"))
        ///{
        ///    thisApp = PTDesktopSDK.RequestClientAccess(PTProductType.ProSeries, "My PTDesktopSDK App ID", "My SDK Application");
        ///}
        /// </code>
        /// </example>
        IPTClientDataAccess RequestClientAccess(PTProductType requestToAppName, string appId, string appDisplayName);

        /// <summary>
        /// Detects if the Tax Year Export program process is running and the client has previously granted access.
        /// </summary>
        /// <param name="requestToAppName">One of the PTProductType that are supported by this SDK.</param>
        /// <param name="appId">
        /// A unique identifier of your application, or what you would like the Tax Year Export program to identify
        /// your application as. If the Tax Year Export program doesn't have your application id in the TY Export program
        /// list it will add it as a new application.
        /// </param>
        /// <returns>True if the Tax Year Export program process is running and the client has granted access, false otherwise.</returns>
        /// <remarks>
        /// When the result of this method is true then a call to RequestClientAccess() 
        /// will not prompt the client to grant access.
        /// </remarks>
        bool HaveClientAccess(PTProductType requestToAppName, string appId);

        /// <summary>
        /// Activates printing integration with the Tax Year Export program.
        /// </summary>
        /// <param name="requestToAppName">One of the PTProductType supported by this SDK.</param>
        /// <param name="appId">
        /// A unique identifier of your application, or what you would like the Tax Year Export program to identify
        /// your application as. If the Tax Year Export program doesn't have your application id in the TY Export program
        /// list it will add it as a new application.
        /// </param>
        /// <param name="processNameForWMCopyDataMsg">The process name thatwill be sending the WM_COPYDATA message to your application.<see cref="PTDesktopAPI.ActivatePrintIntegration"/></param>
        /// <param name="namedSystemEventName">The named system event name that will be triggered when printing has completed.<see cref="PTDesktopAPI.ActivatePrintIntegration"/></param>
        /// <returns>
        /// A reference to an IPTActivateIntegration object if the call was successful or null if the call failed.
        /// </returns>
        /// <remarks>
        /// The returned object determines the intgeration method that will be used to notify your application that printing has completed. 
        /// See PTDesktopAPI.ActivatePrintIntegration() for more information.
        /// </remarks>
        IPTPrintIntegration ActivatePrintIntegration(PTProductType requestToAppName, string appId, string processNameForWMCopyDataMsg, string namedSystemEventName);

        /// <summary>
        /// Provides a collection list of clients in the current logged in user files.
        /// </summary>
        /// <param name="requestToAppName">One of the PTProductType supported by this SDK.</param>
        /// <param name="appId">
        /// A unique identifier of your application, or what you would like the Tax Year Export program to identify
        /// your application as. If the Tax Year Export program doesn't have your application id in the TY Export program
        /// list it will add it as a new application.
        /// </param>
        /// <returns>
        /// A reference to an IPTClients object if the call was successful or null if the call failed.
        /// </returns>
        IPTClients GetClients(PTProductType requestToAppName, string appId);

        /// <summary>
        /// Gets data for a client.
        /// </summary>
        /// <param name="requestToAppName">One of the PTProductType supported by this SDK.</param>
        /// <param name="appId">
        /// A unique identifier of your application, or what you would like the Tax Year Export program to identify
        /// your application as. If the Tax Year Export program doesn't have your application id in the TY Export program
        /// list it will add it as a new application.
        /// </param>
        /// <param name="taxType">One of the PTDesktopAPI tax types.</param>
        /// <param name="clientID">The client ID to obtain data for.</param>
        /// <returns>A reference to an IPTClient object if the call was successful or null if the call failed.</returns>
        IPTClient GetClient(PTProductType requestToAppName, string appId, PTTaxType taxType, string clientID);

        /// <summary>
        /// Gets firm information.
        /// </summary>
        /// <param name="requestToAppName">One of the PTProductType supported by this SDK.</param>
        /// <param name="appId">
        /// A unique identifier of your application, or what you would like the Tax Year Export program to identify
        /// your application as. If the Tax Year Export program doesn't have your application id in the TY Export program
        /// list it will add it as a new application.
        /// </param>
        /// <returns>A reference to an IPTFirm object if the call was successful or null if the call failed.</returns>
        IPTFirm GetFirmInfo(PTProductType requestToAppName, string appId);

        /// <summary>
        /// Checks if the program for this product is installed.
        /// </summary>
        /// <param name="product">One of the PTProductType supported by this SDK.</param>
        /// <returns>True if the program is installed, false otherwise.</returns>
        bool IsProgramInstalled(PTProductType product);

        /// <summary>
        /// Provides a collection list of installed PTProductTypes supported by this SDK.
        /// </summary>
        /// <returns>A reference to an IPTSupportedProducts object if the call was successful or null if the call failed.</returns>
        IPTSupportedProducts GetInstalledProducts();

        /// <summary>
        /// Provides a collection list of the types of PTProductTypes supported by this SDK.
        /// </summary>
        /// <returns>A reference to an IPTSupportedProducts object if the call was successful or null if the call failed.</returns>
        IPTSupportedProducts GetSupportedProducts();

        /// <summary>
        /// Checks if the user is logged into the program as defined by PTProductType. 
        /// </summary>
        /// <param name="requestToAppName">One of the PTProductType supported by this SDK.</param>
        /// <param name="appId">
        /// A unique identifier of your application, or what you would like the Tax Year Export program to identify
        /// your application as. If the Tax Year Export program doesn't have your application id in the TY Export program
        /// list it will add it as a new application.
        /// </param>
        /// <returns>True if the user is logged in, false otherwise.</returns>
        bool IsLoggedIn(PTProductType requestToAppName, string appId);
    }
}
