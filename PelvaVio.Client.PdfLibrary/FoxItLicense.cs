/// <summary>
/// Unlock credentials for the engine, kept as compile-time constants.
/// </summary>
public static class FoxItLicense
{
    /// <summary>
    /// Here you enter your FoxIt Unlock Credentials.
    /// 
    /// - Evaluation license:
    ///   - UnlockCode = "evaluation"
    ///   - LicenseID = "evaluation"
    /// </summary>

    public const string LicenseID = "YOUR_LICENSE_ID";
    public const string UnlockCode = "YOUR_UNLOCK_CODE";
}
