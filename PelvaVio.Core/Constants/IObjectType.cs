namespace PelvaVio.Core.Constants
{
    /// <summary>
    /// A server object type: a string value with its name.
    /// </summary>
    public interface IObjectType : INamedValueMap<string>
    {
    }
}
