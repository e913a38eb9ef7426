/*
 * Exposes the assembly version of the instance's runtime type as an IVersion, so a subclass
 * reports its own assembly's version. Ordering and equality go through VersionCompare, and the
 * hash comes from the Version string.
 */
using PelvaVio.Core.Version;

namespace PelvaVio.Client.BusinessObjects
{
    public class CurrentVersion : IVersion
    {
        protected readonly System.Version _info;

        public CurrentVersion()
        {
            // GetType() resolves to the most derived class, so its assembly is the one read.
            _info = GetType().Assembly.GetName().Version;
        }

        public int MajorVersion
        {
            get { return _info.Major; }
        }

        public int MinorVersion
        {
            get { return _info.Minor; }
        }

        public virtual int BuildNumber
        {
            get { return _info.Build; }
        }

        public virtual string Version
        {
            get {
                return _info.ToString();
            }
        }

        public virtual int PrivateNumber
        {
            get { return _info.Revision; }
        }

        public bool MajorMinorMatch(IVersion rhs)
        {
            return (MajorVersion == rhs.MajorVersion) && (MinorVersion == rhs.MinorVersion);
        }

        public int CompareTo(IVersion other)
        {
            return VersionCompare.Compare(this, other);
        }

        public override string ToString()
        {
            return Version;
        }

        public override bool Equals(object obj)
        {
            var other = obj as IVersion;
            return (CompareTo(other) == 0);
        }

        public override int GetHashCode()
        {
            // Built from Version, which subclasses can override; an override must give equal
            // strings for versions that compare equal, or hashing will disagree with Equals.
            return ToString().GetHashCode();
        }

        public System.Version ToVersion()
        {
            return _info;
        }
    }

}
