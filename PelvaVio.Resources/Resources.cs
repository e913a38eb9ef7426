/*
 * Supplies the user interface with fixed English text and with pictures stored as resources
 * embedded in this assembly. Resources holds static strings, one of which fills an item kind and a
 * name into a not-found message with string.Format. Artwork exposes one static property per
 * picture, and each getter passes its own resource name to GetImage or GetIcon. Those helpers open
 * the manifest resource stream with that exact name from the assembly that defines Resources and
 * decode it into a new Image or Icon. Every property read decodes the resource again and hands the
 * caller a new object, and a name with no matching embedded resource fails only when its property
 * is read, not at startup.
 */
namespace PelvaVio.Resources
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.CodeDom.Compiler;
	using System.Reflection;

	/// <summary>
	/// Holds interface text as static members, so callers read them through the type name. Its Type
	/// also anchors Artwork's lookups: Artwork reads resources from whatever assembly defines this
	/// class, so moving this class to another assembly changes where every picture is searched for.
	/// </summary>
	public class Resources
	{
		/// <summary>
		/// Does nothing. Every other member of this class is static, so an instance carries no
		/// state and is not needed to read any of the text.
		/// </summary>
		public Resources()
		{
		}

		/// <summary>The instruction above a document's link.</summary>
		public static string GetLinkInstruction
		{
			// Returns the same literal on every read. The text has no placeholder, so the link
			// itself is not part of this string and must be shown next to it by the caller.
			get { return "Copy this link and paste it into an email or a web page:"; }
		}

		/// <summary>The note about who can open a document's link.</summary>
		public static string GetLinkInfo
		{
			// Like GetLinkInstruction, this is a fixed literal with no placeholder. The list of
			// users is not included in the text and has to be placed after it by the caller.
			get { return "Only these users can open the document with this link:"; }
		}

		/// <summary>The message shown when an item (of the kind type, e.g. "folder") is gone.</summary>
		public static string ObjectNotFoundMessage(string type, string name)
		{
			// type fills {0} and name fills {1} inside single quotes. For example, ("folder",
			// "Taxes") gives "The folder 'Taxes' could not be found. It may have been moved or
			// deleted.". A null argument is formatted as empty text, so a null name yields ''.
			// Braces inside type or name are copied as plain text, since only the first argument
			// is parsed as a format.
			return string.Format("The {0} '{1}' could not be found. It may have been moved or deleted.", type, name);
		}
	}

		/// <summary>
		/// Turns embedded resource names into drawing objects on demand: three private helpers do
		/// the loading, and the public properties only choose a name. The names are passed bare, so
		/// each embedded resource must carry exactly that manifest name, matched case-sensitively
		/// and with nothing in front of it.
		/// </summary>
		public static class Artwork
		{
			/// <summary>
			/// Shared loader for every Image property. It returns a fresh object on each call and
			/// keeps nothing, so two reads of one property give two independent Images that the
			/// caller holds separately.
			/// </summary>
			private static Image GetImage(string name)
			{
				// GetManifestResourceStream returns null when the assembly has no resource with
				// this exact name. Image.FromStream then throws, so a misspelled or missing name
				// shows up as an exception on the first read of the property.
				System.IO.Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(name);
				// The stream is not closed here. Image.FromStream requires its stream to stay open
				// for as long as the Image is in use, so the stream lives with the returned Image.
				// Data that is not in an image format GDI+ can read makes FromStream throw.
				return Image.FromStream(stream);
			}

			/// <summary>
			/// Builds on GetImage and returns a Bitmap in place of a plain Image.
			/// </summary>
			private static Bitmap GetBitmap(string name)
			{
				Image image = GetImage(name);
				// The Bitmap(Image) constructor draws the decoded picture into a new Bitmap of the
				// same width and height. Callers therefore get a Bitmap even when the resource
				// decodes to another Image type, and the copy does not depend on the resource
				// stream.
				return new Bitmap(image);
			}

			/// <summary>
			/// Uses the same lookup as GetImage, but hands the stream to the Icon constructor, so
			/// the named resource must hold icon data, not an ordinary picture.
			/// </summary>
			private static System.Drawing.Icon GetIcon(string name)
			{
				System.IO.Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(name);
				// A missing name gives a null stream here, which the Icon constructor rejects with
				// an exception. Data that is not a valid icon also throws, so the caller sees the
				// error on the first read of the property.
				return new System.Drawing.Icon(stream);
			}

			/// <summary>
			/// Every property from here to the icon section calls GetImage with a literal equal to
			/// its own name. Renaming a property without renaming the embedded resource, or the
			/// other way round, leaves that property throwing when read.
			/// </summary>
			public static Image about_160x250
			{
				get
				{
					return GetImage("about_160x250");
				}
			}
			public static Image about_48
			{
				get
				{
					return GetImage("about_48");
				}
			}
			public static Image arrow_16
			{
				get
				{
					return GetImage("arrow_16");
				}
			}
			/// <summary>
			/// attach_48 and the three properties after it load four separate resources, one per
			/// suffix: none, _dis, _down and _hot. Nothing here derives one variant from another,
			/// so every variant must be embedded on its own.
			/// </summary>
			public static Image attach_48
			{
				get
				{
					return GetImage("attach_48");
				}
			}
			public static Image attach_48_dis
			{
				get
				{
					return GetImage("attach_48_dis");
				}
			}
			public static Image attach_48_down
			{
				get
				{
					return GetImage("attach_48_down");
				}
			}
			public static Image attach_48_hot
			{
				get
				{
					return GetImage("attach_48_hot");
				}
			}
			public static Image backup_48
			{
				get
				{
					return GetImage("backup_48");
				}
			}
			/// <summary>
			/// The bacth_process properties load one resource per size suffix (128, 16, 24, 32,
			/// 48). The number is only part of the name: GetImage does no scaling, so the picture
			/// has whatever size the embedded file holds.
			/// </summary>
			public static Image bacth_process_128
			{
				get
				{
					return GetImage("bacth_process_128");
				}
			}
			public static Image bacth_process_16
			{
				get
				{
					return GetImage("bacth_process_16");
				}
			}
			public static Image bacth_process_24
			{
				get
				{
					return GetImage("bacth_process_24");
				}
			}
			public static Image bacth_process_32
			{
				get
				{
					return GetImage("bacth_process_32");
				}
			}
			public static Image bacth_process_48
			{
				get
				{
					return GetImage("bacth_process_48");
				}
			}
			/// <summary>
			/// The bg_bubble properties differ only by colour suffix. Each one is a distinct
			/// resource name, and an absent one fails only when its own property is read.
			/// </summary>
			public static Image bg_bubble
			{
				get
				{
					return GetImage("bg_bubble");
				}
			}
			public static Image bg_bubble_blue
			{
				get
				{
					return GetImage("bg_bubble_blue");
				}
			}
			public static Image bg_bubble_gray
			{
				get
				{
					return GetImage("bg_bubble_gray");
				}
			}
			public static Image bg_bubble_green
			{
				get
				{
					return GetImage("bg_bubble_green");
				}
			}
			public static Image bg_bubble_red
			{
				get
				{
					return GetImage("bg_bubble_red");
				}
			}
			public static Image bg_bubble_yellow
			{
				get
				{
					return GetImage("bg_bubble_yellow");
				}
			}
			public static Image bg_inbox_attach
			{
				get
				{
					return GetImage("bg_inbox_attach");
				}
			}
			/// <summary>
			/// btn_browse_64 and btn_browse_inbox_64 each come as a plain resource plus _dis, _down
			/// and _hot variants. The eight names are loaded independently.
			/// </summary>
			public static Image btn_browse_64
			{
				get
				{
					return GetImage("btn_browse_64");
				}
			}
			public static Image btn_browse_64_dis
			{
				get
				{
					return GetImage("btn_browse_64_dis");
				}
			}
			public static Image btn_browse_64_down
			{
				get
				{
					return GetImage("btn_browse_64_down");
				}
			}
			public static Image btn_browse_64_hot
			{
				get
				{
					return GetImage("btn_browse_64_hot");
				}
			}
			public static Image btn_browse_inbox_64
			{
				get
				{
					return GetImage("btn_browse_inbox_64");
				}
			}
			public static Image btn_browse_inbox_64_dis
			{
				get
				{
					return GetImage("btn_browse_inbox_64_dis");
				}
			}
			public static Image btn_browse_inbox_64_down
			{
				get
				{
					return GetImage("btn_browse_inbox_64_down");
				}
			}
			public static Image btn_browse_inbox_64_hot
			{
				get
				{
					return GetImage("btn_browse_inbox_64_hot");
				}
			}
			public static Image btn_inbox_48
			{
				get
				{
					return GetImage("btn_inbox_48");
				}
			}
			public static Image btn_inbox_48_dis
			{
				get
				{
					return GetImage("btn_inbox_48_dis");
				}
			}
			public static Image btn_inbox_48_down
			{
				get
				{
					return GetImage("btn_inbox_48_down");
				}
			}
			public static Image btn_inbox_48_hot
			{
				get
				{
					return GetImage("btn_inbox_48_hot");
				}
			}
			public static Image btn_inbox_attach_64
			{
				get
				{
					return GetImage("btn_inbox_attach_64");
				}
			}
			public static Image btn_inbox_attach_64_dis
			{
				get
				{
					return GetImage("btn_inbox_attach_64_dis");
				}
			}
			public static Image btn_inbox_attach_64_down
			{
				get
				{
					return GetImage("btn_inbox_attach_64_down");
				}
			}
			public static Image btn_inbox_attach_64_hot
			{
				get
				{
					return GetImage("btn_inbox_attach_64_hot");
				}
			}
			public static Image btn_next_page_16
			{
				get
				{
					return GetImage("btn_next_page_16");
				}
			}
			/// <summary>
			/// btn_notify_48 is followed only by _down and _hot variants; no btn_notify_48_dis
			/// property exists here.
			/// </summary>
			public static Image btn_notify_48
			{
				get
				{
					return GetImage("btn_notify_48");
				}
			}
			public static Image btn_notify_48_down
			{
				get
				{
					return GetImage("btn_notify_48_down");
				}
			}
			public static Image btn_notify_48_hot
			{
				get
				{
					return GetImage("btn_notify_48_hot");
				}
			}
			public static Image btn_prev_page_16
			{
				get
				{
					return GetImage("btn_prev_page_16");
				}
			}
			public static Image btn_rotate_left_16
			{
				get
				{
					return GetImage("btn_rotate_left_16");
				}
			}
			public static Image btn_rotate_right_16
			{
				get
				{
					return GetImage("btn_rotate_right_16");
				}
			}
			public static Image btn_scan_64
			{
				get
				{
					return GetImage("btn_scan_64");
				}
			}
			public static Image btn_scan_64_dis
			{
				get
				{
					return GetImage("btn_scan_64_dis");
				}
			}
			public static Image btn_scan_64_down
			{
				get
				{
					return GetImage("btn_scan_64_down");
				}
			}
			public static Image btn_scan_64_hot
			{
				get
				{
					return GetImage("btn_scan_64_hot");
				}
			}
			public static Image btn_signin_48
			{
				get
				{
					return GetImage("btn_signin_48");
				}
			}
			public static Image btn_signin_48_dis
			{
				get
				{
					return GetImage("btn_signin_48_dis");
				}
			}
			public static Image btn_signin_48_down
			{
				get
				{
					return GetImage("btn_signin_48_down");
				}
			}
			public static Image btn_signin_48_hot
			{
				get
				{
					return GetImage("btn_signin_48_hot");
				}
			}
			public static Image btn_zoom_in_16
			{
				get
				{
					return GetImage("btn_zoom_in_16");
				}
			}
			public static Image btn_zoom_out_16
			{
				get
				{
					return GetImage("btn_zoom_out_16");
				}
			}
			/// <summary>
			/// btn_zoom_out has a 16 and a 32 version, and only the 32 version has _down and _hot
			/// variants, each loaded as its own resource.
			/// </summary>
			public static Image btn_zoom_out_32
			{
				get
				{
					return GetImage("btn_zoom_out_32");
				}
			}
			public static Image btn_zoom_out_32_down
			{
				get
				{
					return GetImage("btn_zoom_out_32_down");
				}
			}
			public static Image btn_zoom_out_32_hot
			{
				get
				{
					return GetImage("btn_zoom_out_32_hot");
				}
			}
			/// <summary>
			/// The cabinet and collection_accounting sets repeat the 128, 16, 24, 32 and 48
			/// suffixes. As elsewhere, the suffix chooses the resource name, not a scale applied at
			/// load time.
			/// </summary>
			public static Image cabinet_128
			{
				get
				{
					return GetImage("cabinet_128");
				}
			}
			public static Image cabinet_16
			{
				get
				{
					return GetImage("cabinet_16");
				}
			}
			public static Image cabinet_24
			{
				get
				{
					return GetImage("cabinet_24");
				}
			}
			public static Image cabinet_32
			{
				get
				{
					return GetImage("cabinet_32");
				}
			}
			public static Image cabinet_48
			{
				get
				{
					return GetImage("cabinet_48");
				}
			}
			public static Image collection_accounting_128
			{
				get
				{
					return GetImage("collection_accounting_128");
				}
			}
			public static Image collection_accounting_16
			{
				get
				{
					return GetImage("collection_accounting_16");
				}
			}
			public static Image collection_accounting_24
			{
				get
				{
					return GetImage("collection_accounting_24");
				}
			}
			public static Image collection_accounting_32
			{
				get
				{
					return GetImage("collection_accounting_32");
				}
			}
			public static Image collection_accounting_48
			{
				get
				{
					return GetImage("collection_accounting_48");
				}
			}
			public static Image database_32
			{
				get
				{
					return GetImage("database_32");
				}
			}
			public static Image database_48
			{
				get
				{
					return GetImage("database_48");
				}
			}
			public static Image document_16
			{
				get
				{
					return GetImage("document_16");
				}
			}
			public static Image document_32
			{
				get
				{
					return GetImage("document_32");
				}
			}
			public static Image failed_16
			{
				get
				{
					return GetImage("failed_16");
				}
			}
			public static Image folder_16
			{
				get
				{
					return GetImage("folder_16");
				}
			}
			/// <summary>
			/// folder_add has a 32 and a 48 version, and only the 48 version carries the _dis,
			/// _down and _hot variants.
			/// </summary>
			public static Image folder_add_32
			{
				get
				{
					return GetImage("folder_add_32");
				}
			}
			public static Image folder_add_48
			{
				get
				{
					return GetImage("folder_add_48");
				}
			}
			public static Image folder_add_48_dis
			{
				get
				{
					return GetImage("folder_add_48_dis");
				}
			}
			public static Image folder_add_48_down
			{
				get
				{
					return GetImage("folder_add_48_down");
				}
			}
			public static Image folder_add_48_hot
			{
				get
				{
					return GetImage("folder_add_48_hot");
				}
			}
			public static Image folder_document_48
			{
				get
				{
					return GetImage("folder_document_48");
				}
			}
			public static Image folder_document_48_dis
			{
				get
				{
					return GetImage("folder_document_48_dis");
				}
			}
			public static Image folder_document_48_down
			{
				get
				{
					return GetImage("folder_document_48_down");
				}
			}
			public static Image folder_document_48_hot
			{
				get
				{
					return GetImage("folder_document_48_hot");
				}
			}
			/// <summary>
			/// folder_document_pending_48 and its three variants are separate from
			/// folder_document_48 above. The extra word makes a different resource name, so both
			/// sets must be embedded.
			/// </summary>
			public static Image folder_document_pending_48
			{
				get
				{
					return GetImage("folder_document_pending_48");
				}
			}
			public static Image folder_document_pending_48_dis
			{
				get
				{
					return GetImage("folder_document_pending_48_dis");
				}
			}
			public static Image folder_document_pending_48_down
			{
				get
				{
					return GetImage("folder_document_pending_48_down");
				}
			}
			public static Image folder_document_pending_48_hot
			{
				get
				{
					return GetImage("folder_document_pending_48_hot");
				}
			}
			public static Image folder_empty_48
			{
				get
				{
					return GetImage("folder_empty_48");
				}
			}
			public static Image folder_empty_48_dis
			{
				get
				{
					return GetImage("folder_empty_48_dis");
				}
			}
			public static Image folder_empty_48_down
			{
				get
				{
					return GetImage("folder_empty_48_down");
				}
			}
			public static Image folder_empty_48_hot
			{
				get
				{
					return GetImage("folder_empty_48_hot");
				}
			}
			/// <summary>
			/// The help set mixes the sizes 16, 24, 32, 48 and 256 with state suffixes. help_256
			/// and help_blue_16 have no variants, so each name here maps to exactly one resource
			/// that must be present as written.
			/// </summary>
			public static Image help_16
			{
				get
				{
					return GetImage("help_16");
				}
			}
			public static Image help_16_dis
			{
				get
				{
					return GetImage("help_16_dis");
				}
			}
			public static Image help_16_hot
			{
				get
				{
					return GetImage("help_16_hot");
				}
			}
			public static Image help_24
			{
				get
				{
					return GetImage("help_24");
				}
			}
			public static Image help_24_dis
			{
				get
				{
					return GetImage("help_24_dis");
				}
			}
			public static Image help_24_hot
			{
				get
				{
					return GetImage("help_24_hot");
				}
			}
			public static Image help_256
			{
				get
				{
					return GetImage("help_256");
				}
			}
			public static Image help_32
			{
				get
				{
					return GetImage("help_32");
				}
			}
			public static Image help_32_dis
			{
				get
				{
					return GetImage("help_32_dis");
				}
			}
			public static Image help_32_hot
			{
				get
				{
					return GetImage("help_32_hot");
				}
			}
			public static Image help_48
			{
				get
				{
					return GetImage("help_48");
				}
			}
			public static Image help_48_dis
			{
				get
				{
					return GetImage("help_48_dis");
				}
			}
			public static Image help_48_hot
			{
				get
				{
					return GetImage("help_48_hot");
				}
			}
			public static Image help_blue_16
			{
				get
				{
					return GetImage("help_blue_16");
				}
			}
			public static Image home_16
			{
				get
				{
					return GetImage("home_16");
				}
			}
			public static Image home_48
			{
				get
				{
					return GetImage("home_48");
				}
			}
			public static Image inbox_16
			{
				get
				{
					return GetImage("inbox_16");
				}
			}
			public static Image inbox_48
			{
				get
				{
					return GetImage("inbox_48");
				}
			}
			public static Image inbox_attach_48
			{
				get
				{
					return GetImage("inbox_attach_48");
				}
			}
			public static Image inbox_pelvavio_48
			{
				get
				{
					return GetImage("inbox_pelvavio_48");
				}
			}
			public static Image info_16
			{
				get
				{
					return GetImage("info_16");
				}
			}
			public static Image info_32
			{
				get
				{
					return GetImage("info_32");
				}
			}
			public static Image info_48
			{
				get
				{
					return GetImage("info_48");
				}
			}
			/// <summary>
			/// logo, logo_plain and logo_horizontal_200x46 are loaded like every other Image. The
			/// numbers in the last name are only part of the name, and GetImage neither checks nor
			/// scales to them.
			/// </summary>
			public static Image logo
			{
				get
				{
					return GetImage("logo");
				}
			}
			public static Image logo_16
			{
				get
				{
					return GetImage("logo_16");
				}
			}
			public static Image logo_horizontal_200x46
			{
				get
				{
					return GetImage("logo_horizontal_200x46");
				}
			}
			public static Image logo_plain
			{
				get
				{
					return GetImage("logo_plain");
				}
			}
			public static Image masthead_bkg
			{
				get
				{
					return GetImage("masthead_bkg");
				}
			}
			/// <summary>
			/// The mime_ properties come in sets of 16, 32 and 48 for each kind. Nothing in this
			/// class maps a file to a kind, so choosing the property is left to callers.
			/// </summary>
			public static Image mime_archive_16
			{
				get
				{
					return GetImage("mime_archive_16");
				}
			}
			public static Image mime_archive_32
			{
				get
				{
					return GetImage("mime_archive_32");
				}
			}
			public static Image mime_archive_48
			{
				get
				{
					return GetImage("mime_archive_48");
				}
			}
			public static Image mime_doc_16
			{
				get
				{
					return GetImage("mime_doc_16");
				}
			}
			public static Image mime_doc_32
			{
				get
				{
					return GetImage("mime_doc_32");
				}
			}
			public static Image mime_doc_48
			{
				get
				{
					return GetImage("mime_doc_48");
				}
			}
			public static Image mime_images_16
			{
				get
				{
					return GetImage("mime_images_16");
				}
			}
			public static Image mime_images_32
			{
				get
				{
					return GetImage("mime_images_32");
				}
			}
			public static Image mime_images_48
			{
				get
				{
					return GetImage("mime_images_48");
				}
			}
			public static Image mime_msg_16
			{
				get
				{
					return GetImage("mime_msg_16");
				}
			}
			public static Image mime_msg_32
			{
				get
				{
					return GetImage("mime_msg_32");
				}
			}
			public static Image mime_msg_48
			{
				get
				{
					return GetImage("mime_msg_48");
				}
			}
			public static Image mime_other_16
			{
				get
				{
					return GetImage("mime_other_16");
				}
			}
			public static Image mime_other_32
			{
				get
				{
					return GetImage("mime_other_32");
				}
			}
			public static Image mime_other_48
			{
				get
				{
					return GetImage("mime_other_48");
				}
			}
			public static Image mime_pdf_16
			{
				get
				{
					return GetImage("mime_pdf_16");
				}
			}
			public static Image mime_pdf_32
			{
				get
				{
					return GetImage("mime_pdf_32");
				}
			}
			public static Image mime_pdf_48
			{
				get
				{
					return GetImage("mime_pdf_48");
				}
			}
			public static Image mime_ppt_16
			{
				get
				{
					return GetImage("mime_ppt_16");
				}
			}
			public static Image mime_ppt_32
			{
				get
				{
					return GetImage("mime_ppt_32");
				}
			}
			public static Image mime_ppt_48
			{
				get
				{
					return GetImage("mime_ppt_48");
				}
			}
			public static Image mime_txt_16
			{
				get
				{
					return GetImage("mime_txt_16");
				}
			}
			public static Image mime_txt_32
			{
				get
				{
					return GetImage("mime_txt_32");
				}
			}
			public static Image mime_txt_48
			{
				get
				{
					return GetImage("mime_txt_48");
				}
			}
			public static Image mime_www_16
			{
				get
				{
					return GetImage("mime_www_16");
				}
			}
			public static Image mime_www_32
			{
				get
				{
					return GetImage("mime_www_32");
				}
			}
			public static Image mime_www_48
			{
				get
				{
					return GetImage("mime_www_48");
				}
			}
			public static Image mime_xls_16
			{
				get
				{
					return GetImage("mime_xls_16");
				}
			}
			public static Image mime_xls_32
			{
				get
				{
					return GetImage("mime_xls_32");
				}
			}
			public static Image mime_xls_48
			{
				get
				{
					return GetImage("mime_xls_48");
				}
			}
			/// <summary>
			/// note_normal_48, note_normal_full_48 and note_normal_full_pending_48 each come with
			/// _dis, _down and _hot variants, so twelve names are loaded independently in this run.
			/// </summary>
			public static Image note_normal_48
			{
				get
				{
					return GetImage("note_normal_48");
				}
			}
			public static Image note_normal_48_dis
			{
				get
				{
					return GetImage("note_normal_48_dis");
				}
			}
			public static Image note_normal_48_down
			{
				get
				{
					return GetImage("note_normal_48_down");
				}
			}
			public static Image note_normal_48_hot
			{
				get
				{
					return GetImage("note_normal_48_hot");
				}
			}
			public static Image note_normal_full_48
			{
				get
				{
					return GetImage("note_normal_full_48");
				}
			}
			public static Image note_normal_full_48_dis
			{
				get
				{
					return GetImage("note_normal_full_48_dis");
				}
			}
			public static Image note_normal_full_48_down
			{
				get
				{
					return GetImage("note_normal_full_48_down");
				}
			}
			public static Image note_normal_full_48_hot
			{
				get
				{
					return GetImage("note_normal_full_48_hot");
				}
			}
			public static Image note_normal_full_pending_48
			{
				get
				{
					return GetImage("note_normal_full_pending_48");
				}
			}
			public static Image note_normal_full_pending_48_dis
			{
				get
				{
					return GetImage("note_normal_full_pending_48_dis");
				}
			}
			public static Image note_normal_full_pending_48_down
			{
				get
				{
					return GetImage("note_normal_full_pending_48_down");
				}
			}
			public static Image note_normal_full_pending_48_hot
			{
				get
				{
					return GetImage("note_normal_full_pending_48_hot");
				}
			}
			public static Image note_urgent_48
			{
				get
				{
					return GetImage("note_urgent_48");
				}
			}
			public static Image note_urgent_48_dis
			{
				get
				{
					return GetImage("note_urgent_48_dis");
				}
			}
			public static Image note_urgent_48_down
			{
				get
				{
					return GetImage("note_urgent_48_down");
				}
			}
			public static Image note_urgent_48_hot
			{
				get
				{
					return GetImage("note_urgent_48_hot");
				}
			}
			/// <summary>
			/// For note_urgent_full_pending_48 only the _dis variant has a property. No plain,
			/// _down or _hot property exists for that name, unlike note_urgent_pending_48 below.
			/// </summary>
			public static Image note_urgent_full_pending_48_dis
			{
				get
				{
					return GetImage("note_urgent_full_pending_48_dis");
				}
			}
			public static Image note_urgent_pending_48
			{
				get
				{
					return GetImage("note_urgent_pending_48");
				}
			}
			public static Image note_urgent_pending_48_dis
			{
				get
				{
					return GetImage("note_urgent_pending_48_dis");
				}
			}
			public static Image note_urgent_pending_48_down
			{
				get
				{
					return GetImage("note_urgent_pending_48_down");
				}
			}
			public static Image note_urgent_pending_48_hot
			{
				get
				{
					return GetImage("note_urgent_pending_48_hot");
				}
			}
			public static Image notify_48
			{
				get
				{
					return GetImage("notify_48");
				}
			}
			public static Image options_16
			{
				get
				{
					return GetImage("options_16");
				}
			}
			public static Image options_48
			{
				get
				{
					return GetImage("options_48");
				}
			}
			public static Image outlook_16
			{
				get
				{
					return GetImage("outlook_16");
				}
			}
			public static Image outlook_32
			{
				get
				{
					return GetImage("outlook_32");
				}
			}
			public static Image outlook_48
			{
				get
				{
					return GetImage("outlook_48");
				}
			}
			public static Image outlook_64
			{
				get
				{
					return GetImage("outlook_64");
				}
			}
			/// <summary>
			/// play_128 has _dis and _hot variants but no _down property.
			/// </summary>
			public static Image play_128
			{
				get
				{
					return GetImage("play_128");
				}
			}
			public static Image play_128_dis
			{
				get
				{
					return GetImage("play_128_dis");
				}
			}
			public static Image play_128_hot
			{
				get
				{
					return GetImage("play_128_hot");
				}
			}
			public static Image qb_learnmore_48
			{
				get
				{
					return GetImage("qb_learnmore_48");
				}
			}
			public static Image restore_48
			{
				get
				{
					return GetImage("restore_48");
				}
			}
			public static Image scansnap_48
			{
				get
				{
					return GetImage("scansnap_48");
				}
			}
			public static Image signin_16
			{
				get
				{
					return GetImage("signin_16");
				}
			}
			public static Image sphere_lock_128
			{
				get
				{
					return GetImage("sphere_lock_128");
				}
			}
			public static Image sphere_lock_16
			{
				get
				{
					return GetImage("sphere_lock_16");
				}
			}
			public static Image sphere_lock_24
			{
				get
				{
					return GetImage("sphere_lock_24");
				}
			}
			public static Image sphere_lock_256
			{
				get
				{
					return GetImage("sphere_lock_256");
				}
			}
			public static Image sphere_lock_32
			{
				get
				{
					return GetImage("sphere_lock_32");
				}
			}
			public static Image sphere_lock_48
			{
				get
				{
					return GetImage("sphere_lock_48");
				}
			}
			public static Image success_16
			{
				get
				{
					return GetImage("success_16");
				}
			}
			/// <summary>
			/// Template_16, Template_32 and Template_48 start with a capital letter. Manifest
			/// resource lookup is case-sensitive, so the embedded names must keep that capital T.
			/// </summary>
			public static Image Template_16
			{
				get
				{
					return GetImage("Template_16");
				}
			}
			public static Image Template_32
			{
				get
				{
					return GetImage("Template_32");
				}
			}
			public static Image Template_48
			{
				get
				{
					return GetImage("Template_48");
				}
			}
			public static Image transfer_32
			{
				get
				{
					return GetImage("transfer_32");
				}
			}
			public static Image transfer_48
			{
				get
				{
					return GetImage("transfer_48");
				}
			}
			public static Image updates_48
			{
				get
				{
					return GetImage("updates_48");
				}
			}
			public static Image vault_16
			{
				get
				{
					return GetImage("vault_16");
				}
			}
			public static Image waitress_128
			{
				get
				{
					return GetImage("waitress_128");
				}
			}
			public static Image warning_16
			{
				get
				{
					return GetImage("warning_16");
				}
			}
			public static Image warning_32
			{
				get
				{
					return GetImage("warning_32");
				}
			}
			public static Image warning_48
			{
				get
				{
					return GetImage("warning_48");
				}
			}
			public static Image warning_48_dis
			{
				get
				{
					return GetImage("warning_48_dis");
				}
			}
			public static Image warning_yellow_16
			{
				get
				{
					return GetImage("warning_yellow_16");
				}
			}
			public static Image webdrive_16
			{
				get
				{
					return GetImage("webdrive_16");
				}
			}
			public static Image webdrive_48
			{
				get
				{
					return GetImage("webdrive_48");
				}
			}
			public static Image webportal_16
			{
				get
				{
					return GetImage("webportal_16");
				}
			}
			public static Image webportal_48
			{
				get
				{
					return GetImage("webportal_48");
				}
			}
			/// <summary>
			/// The dlg_ names mix upper and lower case (dlg_Banner, dlg_instruction). Each literal
			/// must match its embedded resource letter for letter, or the read throws.
			/// </summary>
			public static Image dlg_Banner
			{
				get
				{
					return GetImage("dlg_Banner");
				}
			}
			public static Image dlg_BannerReady
			{
				get
				{
					return GetImage("dlg_BannerReady");
				}
			}
			public static Image dlg_BannerWarning
			{
				get
				{
					return GetImage("dlg_BannerWarning");
				}
			}
			public static Image dlg_Footer
			{
				get
				{
					return GetImage("dlg_Footer");
				}
			}
			public static Image dlg_instruction
			{
				get
				{
					return GetImage("dlg_instruction");
				}
			}
			public static Image dlg_preview
			{
				get
				{
					return GetImage("dlg_preview");
				}
			}
			public static Image dlg_progress
			{
				get
				{
					return GetImage("dlg_progress");
				}
			}
			/// <summary>
			/// From here on, properties return System.Drawing.Icon through GetIcon in place of
			/// Image. An Icon is not an Image, so where an Image is needed a caller has to convert
			/// it, for example with Icon.ToBitmap.
			/// </summary>
			public static System.Drawing.Icon connection_badicon_16
			{
				get
				{
					return GetIcon("connection_badicon_16");
				}
			}
			public static System.Drawing.Icon connection_okicon_16
			{
				get
				{
					return GetIcon("connection_okicon_16");
				}
			}
			public static System.Drawing.Icon favicon
			{
				get
				{
					return GetIcon("favicon");
				}
			}
			/// <summary>
			/// connection_badicon_16 and ico_connection_bad_16 are separate resource names, each
			/// loaded on its own, and the same holds for the two ok pairs.
			/// </summary>
			public static System.Drawing.Icon ico_connection_bad_16
			{
				get
				{
					return GetIcon("ico_connection_bad_16");
				}
			}
			public static System.Drawing.Icon ico_connection_notify
			{
				get
				{
					return GetIcon("ico_connection_notify");
				}
			}
			public static System.Drawing.Icon ico_connection_ok_16
			{
				get
				{
					return GetIcon("ico_connection_ok_16");
				}
			}
			public static System.Drawing.Icon ico_document_16
			{
				get
				{
					return GetIcon("ico_document_16");
				}
			}
			public static System.Drawing.Icon ico_generic_16
			{
				get
				{
					return GetIcon("ico_generic_16");
				}
			}
			/// <summary>
			/// ico_home is loaded as an Icon, while home_16 and home_48 above are loaded as Images.
			/// They are distinct resources, and each must hold data that its own loader accepts.
			/// </summary>
			public static System.Drawing.Icon ico_home
			{
				get
				{
					return GetIcon("ico_home");
				}
			}
			public static System.Drawing.Icon ico_note_16
			{
				get
				{
					return GetIcon("ico_note_16");
				}
			}
			public static System.Drawing.Icon ico_qb_learnmore_48
			{
				get
				{
					return GetIcon("ico_qb_learnmore_48");
				}
			}
			public static System.Drawing.Icon ico_scansnap_48
			{
				get
				{
					return GetIcon("ico_scansnap_48");
				}
			}
			public static System.Drawing.Icon ico_uploading
			{
				get
				{
					return GetIcon("ico_uploading");
				}
			}
			public static System.Drawing.Icon ico_webportal
			{
				get
				{
					return GetIcon("ico_webportal");
				}
			}
			/// <summary>
			/// Like every getter in this class, this one decodes on each read, so each form or tray
			/// icon that sets its icon from here gets its own Icon object.
			/// </summary>
			public static System.Drawing.Icon BelnoRen_Inbox
			{
				get
				{
					return GetIcon("BelnoRen_Inbox");
				}
			}

		    /// <summary>
		    /// A single static map from string to Image, created empty before Artwork is first used
		    /// and shared by all callers for the life of the process. Dictionary is not
		    /// synchronized, so concurrent writes to it need a lock.
		    /// </summary>
		    private static Dictionary<string, Image> _images = new System.Collections.Generic.Dictionary<string, Image>();
		}
}
