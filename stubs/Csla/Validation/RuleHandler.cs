// Stand-in for the Csla library (3.x API), written for this project.
namespace Csla.Validation
{
    /// <summary>
    /// A validation rule: returns false when the rule is broken, after filling e.Description (and
    /// e.Severity).
    /// </summary>
    public delegate bool RuleHandler(object target, RuleArgs e);
}
