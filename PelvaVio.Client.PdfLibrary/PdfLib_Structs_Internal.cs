using System;

namespace PelvaVio.Client.PdfLibrary
{
    /// <summary>
    /// An enumeration of border styles for annotations.
    /// </summary>
    public enum PdfBorderStyle
    {
        /// <summary>
        /// A solid box.
        /// </summary>
        Solid = 0,

        /// <summary>
        /// Dashed-border box.
        /// </summary>
        Dashed = 1,

        /// <summary>
        /// Only its underline is drawn.
        /// </summary>
        Underline = 2,

        /// <summary>
        /// Raised appearance.
        /// </summary>
        Beveled = 3,

        /// <summary>
        /// Recessed.
        /// </summary>
        Inset = 4,

        /// <summary>
        /// Cloudy border(no border color)
        /// </summary>
        Cloudy = 5, 
        
    }

    /// <summary>
    /// Represents a border style.
    /// </summary>
    internal struct PdfAnnotationBorder
    {
        /// <summary>
        /// Width of the border. Must be >= 0.
        /// </summary>
        public float borderWidth;

        /// <summary>
        /// The border style type.
        /// </summary>
        public PdfBorderStyle borderStyle;

        /// <summary>
        /// Cloudy intensity, only applicable when <see cref="borderStyle"/> is <see cref="PdfBorderStyle.Cloudy"/>
        /// </summary>
        public float cloudIntensity;

        /// <summary>
        /// Dash phase. Only applicable when <see cref="borderStyle"/> is <see cref="PdfBorderStyle.Dashed"/>
        /// </summary>
        public float dashPhase;

        /// <summary>
        /// Dashes count.
        /// </summary>
        public int dashCount;

        /// <summary>
        /// 1st dash count.
        /// </summary>
        public float dashPattern_1;

        /// <summary>
        /// 2st dash count.
        /// </summary>
        public float dashPattern_2;

        /// <summary>
        /// 3st dash count.
        /// </summary>
        public float dashPattern_3;

        /// <summary>
        /// 4st dash count.
        /// </summary>
        public float dashPattern_4;

        /// <summary>
        /// 5st dash count.
        /// </summary>
        public float dashPattern_5;

        /// <summary>
        /// 6st dash count.
        /// </summary>
        public float dashPattern_6;

        /// <summary>
        /// 7st dash count.
        /// </summary>
        public float dashPattern_7;

        /// <summary>
        /// 8st dash count.
        /// </summary>
        public float dashPattern_8;

        /// <summary>
        /// 9st dash count.
        /// </summary>
        public float dashPattern_9;

        /// <summary>
        /// 10st dash count.
        /// </summary>
        public float dashPattern_10;

        /// <summary>
        /// 11st dash count.
        /// </summary>
        public float dashPattern_11;

        /// <summary>
        /// 12st dash count.
        /// </summary>
        public float dashPattern_12;

        /// <summary>
        /// 13st dash count.
        /// </summary>
        public float dashPattern_13;

        /// <summary>
        /// 14st dash count.
        /// </summary>
        public float dashPattern_14;

        /// <summary>
        /// 15st dash count.
        /// </summary>
        public float dashPattern_15;

        /// <summary>
        /// 16st dash count.
        /// </summary>
        public float dashPattern_16;
    }

    /// <summary>
    /// Default appearance used to generate visual effect of an annotation.
    /// </summary>
    internal struct PdfDefaultAppearance
    {
        /// <summary>
        /// Bits for flags; each one marks which of font, text color and text matrix the engine
        /// should read from this struct.
        /// </summary>
        internal const int FLAG_FONT = 0x01;
        internal const int FLAG_TEXTCOLOR = 0x02;
        internal const int FLAG_TEXTMATRIX = 0x04;

        internal int flags;
        /// <summary>
        /// Keeps the layout the engine expects before the font pointer; it is never set here.
        /// </summary>
        private int reserved;

        internal IntPtr font;

        internal float fontSize;

        internal FSColor textColor;

        /// <summary>
        /// The same six factors as TransformMatrix, laid out inline; they take effect only when
        /// FLAG_TEXTMATRIX is set.
        /// </summary>
        internal float TextMatrix_a;
        internal float TextMatrix_b;
        internal float TextMatrix_c;
        internal float TextMatrix_d;
        internal float TextMatrix_e;
        internal float TextMatrix_f;
    }
}
