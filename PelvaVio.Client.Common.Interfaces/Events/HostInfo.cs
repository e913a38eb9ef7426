/*
 * Describes the host application that the client is attached to: application type, product name,
 * version and country, fixed at construction. Subclasses supply the native window handle and may
 * override the two no-op hooks. Two instances count as equal when product name and application
 * type match ignoring case, and the hash code follows the same rule.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
    using System;
    using PelvaVio.Core.EventBroker;

    [Serializable]
    public abstract class HostInfo : IUserContext, IEquatable<IUserContext>
    {
        private string _productName;
        private int _majorVersion;
        private int _minorVersion;
        private string _country;
        private string _applicationType;

        /// <summary>
        /// Values are stored as given with no checks, and no setters exist, so they never change
        /// after construction.
        /// </summary>
        protected HostInfo(string applicationType, string productName, int majorVersion, int minorVersion, string country)
        {
            _applicationType = applicationType;
            _productName = productName;
            _majorVersion = majorVersion;
            _minorVersion = minorVersion;
            _country = country;
        }

        public abstract IntPtr HWnd { get; }

        /// <summary>
        /// Default does nothing; a subclass overrides it only when it needs to.
        /// </summary>
        public virtual void PostDetails() { }

        public virtual void OnHookComplete() { }

        public string ApplicationType
        {
            get { return _applicationType; }
        }

        public string ProductName
        {
            get { return _productName; }
        }

        public int MajorVersion
        {
            get { return _majorVersion; }
        }

        public int MinorVersion
        {
            get { return _minorVersion; }
        }

        public string Country
        {
            get { return _country; }
        }

        #region Implementation of IEquatable<IUserContext>

        public bool Equals(IUserContext other)
        {
            return AreEqual(other);
        }

        #endregion

        public override bool Equals(object obj)
        {
            return AreEqual(obj as IUserContext);
        }

        /// <summary>
        /// Only another HostInfo can match; version and country are ignored, so "Word" version 14
        /// equals "WORD" version 16 when application types also match.
        /// </summary>
        bool AreEqual(IUserContext other)
        {
            var context = other as HostInfo;
            return context != null && (
                                  StringComparer.OrdinalIgnoreCase.Equals(ProductName, context.ProductName) &&
                                  StringComparer.OrdinalIgnoreCase.Equals(ApplicationType, context.ApplicationType)
                              );
        }

        /// <summary>
        /// Uses the same case-insensitive comparer as AreEqual, so equal instances hash alike; a
        /// null ProductName or ApplicationType makes the comparer throw.
        /// </summary>
        public override int GetHashCode()
        {
            return
                StringComparer.OrdinalIgnoreCase.GetHashCode(ProductName) ^
                StringComparer.OrdinalIgnoreCase.GetHashCode(ApplicationType);
        }
    }
}
