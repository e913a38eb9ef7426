namespace PelvaVio.Client.Import.Interfaces.Visitor;

public enum ImportFolderType
{
    /// <summary>
    /// Value zero, so an unset FolderType field defaults to SubFolder.
    /// </summary>
    SubFolder,

    GenericFolder,

    ClientFolder,

    /// <summary>
    /// Not a folder to import (the root of a source); visitors skip it.
    /// </summary>
    None,

    /// <summary>
    /// A group of folders that are not clients; skipped when non-clients are filtered.
    /// </summary>
    NonClientGroup,

    /// <summary>
    /// A folder made up by an importer rather than read from the source; always counts as a client.
    /// </summary>
    Synthetic,
}
