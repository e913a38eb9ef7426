namespace PelvaVio.Core.Services
{
    /// <summary>
    /// A command of the "loading" configuration section, applied to a load before it runs.
    /// </summary>
    internal interface ILoadCommand
    {
        void Execute(LoadOperation operation);
    }
}
