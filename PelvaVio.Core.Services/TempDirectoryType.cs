namespace PelvaVio.Core.Services
{
    /// <summary>
    /// The name is looked up as a "Temp" configuration key, for example TempGeneral.
    /// </summary>
    public enum TempDirectoryType
    {
        //general working area
        General,
    }
}
