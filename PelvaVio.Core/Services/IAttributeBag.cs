namespace PelvaVio.Core.Services
{
    /// <summary>
    /// A bag of named string attributes.
    /// </summary>
    public interface IAttributeBag
    {
    }
}
