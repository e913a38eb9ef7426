namespace PelvaVio.Client.SDK.UI.Implementation
{
    /// <summary>
    /// Represents the state of an item
    /// </summary>
    internal enum SDKItemState
    {
        /// <summary>
        /// No item has been selected
        /// </summary>
        None = 0,
        /// <summary>
        /// A new item has been created
        /// </summary>
        New = 1,
        /// <summary>
        /// An existing item has been selected
        /// </summary>
        Existing = 2,
        /// <summary>
        /// Multiple items have been selected
        /// </summary>
        MultiItem = 3
    }
}
