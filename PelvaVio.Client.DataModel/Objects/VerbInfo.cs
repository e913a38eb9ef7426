using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>The action a client change asks the server to perform with it (a Verb).</summary>
    public class VerbInfo
    {
        public VerbInfo(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public Verb Build()
        {
            return Verb.CreateBuilder().SetName(Name ?? string.Empty).Build();
        }
    }
}
