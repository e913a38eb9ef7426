#region

using System.Xml.Serialization;

#endregion

namespace PelvaVio.Core.Utils
{
	/// <summary>
	/// Provides access to a mail template stored in a .mail file format.
	/// </summary>
	public class MailTemplate
	{
		/// <summary>
		/// Holds the parsed sections. The property names below map to the keys BCC, CC, FROM, TO,
		/// DESCRIPTION, TEMPLATEDISPLAYNAME, BODY and SUBJECT. Renaming a key stops existing .mail
		/// files that use it from being read.
		/// </summary>
		private TextSections _sections;

		/// <summary>
		/// Constructs with file contents.
		/// </summary>
		/// <param name="contents"></param>
		public MailTemplate( string contents )
		{
			// TextSections does the parsing of the .mail contents.
			_sections = new TextSections( contents );
		}

		/// <summary>
		/// Constructs an empty mail template.
		/// </summary>
		public MailTemplate( )
		{
			// The empty template is filled only through the setters, which call SetValue.
			_sections = new TextSections(  );
		}

		#region Accessors

		/// <summary>
		/// BCC email address (may be empty)
		/// </summary>
		public string BCC
		{
			get { return this[ "BCC" ]; }
			set { this[ "BCC" ] = value; }
		}

		/// <summary>
		/// CC email address (may be empty)
		/// </summary>
		public string CC
		{
			get { return this[ "CC" ]; }
			set { this[ "CC" ] = value; }
		}

		/// <summary>
		/// From header
		/// </summary>
		public string From
		{
			// The key is "FROM" in upper case, not the property name.
			get { return this[ "FROM" ]; }
			set { this[ "FROM" ] = value; }
		}

		/// <summary>
		/// To email address
		/// </summary>
		public string To
		{
			get { return this[ "TO" ]; }
			set { this[ "TO" ] = value; }
		}

		/// <summary>
		/// Description of template usage
		/// </summary>
		public string Description
		{
			get { return this[ "DESCRIPTION" ]; }
			set { this[ "DESCRIPTION" ] = value; }
		}

		/// <summary>
		/// Value of the template display name to display in error and debug logs
		/// </summary>
		public string TemplateDisplayName
		{
			get { return this[ "TEMPLATEDISPLAYNAME" ]; }
			set { this[ "TEMPLATEDISPLAYNAME" ] = value; }
		}

		/// <summary>
		/// Email message body
		/// </summary>
		public string Body
		{
			get { return this[ "BODY" ]; }
			set { this[ "BODY" ] = value; }
		}

		/// <summary>
		/// Email subject text
		/// </summary>
		public string Subject
		{
			get { return this[ "SUBJECT" ]; }
			set { this[ "SUBJECT" ] = value; }
		}


		/// <summary>
		/// Set/Get a value from the mail template.  Keys are case insensitive, so [KEY] == [Key]
		/// </summary>
		string this[ string key ]
		{
			get { return _sections[ key ]; }
			set { _sections.SetValue( key, value ); }
		}

		#endregion
	}
}
