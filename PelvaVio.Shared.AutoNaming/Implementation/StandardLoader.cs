/*
 * Loads an application type's auto-naming template from Templates/<type>.xml and wraps the
 * deserialised persisted model in a template.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Xml.Serialization;

using PelvaVio.Shared.AutoNaming.Model;

namespace PelvaVio.Shared.AutoNaming.Implementation
{
    public static class StandardLoader
    {
        public static AutoNamingTemplate Load(String applicationType)
        {
            String path = null;

            try
            {
                // Outside a web request HttpContext.Current is null, and the exception switches to
                // the executing assembly's location.
                path = HttpContext.Current.Server.MapPath("~/");
            } 
            catch 
            {
                path = Assembly.GetExecutingAssembly().Location;
            }
            
            // MapPath("~/") ends with a separator and the assembly location names a file, so both
            // reduce to a folder here.
            path = Path.GetDirectoryName(path);
            path = Path.Combine(path, "Templates");
            path = Path.Combine(path, applicationType + ".xml");

            XmlSerializer x = new XmlSerializer(typeof(AutoNamingTemplatePersist));
            // A missing file makes File.OpenRead throw, and nothing here catches it.
            using (FileStream stream = File.OpenRead(path))
            {
                return new AutoNamingTemplate((AutoNamingTemplatePersist)x.Deserialize(stream));
            }
        }
    }
}
