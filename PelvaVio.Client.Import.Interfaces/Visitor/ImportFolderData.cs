/*
 * Holds one folder's import details as a mutable struct; assigning it copies the fields, but both
 * copies share the same arrays.
 */
using System;

namespace PelvaVio.Client.Import.Interfaces.Visitor;

public struct ImportFolderData
{
    public string Id;
    public string Name;
    public ImportFolderType FolderType;
    public string[] RelPath;
    public bool Locked;
    public bool IsPrivate;
    public int ExFolderType;

    public string[] Categories;
    public String OriginalName;
}
