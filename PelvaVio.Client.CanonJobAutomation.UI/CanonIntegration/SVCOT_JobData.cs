/*
 * Holds the settings for one scan job as a plain mutable object: general scan options, output file
 * naming and save location, per-format output options and two identifier strings. The constructor
 * gives most properties a starting value, so a new instance can be used before callers override
 * individual settings. Nothing here validates or links the values, so a PDF option on a non-PDF
 * job is simply kept.
 */
namespace PelvaVio.Client.CanonJobAutomation.UI.CanonIntegration
{
    /// <summary>
    /// contains the data structure for a spervisor Canon-One job
    /// </summary>
    public class SVCOT_JobData
    {
        #region properties

        #region  Job General Info
        public string ScannerName { get; set; }
      
        public string JobTitle { get; set; }
      
        public SVCOT_Color_Mode Color_Mode { get; set; }
      
        public SVCOT_Page_Size Page_Size { get; set; }
     
        public SVCOT_DPI_Settings  DPI { get; set; }
     
        public SVCOT_Scanning_Side Scanning_Side { get; set; }
     
        public bool Deskew { get; set; }
     
        public bool Text_Orientation { get; set; }
     
        public bool Continue_Scanning { get; set; }

        public bool Fullauto_Scanning { get; set; }
        #endregion
        #region Scan to folder info
        public string SC_FileName { get; set; }
      
        public bool SC_AddDay { get; set; }
      
        public SVCOT_AddDay_Rule SC_AddDayRule { get; set; }
      
        public bool SC_AddCounter { get; set; }
      
        /// <summary>
        /// Unsigned, so negative values cannot be stored; the constructor's defaults are 2 and 1.
        /// </summary>
        public uint SC_AddCounterNumber { get; set; }
      
        public uint SC_AddStartNumber { get; set; }
      
        public SVCOT_Save_Folder_Location Save_Folder { get; set; }
     
        public string Save_Path { get; set; }
      
        public SVCOT_FileType Filetype { get; set; }
      
        public bool PDF_Multipages { get; set; }
     
        public uint PDF_PageNumber { get; set; }
      
        /// <summary>
        /// These are raw numbers with no enum or range check here, so whatever a caller sets is
        /// kept as is.
        /// </summary>
        public uint PDF_Comp_Mode { get; set; }
      
        public uint PDF_Comp_Rate { get; set; }
      
        public bool TIFF_Multipages { get; set; }
      
        public uint TIFF_PageNumber { get; set; }
      
        public uint JPEG_Comp_Rate { get; set; }
     
        public uint TIFF_Comp_Rate { get; set; }
    
        public bool Tiff_Comp { get; set; }
      
        public bool PDF_Add_OCR { get; set; }
      
        public bool PPTX_Add_OCR { get; set; }
     
        public uint PDF_OCR_Lang { get; set; }
     
        public uint PPTX_OCR_Lang { get; set; }
     
        /// <summary>
        /// Not assigned in the constructor, so it starts false, the bool default.
        /// </summary>
        public bool PDF_PDFA { get; set; }
        #endregion

        #region Canon One identifiers
        /// <summary>
        /// Neither identifier is set by the constructor, so both stay null until assigned, unlike
        /// the other strings, which start empty.
        /// </summary>
        public string PluginGUID { get; set; }

        public string JobGUID { get; set; }
        #endregion

        #region Historical/Audit related settings

        public bool KeepScannedImage { get; set; }

        #endregion

        #endregion

    
        /// <summary>
        /// Constructor for an instance of the SVCOT_JobData class
        /// </summary>
        public SVCOT_JobData()
        {
            // String settings start empty, so reading ScannerName, JobTitle, SC_FileName or
            // Save_Path on a fresh instance gives no null.
            this.ScannerName = string.Empty;
            this.JobTitle = string.Empty;
            this.Color_Mode = SVCOT_Color_Mode.Color;
            this.Page_Size = SVCOT_Page_Size.Auto;
            this.DPI = SVCOT_DPI_Settings.D200;
            this.Scanning_Side = SVCOT_Scanning_Side.SkipPage;
            this.Deskew = true;
            this.Text_Orientation = false;
            this.Continue_Scanning = false;
            this.Fullauto_Scanning = true;
            this.SC_FileName = string.Empty;
            this.SC_AddDay = true;
            this.SC_AddDayRule = SVCOT_AddDay_Rule.MMDDYY;
            this.SC_AddCounter = false;
            // The counter values are filled in even though SC_AddCounter is false, so turning the
            // counter on later already finds 2 and 1.
            this.SC_AddCounterNumber = 2;
            this.SC_AddStartNumber = 1;
            this.Save_Folder = SVCOT_Save_Folder_Location.Pictures;
            this.Save_Path = string.Empty;
            this.Filetype = SVCOT_FileType.PDF;
            // The PDF and TIFF groups both get defaults while Filetype is PDF, so switching file
            // type needs no further setup.
            this.PDF_Multipages = true;
            this.PDF_PageNumber = 1;
            this.PDF_Comp_Mode = 0;
            this.PDF_Comp_Rate = 75;
            this.PDF_Add_OCR = true;
            this.PDF_OCR_Lang = 1;
            this.TIFF_Multipages = true;
            this.TIFF_PageNumber = 1;
            this.Tiff_Comp = true;
            this.TIFF_Comp_Rate = 75;
            this.JPEG_Comp_Rate = 75;
            this.PPTX_Add_OCR = true;
            this.PPTX_OCR_Lang = 1;
            this.KeepScannedImage = true;
        }


  
    }
}
