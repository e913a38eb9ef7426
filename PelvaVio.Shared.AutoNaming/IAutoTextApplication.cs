/*
 * Contract for a component that turns an auto-name request into a result.
 */
using BelnoRen.Proto;

namespace PelvaVio.Shared.AutoNaming
{
    public interface IAutoTextApplication
    {
        AutoNameResult Apply(AutoNameRequest request);
    }
}
