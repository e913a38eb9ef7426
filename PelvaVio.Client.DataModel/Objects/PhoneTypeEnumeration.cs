namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>
    /// The kind of a contact's phone number. The values index the phone tag keys (Extensions):
    /// the primary number carries no tag.
    /// </summary>
    public enum PhoneTypeEnumeration
    {
        PrimaryNumber = 0,
        FaxNumber = 1,
        CellNumber = 2,
        WorkNumber = 3,
    }
}
