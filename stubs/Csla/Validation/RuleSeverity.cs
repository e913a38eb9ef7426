// Stand-in for the Csla library (3.x API), written for this project.
namespace Csla.Validation
{
    /// <summary>
    /// Only broken rules of Error severity make an object invalid.
    /// </summary>
    public enum RuleSeverity
    {
        Error,
        Warning,
        Information
    }
}
