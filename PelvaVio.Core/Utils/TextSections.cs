#region

using System;
using System.Collections.Generic;

#endregion

namespace PelvaVio.Core.Utils
{
	/// <summary>
	/// Text made of named sections. A line "[NAME]" starts a section and the lines below it, up to
	/// the next such line, are its value. Names are case insensitive; text before the first section
	/// is ignored.
	/// </summary>
	public class TextSections
	{
		private readonly Dictionary<string, string> _sections = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

		public TextSections()
		{
		}

		public TextSections( string contents )
		{
			string name = null;
			List<string> lines = new List<string>();
			foreach ( string line in contents.Replace( "\r\n", "\n" ).Split( '\n' ) )
			{
				string trimmed = line.Trim();
				if ( trimmed.Length > 2 && trimmed.StartsWith( "[" ) && trimmed.EndsWith( "]" ) )
				{
					Add( name, lines );
					name = trimmed.Substring( 1, trimmed.Length - 2 ).Trim();
					lines = new List<string>();
				}
				else
				{
					lines.Add( line );
				}
			}
			Add( name, lines );
		}

		private void Add( string name, List<string> lines )
		{
			if ( null == name )
				return;
			// Blank lines between the value and the next section belong to neither.
			while ( lines.Count > 0 && lines[ lines.Count - 1 ].Trim().Length == 0 )
				lines.RemoveAt( lines.Count - 1 );
			_sections[ name ] = string.Join( Environment.NewLine, lines.ToArray() );
		}

		/// <summary>
		/// A section that is not present reads as an empty string.
		/// </summary>
		public string this[ string key ]
		{
			get
			{
				string value;
				return _sections.TryGetValue( key, out value ) ? value : string.Empty;
			}
		}

		public void SetValue( string key, string value )
		{
			_sections[ key ] = value;
		}
	}
}
