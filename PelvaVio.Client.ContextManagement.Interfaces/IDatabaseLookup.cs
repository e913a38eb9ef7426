/*
 * Defines a store of IApplicationContext entries keyed by string id, with separate Add and
 * AddInitial entry points, update, removal by object or id, and filtering by application type.
 */
namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IDatabaseLookup
    {
        void AddInitial(IApplicationContext ctx);
        void Remove(IApplicationContext ctx);
        void Remove(string id);
        void Update(IApplicationContext ctx);
        IApplicationContext Get(string id);
        IApplicationContext[] GetDatabases(string applicationType);
        void Add(IApplicationContext ctx);
    }
}
