/*
 * A resumable transfer file tied to a user, an id and a ResumeType. Upload files keep only their
 * own path. Download and Update files also record their destination in a .manifest file beside the
 * working file, so that Create can rebuild the original path later from the working path alone.
 * Delete removes that manifest too, unless Detatch has cleared it from the object.
 */
using System;
using System.IO;
using BelnoRen;
using BelnoRen.Shared;
using PelvaVio.Core;

namespace PelvaVio.Core.Services
{
    class ManagedResumeFile : ManagedFile, IManagedResumeFile
    {
        private string _id;
        private string _userId;
        private ResumeType _resumeType;
        private string _manifestPath;
        
        /// <summary>
        /// Keeps the directory and base name and replaces the extension: "dir\abc.part" gives
        /// "dir\abc.manifest".
        /// </summary>
        private static string GetManifestFile(string path)
        {
            string filename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path));
            filename += ".manifest";
            return filename;
        }

        /// <summary>
        /// Non-upload files read their destination back from the manifest, and the constructor then
        /// writes the same manifest again.
        /// </summary>
        internal static ManagedResumeFile Create(string path, string userId, string id, ResumeType resumeType)
        {
            if (resumeType != ResumeType.Upload)
            {
                string manifestPath = ManagedResumeFile.GetManifestFile(path);
                ManagedResumeFileManifest manifest = ManagedResumeFileManifest.ReadManifest(manifestPath);
                return new ManagedResumeFile(manifest.Destination, path, userId, id, resumeType);
            }
            return new ManagedResumeFile(path, userId, id, resumeType);
        }

        /// <summary>
        /// Only a non-null original path that differs case-insensitively from path, together with a
        /// non-upload type, takes the manifest route. Everything else goes to the upload
        /// constructor, whose check fails for Download or Update.
        /// </summary>
        internal static ManagedResumeFile Create(string originalPath, string path, string userId, string id, ResumeType resumeType)
        {
            // If the Path and Original path are the same then we don't need to create a manifest
            if ((originalPath != null) && (0 != String.Compare(originalPath, path, true)))
            {
                if (resumeType != ResumeType.Upload)
                    return new ManagedResumeFile(originalPath, path, userId, id, resumeType);
            }
            return new ManagedResumeFile(path, userId, id, resumeType);
        }

        private ManagedResumeFile(string path, string userId, string id, ResumeType resumeType) : base(path)
        {
            _id = id;
            _userId = userId;
            _resumeType = resumeType;

            ParameterChecker.IsTrue((resumeType == ResumeType.Upload));
        }

        private ManagedResumeFile(string originalPath, string path, string userId, string id, ResumeType resumeType)
            : base(originalPath, path)
        {
            _id = id;
            _userId = userId;
            _resumeType = resumeType;

            _manifestPath = GetManifestFile(Path);
            ParameterChecker.IsTrue(resumeType == ResumeType.Download || resumeType == ResumeType.Update);
            
            ManagedResumeFileManifest.WriteManifest(_manifestPath, originalPath);
        }

        public override void Delete()
        {
            base.Delete();

            if (!String.IsNullOrEmpty(_manifestPath) && File.Exists(_manifestPath))
                File.Delete(_manifestPath);

        }

        public ResumeType ResumeType
        {
            get { return _resumeType; }
        }

        public string Id
        {
            get { return _id; }
        }

        public string UserId
        {
            get { return _userId; }
        }

        public void Dispose()
        {
            //Should do nothing and shouldn't have any references anyway
        }

        /// <summary>
        /// Clearing the manifest path makes a later Delete leave the manifest file on disk; the
        /// caller receives its path instead.
        /// </summary>
        public string Detatch()
        {
            string manifestPath = _manifestPath;
            _manifestPath = null;
            return manifestPath;
        }

        public void MoveToState(FileStatus state)
        {
            // The service returns the new location, which replaces the working path; the manifest
            // path is not changed.
            Path = ManagedTempFileService.Instance.MoveToState(Path, state);
        }
    }
}
