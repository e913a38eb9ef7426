/*
 * Three operation kinds, named Copy, Mouse and Move, valued 0 to 2.
 */
namespace PelvaVio.Client.Common.UI.Panels
{
    public enum Operation
    {
        Copy,
        Mouse,
        Move
    }
}
