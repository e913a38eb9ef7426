/*
 * Holds a two-part version number that is parsed from text, printed as major.minor and ordered
 * major first.
 */
using System;
using BelnoRen.Client;

namespace PelvaVio.Client.QuickBooks.Interfaces
{
    public class QBVersion : IComparable<QBVersion>
    {
        private Int16 _major;
        private Int16 _minor;

        public QBVersion()
        {}

        /// <summary>
        /// Only the first two dot-separated parts count: "13.2.1" gives 13.2 and "13" leaves Minor
        /// at 0; a part that is not an Int16 fails the Assert.
        /// </summary>
        public QBVersion(string value)
        {
            var values = value.Split('.');
            InvalidVersionStringException.Assert(values.Length > 0, this);
            InvalidVersionStringException.Assert(Int16.TryParse(values[0], out _major), this);
            if(values.Length > 1)
                InvalidVersionStringException.Assert(Int16.TryParse(values[1], out _minor), this);
        }

        public Int16 Major
        {
            get { return _major; }
        }

        public Int16 Minor
        {
            get { return _minor; }
        }

        public override string ToString()
        {
            return String.Format("{0}.{1}", _major, _minor);
        }

        /// <summary>
        /// Int16 values widen to int before subtracting, so 5.1 against 3.9 returns 2 without
        /// overflow.
        /// </summary>
        public int CompareTo(QBVersion other)
        {
            if (Major != other.Major)
                return Major - other.Major;

            if (Minor != other.Minor)
                return Minor - other.Minor;

            return 0;
        }
    }
}
