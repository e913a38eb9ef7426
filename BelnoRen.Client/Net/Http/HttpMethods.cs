// Written for this project (the BelnoRen client SDK did not come with the parts): the HTTP verbs the
// REST client sends.
namespace BelnoRen.Net.Http
{
    /// <summary>An HTTP method; the four the vault's REST API answers are given as fields.</summary>
    public sealed class HttpMethods
    {
        public static readonly HttpMethods GET = new HttpMethods("GET");
        public static readonly HttpMethods PUT = new HttpMethods("PUT");
        public static readonly HttpMethods POST = new HttpMethods("POST");
        public static readonly HttpMethods DELETE = new HttpMethods("DELETE");

        private readonly string _name;

        private HttpMethods(string name)
        {
            _name = name;
        }

        /// <summary>The method's name as sent on the request line.</summary>
        public string Name { get { return _name; } }

        public override string ToString()
        {
            return _name;
        }
    }
}
