/*
 * Implementers add their own contents to a given PropertyBag through Add.
 */
namespace PelvaVio.Shared.BusinessObjects
{
    public interface IPropertyBagItem
    {
        void Add(PropertyBag bag);
    }
}
