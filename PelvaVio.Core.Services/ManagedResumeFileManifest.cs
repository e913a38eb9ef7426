/*
 * Stores a resumable file's destination path as a small XML document, written and read with
 * XmlSerializer.
 */
using BelnoRen.Shared;
using System.Xml.Serialization;
using System.IO;

namespace PelvaVio.Core.Services
{
    public class ManagedResumeFileManifest
    {
        private string _destination;

        public ManagedResumeFileManifest(string destination)
        {
            _destination = destination;
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, and it serializes the public
        /// Destination property.
        /// </summary>
        public ManagedResumeFileManifest()
        {
        }

        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        /// <summary>
        /// Any existing file is deleted first, and the manifest is then created fresh.
        /// </summary>
        public static void WriteManifest(string path, string destination)
        {
            if (File.Exists(path))
                File.Delete(path);

            XmlSerializer serializer = new XmlSerializer(typeof(ManagedResumeFileManifest));
            using (Stream output = File.Create(path))
                serializer.Serialize(output, new ManagedResumeFileManifest(destination));
        }

        /// <summary>
        /// A missing file fails the assertion, which carries the path, before any deserialization
        /// happens.
        /// </summary>
        public static ManagedResumeFileManifest ReadManifest(string path)
        {
            ManifestDoesNotExistForResumableFileException.Assert(File.Exists(path), path);

            XmlSerializer serializer = new XmlSerializer(typeof(ManagedResumeFileManifest));
            using (Stream input = File.OpenRead(path))
                return (ManagedResumeFileManifest)serializer.Deserialize(input);
        }
    }
}
