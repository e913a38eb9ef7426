namespace PelvaVio.Client.Import.Interfaces.Visitor;

public enum ImportFolderType
{
    /// <summary>
    /// Value zero, so an unset FolderType field defaults to SubFolder.
    /// </summary>
    SubFolder,

    GenericFolder,

    ClientFolder,
}
