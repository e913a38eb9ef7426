namespace PelvaVio.Shared.AutoNaming
{
    /// <summary>
    /// A named value set while a template is applied; ToString gives one "Name=Value" line.
    /// </summary>
    public class Variable
    {
        private readonly string _name;
        private readonly string _value;

        public Variable(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }

        public override string ToString()
        {
            return string.Format("{0}={1}", _name, _value);
        }
    }
}
