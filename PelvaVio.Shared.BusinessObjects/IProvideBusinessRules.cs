/*
 * Exposes a rule collection and applies the rules for one property, reporting messages.
 */
namespace PelvaVio.Shared.BusinessObjects
{
    public interface IProvideBusinessRules
    {
        IBusinessRuleCollection GetRules();
        bool ApplyRules(string propertyName, out string[] messages);
    }
}
