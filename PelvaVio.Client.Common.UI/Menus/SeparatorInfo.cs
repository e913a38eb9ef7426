/*
 * Says whether a separator goes before or after an entry, or nowhere.
 */
namespace PelvaVio.Client.Common.UI.Menus
{
    public enum SeparatorInfo
    {
        Before,
        After,
        None
    }
}
