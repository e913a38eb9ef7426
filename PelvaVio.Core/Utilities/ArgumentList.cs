using System;
using System.Collections.Generic;

namespace PelvaVio.Core.Utilities
{
	/// <summary>
	/// Command-line switches of the form /name, -name, /name:value or /name=value (the name is
	/// matched without regard to case).
	/// </summary>
	public static class ArgumentList
	{
		static readonly char[] PrefixChars = new char[] { '/', '-' };
		static readonly char[] NameDelimiters = new char[] { ':', '=' };

		/// <summary>
		/// Removes every switch called <paramref name="name"/> from <paramref name="args"/>;
		/// true when at least one was found. <paramref name="value"/> is the value of the last one
		/// (null when it had none or none was found).
		/// </summary>
		public static bool Remove(ref string[] args, string name, out string value)
		{
			value = null;
			bool found = false;
			List<string> rest = new List<string>(args.Length);
			foreach (string arg in args)
			{
				string argValue;
				if (arg != null && TryParse(arg, name, out argValue))
				{
					found = true;
					value = argValue;
				}
				else
					rest.Add(arg);
			}
			if (found)
				args = rest.ToArray();
			return found;
		}

		static bool TryParse(string arg, string name, out string value)
		{
			value = null;
			if (arg.Length < 2 || Array.IndexOf(PrefixChars, arg[0]) < 0)
				return false;

			string body = arg.Substring(1);
			if (body.Length > 0 && body[0] == '-')
				body = body.Substring(1);	// --name

			int pos = body.IndexOfAny(NameDelimiters);
			string argName = pos < 0 ? body : body.Substring(0, pos);
			if (!String.Equals(argName, name, StringComparison.OrdinalIgnoreCase))
				return false;

			if (pos >= 0)
				value = body.Substring(pos + 1);
			return true;
		}
	}
}
