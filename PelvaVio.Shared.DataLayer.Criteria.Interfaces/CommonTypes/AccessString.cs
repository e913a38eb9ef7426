/*
 * Stores a create/read/write/delete permission set as four characters, one per position, with a
 * letter meaning granted and a dash meaning denied; the boolean properties read and write single
 * positions, and ToString returns the four characters.
 */
using System;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public class AccessString : ISecurityAccess {
		private readonly char[] _access;

        public static readonly string NoAccess = "----";
        public static readonly string FullAccess = "crwd";

		public AccessString(): this(NoAccess) {}
		public AccessString(string access) {
			// Normalizes input to four characters: null becomes "----", "rw" becomes "rw--" (so
			// Create sees 'r' and is false), and "crwdx" is cut to "crwd".
			if (access == null || access.Length != 4) {
				access = (access + NoAccess).Substring(0, 4);
			}
			
			_access = access.ToCharArray();
		}

		public AccessString(
			bool create, 
			bool read, 
			bool write, 
			bool delete): this(NoAccess) {

			Create = create;
			Read = read;
			Write = write;
			Delete = delete;
		}

		public override string ToString() {
			return new string(_access);
		}

		public bool Create {
			get { return _access[0] == 'c'; }
			set { _access[0] = value ? 'c' : '-'; }
		}

		public bool Read {
			get { return _access[1] == 'r'; }
			set { _access[1] = value ? 'r' : '-'; }
		}

		public bool Write {
			get { return _access[2] == 'w'; }
			set { _access[2] = value ? 'w' : '-'; }
		}

		public bool Delete {
			get { return _access[3] == 'd'; }
			set { _access[3] = value ? 'd' : '-'; }
		}
	}
}
