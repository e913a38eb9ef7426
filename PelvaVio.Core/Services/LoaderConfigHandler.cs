/*
 * Turns a configuration section into an ordered list of load commands. System.Configuration calls
 * the handler for the section, and the section object walks its children. It reads profile
 * elements into profile commands, remove elements into removal commands and injection elements
 * into statement commands, in document order. Unknown element names are ignored at both levels.
 */
using System;
using System.Configuration;
using System.Xml;
using System.Collections.Generic;

namespace PelvaVio.Core.Services
{
    public class LoaderConfigHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return new LoaderConfigSection(section);
        }
    }

    public class LoaderConfigSection
    {
        private List<ILoadCommand> _commands = new List<ILoadCommand>();
        public LoaderConfigSection(XmlNode section)
        {
            foreach (XmlNode node in section.ChildNodes)
            {
                if (node.Name == "profiles")
                    GetProfiles(node);
                else if (node.Name == "removes")
                    GetRemoves(node);
                else if (node.Name == "injections")
                    GetAdds(node);
            }
        }

        /// <summary>
        /// Commands appear in element order across all groups.
        /// </summary>
        internal IEnumerable<ILoadCommand> Commands
        {
            get { return _commands; }
        }

        private void GetRemoves(XmlNode removes)
        {
            foreach (XmlNode node in removes.ChildNodes)
            {
                if (node.Name == "remove")
                {
                    XmlAttribute attribute = null;
                    attribute = node.Attributes["key"];
                    // A missing key attribute throws ArgumentNullException, which fails reading
                    // the whole section.
                    ParameterChecker.NotNull(attribute);
                    string key = attribute.Value;
                    _commands.Add(new RemoveLoad(key));
                }
            }
        }

        private void GetAdds(XmlNode removes)
        {
            foreach (XmlNode node in removes.ChildNodes)
            {
                if (node.Name == "injection")
                {
                    XmlAttribute attribute = null;
                    attribute = node.Attributes["statement"];
                    ParameterChecker.NotNull(attribute);
                    string statement = attribute.Value;
                    // The statement is parsed now, so a malformed injection fails when the section
                    // is read rather than when loading.
                    _commands.Add(new AddLoad(new LoadStatement(statement)));
                }
            }
        }

        private void GetProfiles(XmlNode profiles)
        {
            foreach (XmlNode node in profiles.ChildNodes)
            {
                if (node.Name == "profile")
                {
                    XmlAttribute attribute = null;

                    attribute = node.Attributes["location"];
                    ParameterChecker.NotNull(attribute);
                    string locationString = attribute.Value;

                    attribute = node.Attributes["configuration"];
                    ParameterChecker.NotNull(attribute);
                    string configurationString = attribute.Value;

                    // Parsing ignores case here, unlike the LoadStatement constructor.
                    ServiceLocation location = (ServiceLocation)Enum.Parse(typeof(ServiceLocation), locationString, true);
                    ServiceConfiguration configuration = (ServiceConfiguration)Enum.Parse(typeof(ServiceConfiguration), configurationString, true);

                    _commands.Add(new AddApplicationProfile(location, configuration));
                }
            }
        }
    }
}
