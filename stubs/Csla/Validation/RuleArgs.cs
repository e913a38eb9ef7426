// Stand-in for the Csla library (3.x API), written for this project.
namespace Csla.Validation
{
    /// <summary>
    /// What a rule is checking (the property) and what it reports when broken.
    /// </summary>
    public class RuleArgs
    {
        private readonly string _propertyName;
        private string _description;
        private RuleSeverity _severity = RuleSeverity.Error;

        internal RuleArgs(string propertyName)
        {
            _propertyName = propertyName;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public RuleSeverity Severity
        {
            get { return _severity; }
            set { _severity = value; }
        }
    }
}
