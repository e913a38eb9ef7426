/*
 * Declares the tax return categories, shared tag-name constants, and the descriptor each importer
 * type implements. The descriptor gives the type's name, domain and display name, an activity
 * check, whether it prompts for a file, whether it supports file pickup, and how to create an
 * importer from a connection string.
 */
using BelnoRen;
using BelnoRen.Proto;

namespace PelvaVio.Shared.Lib.ClientAdapter
{
    public enum TaxType
    {
        Individual,
        Partnership,
        Corporate,
        SCorporate,
        Fiduciary,
        Exempt,
        Estate,
        Gift,
        Benefit,
        NonResident,
        Organizer
    }

    public static class TagConstants
    {
        public const string Spouse = "spouse";
        public const string FaxNumber = "fax_number";
    }

    public interface IClientImporterTypes
    {
        bool IsActive(bool hasValidTarget);
        string Name { get; }
        string Domain { get; }
        string DisplayName { get; }
        IClientImporter Create(AdapterConnectionString connection);
        bool PromptForFile { get; }
        bool SupportsFilePickup { get; }
    }
}
