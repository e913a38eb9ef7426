namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// Routes each call to the application registered for the context's application type.
    /// </summary>
    public interface IAutoTextFactory
    {
        /// <summary>
        /// Create a variable collection for a given object type
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        StandardVariableCollection CreateCollection(IApplicationContext ctx, ItemObjectIdentifier obj);

        /// <summary>
        /// Retrieves the Name specific to an application type
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        string GetDisplayName(IApplicationContext ctx, ItemObjectType type);

        /// <summary>
        /// Register an autotext application pair
        /// </summary>
        /// <param name="applicationType"></param>
        /// <param name="app"></param>
        void RegisterFactory(string applicationType, IAutoTextApplication app);
    }

    /// <summary>
    /// One implementation per application type, registered through RegisterFactory.
    /// </summary>
    public interface IAutoTextApplication
    {
        /// <summary>
        /// Create a variable collection for an ObjectType
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        StandardVariableCollection CreateCollection(IApplicationContext ctx, ItemObjectIdentifier obj);

        /// <summary>
        /// Retrieve an application specific display name
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        string GetDisplayName(ItemObjectType type);
    }
}
