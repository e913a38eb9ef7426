using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Text;

namespace PelvaVio.Core.Services
{
    /// <summary>
    /// Maps file extensions to MIME content types and validates file names.
	/// </summary>
    public class FileTypeInfo
    {
        const string DEFAULT_MIME_TYPE = "application/binary";

        /// <summary>
        /// Keys are extensions without the leading dot, ignoring case. A key repeated across
        /// AddWellKnown calls throws in the static constructor and makes the whole class unusable.
        /// </summary>
        static readonly Dictionary<string, string> WELL_KNOWN = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly string FileNotFoundMessage;
        /// <summary>
        /// Kept sorted, because MakeValidFileName finds characters with Array.BinarySearch.
        /// </summary>
        static readonly char[] IllegalFileNameChars;
        
        static FileTypeInfo()
        {
            AddWellKnown("html htm", "text/html");
            AddWellKnown("doc", "application/msword");
            AddWellKnown("docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
            AddWellKnown("xls", "application/vnd.ms-excel");
            AddWellKnown("xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            AddWellKnown("ppt", "application/vnd.ms-powerpoint");
            AddWellKnown("pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
            AddWellKnown("txt c c++ cc h", "text/plain");
            AddWellKnown("csv", "text/tab-separated-values");
            AddWellKnown("css", "text/css");
            AddWellKnown("gif", "image/gif");
            AddWellKnown("xbm", "image/x-xbitmap");
            AddWellKnown("xpm", "image/x-xpixmap");
            AddWellKnown("png", "image/x-png");
            AddWellKnown("ief", "image/ief");
            AddWellKnown("jpeg jpg jpe", "image/jpeg");
            AddWellKnown("tiff tif", "image/tiff");
            AddWellKnown("rgb", "image/rgb");
            AddWellKnown("g3f", "image/g3fax");
            AddWellKnown("xwd", "image/x-xwindowdump");
            AddWellKnown("pict", "image/x-pict");
            AddWellKnown("ppm", "image/x-portable-pixmap");
            AddWellKnown("pgm", "image/x-portable-graymap");
            AddWellKnown("pbm", "image/x-portable-bitmap");
            AddWellKnown("pnm", "image/x-portable-anymap");
            AddWellKnown("bmp", "image/x-ms-bmp");
            AddWellKnown("ras", "image/x-cmu-raster");
            AddWellKnown("pcd", "image/x-photo-cd");
            AddWellKnown("cgm", "image/cgm");
            AddWellKnown("mil cal", "image/x-cals");
            AddWellKnown("dsf", "image/x-mgx-dsf");
            AddWellKnown("cmx", "image/x-cmx");
            AddWellKnown("wi", "image/wavelet");
            AddWellKnown("dwg", "image/vnd.dwg");
            AddWellKnown("dxf", "image/vnd.dxf");
            AddWellKnown("svf", "image/vnd.svf");
            AddWellKnown("au snd", "audio/basic");
            AddWellKnown("aif aiff aifc", "audio/x-aiff");
            AddWellKnown("wav", "audio/x-wav");
            AddWellKnown("mpa abs mpega", "audio/x-mpeg");
            AddWellKnown("mp2a mpa2", "audio/x-mpeg-2");
            AddWellKnown("es", "audio/echospeech");
            AddWellKnown("vox", "audio/voxware");
            AddWellKnown("lcc", "application/fastman");
            AddWellKnown("ra ram", "application/x-pn-realaudio");
            AddWellKnown("mmid", "x-music/x-midi");
            AddWellKnown("skp", "application/vnd.koan");
            AddWellKnown("talk", "text/x-speech");
            AddWellKnown("mpeg mpg mpe", "video/mpeg");
            AddWellKnown("mpv2 mp2v", "video/mpeg-2");
            AddWellKnown("qt mov", "video/quicktime");
            AddWellKnown("avi", "video/x-msvideo");
            AddWellKnown("movie", "video/x-sgi-movie");
            AddWellKnown("vdo", "video/vdo");
            AddWellKnown("viv", "video/vnd.vivo");
            AddWellKnown("pac", "application/x-ns-proxy-autoconfig");
            AddWellKnown("ice", "x-conference/x-cooltalk");
            AddWellKnown("ai eps ps", "application/postscript");
            AddWellKnown("rtf", "application/rtf");
            AddWellKnown("pdf", "application/pdf");
            AddWellKnown("mif", "application/vnd.mif");
            AddWellKnown("t tr roff", "application/x-troff");
            AddWellKnown("man", "application/x-troff-man");
            AddWellKnown("me", "application/x-troff-me");
            AddWellKnown("ms", "application/x-troff-ms");
            AddWellKnown("latex", "application/x-latex");
            AddWellKnown("tex", "application/x-tex");
            AddWellKnown("texinfo texi", "application/x-texinfo");
            AddWellKnown("dvi", "application/x-dvi");
            AddWellKnown("oda", "application/oda");
            AddWellKnown("evy", "application/envoy");
            AddWellKnown("fm frm frame", "application/vnd.framemaker");
            AddWellKnown("gtar", "application/x-gtar");
            AddWellKnown("tar", "application/x-tar");
            AddWellKnown("ustar", "application/x-ustar");
            AddWellKnown("bcpio", "application/x-bcpio");
            AddWellKnown("cpio", "application/x-cpio");
            AddWellKnown("shar", "application/x-shar");
            AddWellKnown("zip", "application/zip");
            AddWellKnown("hqx", "application/mac-binhex40");
            AddWellKnown("sit sea", "application/x-stuffit");
            AddWellKnown("fif", "application/fractals");
            AddWellKnown("bin uu", "application/octet-stream");
            // Mapping exe explicitly means the registry is never consulted for it.
            AddWellKnown("exe", DEFAULT_MIME_TYPE);
            AddWellKnown("src wsrc", "application/x-wais-source");
            AddWellKnown("hdf", "application/hdf");
            AddWellKnown("js ls mocha", "text/javascript");
            AddWellKnown("sh", "application/x-sh");
            AddWellKnown("csh", "application/x-csh");
            AddWellKnown("pl", "application/x-perl");
            AddWellKnown("tcl", "application/x-tcl");
            AddWellKnown("spl", "application/futuresplash");
            AddWellKnown("mbd", "application/mbedlet");
            AddWellKnown("rad", "application/x-rad-powermedia");
            AddWellKnown("ppz", "application/mspowerpoint");
            AddWellKnown("asp", "application/x-asap");
            AddWellKnown("asn", "application/astound");
            AddWellKnown("axs", "application/x-olescript");
            AddWellKnown("ods", "application/x-oleobject");
            AddWellKnown("opp", "x-form/x-openscape");
            AddWellKnown("wba", "application/x-webbasic");
            AddWellKnown("wfx", "x-script/x-wfxclient");
            AddWellKnown("pcn", "application/x-pcn");
            AddWellKnown("svd", "application/vnd.svd");
            AddWellKnown("ccv", "application/ccv");
            AddWellKnown("vts", "workbook/formulaone");
            AddWellKnown("wrl vrml", "x-world/x-vrml");
            AddWellKnown("vrw", "x-world/x-vream");
            AddWellKnown("p3d", "application/x-p3d");
            AddWellKnown("svr", "x-world/x-svr");
            AddWellKnown("wvr", "x-world/x-wvr");
            AddWellKnown("3dmf", "x-world/x-3dmf");
            AddWellKnown("ma", "application/mathematica");
            AddWellKnown("msh", "x-model/x-mesh");
            AddWellKnown("v5d", "application/vis5d");
            AddWellKnown("igs", "application/iges");
            AddWellKnown("dwf", "drawing/x-dwf");
            AddWellKnown("showcase slides sc sho show", "application/x-showcase");
            AddWellKnown("ins insight", "application/x-insight");
            AddWellKnown("ano", "application/x-annotator");
            AddWellKnown("dir", "application/x-dirview");
            AddWellKnown("lic", "application/x-enterlicense");
            AddWellKnown("faxmgr", "application/x-fax-manager");
            AddWellKnown("faxmgrjob", "application/x-fax-manager-job");
            AddWellKnown("icnbk", "application/x-iconbook");
            AddWellKnown("wb", "application/x-inpview");
            AddWellKnown("inst", "application/x-install");
            AddWellKnown("mail", "application/x-mailfolder");
            AddWellKnown("pp ppages", "application/x-ppages");
            AddWellKnown("sgi-lpr", "application/x-sgi-lpr");
            AddWellKnown("tardist", "application/x-tardist");
            AddWellKnown("ztardist", "application/x-ztardist");
            AddWellKnown("wkz", "application/x-wingz");
            AddWellKnown("iv", "graphics/x-inventor");

            FileNotFoundMessage = new FileNotFoundException().Message;

            // Create a set of characters that are illegal in a Windows filename
            Dictionary<char, char> illegalChars = new Dictionary<char, char>();
            // These are merged with Path.GetInvalidFileNameChars. The dictionary drops the
            // overlap.
            char[] additionalObviousIllegalChars = new char[] { '/', '\\', ':', '*', '?', '\"', '<', '>', '|' };
            foreach (char invalidChar in additionalObviousIllegalChars)
                illegalChars[invalidChar] = invalidChar;
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
                illegalChars[invalidChar] = invalidChar;
            {
                List<Char> allIllegalChars = new List<Char>(illegalChars.Keys);
                // Sorting is required for the binary search. Char sorts by ordinal value.
                allIllegalChars.Sort();
                IllegalFileNameChars = allIllegalChars.ToArray();
            }
        }

        /// <summary>
        /// Ensures that the passed string (presumably a file extension) consists only
        /// of valid file name characters.  Returns false if the string is null or empty since empty
        /// strings aren't valid file extensions.
        /// </summary>
        public static bool IsValidExtension(string fileExt)
        {
            // Exactly one dot, and it must come first: ".txt" passes, while "txt", ".tar.gz" and "
            // .txt" fail. A lone "." passes.
            return (!String.IsNullOrEmpty(fileExt) && fileExt.Trim() == fileExt && fileExt.LastIndexOf('.') == 0 && fileExt.IndexOfAny(IllegalFileNameChars) < 0);
        }

        public static bool IsValidFileName(string filename)
        {
            // Rejects surrounding whitespace, names made only of dots, spaces and tabs (such as
            // "." or ".."), and any illegal character.
            return (!String.IsNullOrEmpty(filename) && filename.Trim() == filename && filename.Trim(new char[] { '.', ' ', '\t' }).Length > 0 && filename.IndexOfAny(IllegalFileNameChars) < 0);
        }

        /// <summary>
        /// Converts a string that may or may not be a valid filename into a valid file name by removing all illegal characters.
        /// 
        /// If the string happens to end up being all illegal characters, which would leave a completely empty string then an exception is thrown.
        /// </summary>
        public static string MakeValidFileName(string filename)
        {
            return MakeValidFileName(filename, String.Empty);
        }

        public static string MakeValidFileName(string filename, string replaceWithChars)
        {
            // You can't pass null and you can't pass back something that's invalid
            if (replaceWithChars == null)
                throw new ArgumentNullException("replaceWithChars");
            // A non-empty replacement must itself be a valid name, so inserting it can't add
            // illegal characters.
            if (replaceWithChars.Length > 0 && !IsValidFileName(replaceWithChars))
                throw new ArgumentException();

            // A valid input is returned as is, without trimming.
            if (IsValidFileName(filename))
                return filename;

            // The basic algorithm here is that whenever we encounter a bad character we remove it and the therefore
            // next good character follows the bad character.

            // StringBuilder optimizes the cost of the deletion and inserion, without it you end up with a lot of 
            // object reallocations.
            StringBuilder builder = new StringBuilder();

            // The following is a state machine but rather than using specific states we simply cache the previous input
            // and use that to determine what to do on the current iteration
            bool lastWasBad = false;
            foreach (char currentChar in filename)
            {
                bool currentIsBad = (Array.BinarySearch(IllegalFileNameChars, currentChar) >= 0);

                // A run of illegal characters collapses into one replacement: "a<>b" with "_"
                // gives "a_b", and with an empty replacement it gives "ab".
                if (!lastWasBad && currentIsBad)
                    // only when we transition into a character filled space, only add suffix once
                    builder.Append(replaceWithChars);
                else if (!currentIsBad)
                    // only append good characters
                    builder.Append(currentChar);

                // cache off the badness state of the last character
                lastWasBad = currentIsBad;
            }

            // have to do the trim afterwards rather than up top because it's only trailing characters that are actually 
            // illegal in that way.  On top of that must trim after to prevent the inserting of a good character after a
            // bad character resulting in the string having the good character as the first character
            filename = builder.ToString().Trim();

            // Throws when nothing valid remains, for example "<>" with an empty replacement.
            if (!IsValidFileName(filename))
                throw new ArgumentException();

            return filename;
        }


        /// <summary>
        /// Installs a mapping between extensions and MIME content types.
        /// </summary>
        /// <param name="keys">One or more file extensions, separated by white space.</param>
        /// <param name="value">A string describing a MIME content type.</param>
        private static void AddWellKnown(string keys, string value)
        {
            // Splits on single spaces. Empty pieces from doubled spaces are skipped, and duplicate
            // keys throw.
            foreach (string key in keys.Split(' '))
                if (key.Length > 0)
                    WELL_KNOWN.Add(key, value);
        }

        public static string GetMimeType(string path)
        {
            // Separators are illegal characters and get removed, leaving the extension:
            // "C:\d\a.txt" becomes "Cda.txt" and then ".txt". Input that cleans to nothing throws
            // ArgumentException.
            string ext = Path.GetExtension(MakeValidFileName(path));
            string type;

            // Table keys have no dot, but registry keys under HKEY_CLASSES_ROOT keep it.
            if (WELL_KNOWN.TryGetValue(ext.TrimStart('.'), out type))
                return type;
            type = DEFAULT_MIME_TYPE;

            try
            {
                // Any registry error, or a non-string "Content Type" value, falls back to the
                // default type.
                using (RegistryKey extension = Registry.ClassesRoot.OpenSubKey(ext))
                {
                    if (extension != null)
                        type = (string)extension.GetValue("Content Type", DEFAULT_MIME_TYPE);
                }
            }
            catch
            {
                type = DEFAULT_MIME_TYPE;
            }
            return type;
        }
    }
}
