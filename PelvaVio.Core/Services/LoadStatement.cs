/*
 * Parses and builds colon-separated load statements of the form
 * loader:location:configuration:priority, optionally followed by extra fields, and reads a block
 * of them from text. The extra fields form StatementKey, which removals match against. Create
 * passes the statement to the loader that ServiceManager.Instance returns for the first field.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PelvaVio.Core.Services
{
    public class LoadStatement
    {
        private string _entry;
        private ServiceLocation _location;
        private ServiceConfiguration _configuration;
        private string _loader;
        private ServiceLoadPriority _priority;
        private string[] _attributes;

        /// <summary>
        /// Keeps the first two comma-separated parts of the assembly-qualified name, so "N.T, Asm,
        /// ..." becomes "N.T, Asm" with the space kept.
        /// </summary>
        public static string TypeToString(Type t)
        {
            String full = t.AssemblyQualifiedName;
            String[] split = full.Split(',');
            return string.Format("{0},{1}", split[0], split[1]);
        }

        // call this on consructed load strategy
        public static string ConvertToString(ILoadStrategy strategy, params string[] array)
        {
            // The four fixed fields are written in the order the constructor parses them, with the
            // priority as its integer value, so the result can be parsed back.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}:{1}:{2}:{3}", 
                strategy.LoadKey, 
                strategy.Location,
                strategy.Configuration,
                (int)strategy.Priority);
            
            // this info identifies filters that will be passed to the CreateStrategy for the service creation
            if (array.Length > 0)
                sb.Append(":" + string.Join(":", array));
            return sb.ToString();
        }

        public LoadStatement(string entry)
        {
            ParameterChecker.NotNull(entry);
            _entry = entry;

            // For example, "L:Loc:Conf:3:a:b" gives loader L, priority 3 and StatementKey "a:b".
            // Enum names must match case exactly, and fewer than four fields throws
            // ArgumentException.
            _attributes = entry.Split(':');
            ParameterChecker.IsTrue(_attributes.Length >= 4);
            _loader = _attributes[0];
            _location = (ServiceLocation)Enum.Parse(typeof(ServiceLocation), _attributes[1]);
            _configuration = (ServiceConfiguration)Enum.Parse(typeof(ServiceConfiguration), _attributes[2]);
            _priority = (ServiceLoadPriority)int.Parse(_attributes[3]);
        }

        public ServiceLocation Location
        {
            get { return _location; }
        }

        public ServiceConfiguration Configuration
        {
            get { return _configuration; }
        }

        public ServiceLoadPriority Priority
        {
            get { return _priority; }
        }

        public string Loader
        {
            get { return _loader; }
        }

        public string[] Attributes
        {
            get { return _attributes; }
        }

        public string StatementKey
        {
            // With exactly four fields the key is the empty string.
            get { return string.Join(":", _attributes, 4, _attributes.Length - 4); }
        }

        public ILoadStrategy Create()
        {
            return ServiceManager.Instance.GetLoader(this.Loader).Create(this);
        }

        public override string ToString()
        {
            return _entry;
        }
    }

    internal class LoadStatementRetriever
    {
        List<LoadStatement> _statements;
        public LoadStatementRetriever(string text)
        {
            _statements = new List<LoadStatement>(ProcessText(text));
        }

        public IEnumerable<LoadStatement> Statements
        { get { return _statements; } }

        private IEnumerable<LoadStatement> ProcessText(string text)
        {
            // After CRLF is normalised to LF, empty lines are skipped and every other line must
            // parse as a statement.
            text = text.Replace("\r\n", "\n");
            string[] lines = text.Split('\n');
            for(int index = 0; index < lines.Length; index++)
            {
                string line = lines[index];
                if (string.IsNullOrEmpty(line))
                    continue;

                yield return new LoadStatement(line);
            }
        }
    }
}
