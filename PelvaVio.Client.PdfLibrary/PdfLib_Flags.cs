using System;

namespace PelvaVio.Client.PdfLibrary
{
    /// <summary>
    /// Bit values are passed to the engine, so each must match its native counterpart; 0x10 and the
    /// bits between 0x40 and 0x10000 are not used here.
    /// </summary>
    [FlagsAttribute]
    public enum FontStyle
    {
        Normal = 0x00000,
        FixedPitch = 0x00001,
        Serif = 0x00002,
        Symbolic = 0x00004,
        Script = 0x00008,
        NonSymbolic = 0x00020,
        Italic = 0x00040,
        Allcap = 0x10000,
        Smallcap = 0x20000,
        Bold = 0x40000
    }

    /// <summary>
    /// Specifies the rotation direction of a page.
    /// </summary>
    public enum Rotation
    {
        /// <summary>
        /// Normal
        /// </summary>
        None = 0,
        /// <summary>
        /// 90 degrees clock wise
        /// </summary>
        Degree90 = 1,
        /// <summary>
        /// 180 degrees clock wise
        /// </summary>
        Degree180 = 2,
        /// <summary>
        /// 270 degrees clock wise
        /// </summary>
        Degree270 = 3,
    }

    /// <summary>
    /// Specifies the types of the 14 standard fonts.
    /// </summary>
    public enum StandardFont
    {
        /// <summary>
        /// Numbers are the engine's indexes for the 14 standard fonts, grouped four per family as
        /// regular, bold, bold italic, italic, then Symbol and ZapfDingbats.
        /// </summary>
        COURIER = 0,
        COURIER_B = 1,
        COURIER_BI = 2,
        COURIER_I = 3,
        HELVETICA = 4,
        HELVETICA_B = 5,
        HELVETICA_BI = 6,
        HELVETICA_I = 7,
        TIMES = 8,
        TIMES_B = 9,
        TIMES_BI = 10,
        TIMES_I = 11,
        SYMBOL = 12,
        ZAPFDINGBATS = 13,
        TimesRoman = TIMES,
    }

    /// <summary>
    /// Values follow declaration order from All = 0, so inserting a member shifts every later
    /// value.
    /// </summary>
    internal enum PageObjectFilter
    {
        All,
        Text,
        Path,
        Image,
        Shading,
        FormXObject
    }
    /// <summary>
    /// Annotation subtypes. Member names are the PDF /Subtype names: they are parsed from and sent to
    /// the engine as strings. Unknown (0) is what an unrecognised subtype reads as.
    /// </summary>
    public enum PdfAnnotationType
    {
        Unknown = 0,
        Text,
        Link,
        FreeText,
        Line,
        Square,
        Circle,
        Polygon,
        PolyLine,
        Highlight,
        Underline,
        Squiggly,
        StrikeOut,
        Stamp,
        Caret,
        Ink,
        Popup,
        FileAttachment,
        Sound,
        Movie,
        Widget,
        Screen,
        PrinterMark,
        TrapNet,
        Watermark,
        Redact,
    }

    /// <summary>
    /// Line ending styles; member names are the PDF line ending names passed to the engine.
    /// </summary>
    public enum LineEndingStyles
    {
        None,
        Square,
        Circle,
        Diamond,
        OpenArrow,
        ClosedArrow,
        Butt,
        ROpenArrow,
        RClosedArrow,
        Slash,
    }

    /// <summary>
    /// Annotation flags (PDF /F entry bits).
    /// </summary>
    [FlagsAttribute]
    public enum PdfAnnotationFlag
    {
        None = 0,
        Invisible = 1,
        Hidden = 2,
        Print = 4,
        NoZoom = 8,
        NoRotate = 16,
        NoView = 32,
        ReadOnly = 64,
        Locked = 128,
        ToggleNoView = 256,
        LockedContents = 512,
    }

    /// <summary>
    /// Text rendering mode (PDF Tr operator, 0 to 7).
    /// </summary>
    public enum TextMode
    {
        Fill = 0,
        Stroke = 1,
        FillStroke = 2,
        Invisible = 3,
        FillClip = 4,
        StrokeClip = 5,
        FillStrokeClip = 6,
        Clip = 7,
    }
}
