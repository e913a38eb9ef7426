namespace PelvaVio.Client.Import.Interfaces.Visitor;

/// <summary>
/// Values of ImportFolderData.ExFolderType (an int): the client markers of Ex/ProSystem fx packages.
/// Any other value marks a folder that is not a client.
/// </summary>
public static class ExFolderType
{
    public const int Client = 1;

    public const int ClosedClient = 2;
}
