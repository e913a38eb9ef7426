/*
 * Holds the settings for one TWAIN scanner as typed properties over the keyed store of the
 * ScannerSettings base class. Each getter reads through the base indexer with a string key and a
 * second value, and each setter writes by key alone. Booleans, strings and ints are stored as they
 * are, and enum values are stored as their int codes and cast back on read. Brightness and
 * Contrast are stored as integer thousandths. The (int, string) constructor writes a full starting
 * profile, while the other two constructors leave every value to the base class.
 */
namespace PelvaVio.Client.Scanner.Implementation
{
    using PelvaVio.Client.Scanner.Interfaces;
    using Vintasoft.Twain;
    using PixelType = Vintasoft.Twain.PixelType;

    /// <summary>
    /// Contains TWAIN scanner settings.
    /// </summary>
    public class TwainScannerSettings
        : ScannerSettings
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TwainScannerSettings" /> class.
        /// </summary>
        public TwainScannerSettings()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwainScannerSettings" /> class.
        /// </summary>
        /// <param name="ix">
        /// The scanner's index.
        /// </param>
        /// <param name="name">
        /// The scanner's name.
        /// </param>
        public TwainScannerSettings(int ix, string name)
        {
            // Only this constructor writes values. The parameterless one does nothing, and the one
            // taking ScannerSettings hands it to the base constructor, so their getters return
            // whatever the base indexer gives for each key.
            ScannerIndex = ix;
            ScannerName = name;

            // Several of these starting values differ from the second indexer arguments in the
            // getters. DuplexEnabled and FeederEnabled read with false, and Resolution reads with
            // -1, so instances built by the other constructors may report different values.
            // Brightness, Contrast, IsLoggingEnabled and LogFilePath are not set here.
            AutoBright = true;
            AutoCleanBuffer = true;
            AutoFeed = true;
            DisableAfterAcquire = true;
            DuplexEnabled = true;
            FeederEnabled = true;
            // The enum assignments go through the setters below, so each is stored as its int
            // code.
            FileFormat = FileFormat.Tiff;
            PageSize = PageSize.None;
            PixelFlavor = PixelFlavor.Chocolate;
            PixelType = PixelType.Gray;
            // The value is stored as given, with no range check.
            Resolution = 100;
            ShowIndicators = false;
            ShowUI = false;
            InvertBlackAndWhite = false;
            TransferMode = TransferMode.Native;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwainScannerSettings" /> class.
        /// </summary>
        /// <param name="settings">
        /// Base scanner settings.
        /// </param>
        public TwainScannerSettings(ScannerSettings settings) : base(settings)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets scanner index.
        /// </summary>
        /// <value>
        /// The scanner's index.
        /// </value>
        public int ScannerIndex
        {
            get
            {
                // The constructor taking an index writes ix under this key, so the -1 passed here
                // matters only for instances built by the other constructors.
                return this["ScannerIndex", -1];
            }

            set
            {
                this["ScannerIndex"] = value;
            }
        }

        /// <summary>
        /// Gets the name of the scanner.
        /// </summary>
        /// <value>
        /// The name of the scanner.
        /// </value>
        public string ScannerName
        {
            get
            {
                return this["ScannerName", string.Empty];
            }

            set
            {
                this["ScannerName"] = value;
            }
        }

        public bool AutoBright
        {
            get
            {
                return this["AutoBright", true];
            }

            set
            {
                this["AutoBright"] = value;
            }
        }

        public bool AutoCleanBuffer
        {
            get
            {
                return this["AutoCleanBuffer", true];
            }

            set
            {
                this["AutoCleanBuffer"] = value;
            }
        }

        public bool AutoFeed
        {
            get
            {
                return this["AutoFeed", true];
            }

            set
            {
                this["AutoFeed"] = value;
            }
        }

        public float Brightness
        {
            get
            {
                // The value is stored as integer thousandths. A stored 250 reads back as 250 /
                // 1000f = 0.25.
                return this["Brightness", 0] / 1000f;
            }

            set
            {
                // Multiplying in double and then casting truncates toward zero, so digits past the
                // third decimal are dropped. For example, 0.0015 becomes (int)1.5 = 1 and reads
                // back as 0.001, and -0.0015 becomes -1.
                this["Brightness"] = (int)(value * 1000d);
            }
        }

        public float Contrast
        {
            get
            {
                return this["Contrast", 0] / 1000f;
            }

            set
            {
                // This uses the same thousandths encoding as Brightness, so setting 1.2345 stores
                // 1234, which reads back as 1.234.
                this["Contrast"] = (int)(value * 1000d);
            }
        }

        public bool DisableAfterAcquire
        {
            get
            {
                return this["DisableAfterAcquire", true];
            }

            set
            {
                this["DisableAfterAcquire"] = value;
            }
        }

        public bool DuplexEnabled
        {
            get
            {
                // The read passes false, while the (int, string) constructor writes true under
                // this key.
                return this["DuplexEnabled", false];
            }

            set
            {
                this["DuplexEnabled"] = value;
            }
        }

        public bool FeederEnabled
        {
            get
            {
                return this["FeederEnabled", false];
            }

            set
            {
                this["FeederEnabled"] = value;
            }
        }

        public FileFormat FileFormat
        {
            get
            {
                // The stored int is cast straight back to the enum. C# allows that cast for any
                // int, so a code with no named member comes back as that number instead of
                // failing.
                return (FileFormat)this["FileFormat", 0];
            }

            set
            {
                this["FileFormat"] = (int)value;
            }
        }

        public bool IsLoggingEnabled
        {
            get
            {
                // No constructor in this class writes this key, so the value comes from the base
                // store or the true passed here.
                return this["IsLoggingEnabled", true];
            }

            set
            {
                this["IsLoggingEnabled"] = value;
            }
        }

        public string LogFilePath
        {
            get
            {
                // Like IsLoggingEnabled, no constructor in this class writes this key.
                return this["LogFilePath", string.Empty];
            }

            set
            {
                this["LogFilePath"] = value;
            }
        }

        public PageSize PageSize
        {
            get
            {
                return (PageSize)this["PageSize", 0];
            }

            set
            {
                // This uses the same int encoding as FileFormat, PixelFlavor, PixelType and
                // TransferMode.
                this["PageSize"] = (int)value;
            }
        }

        public PixelFlavor PixelFlavor
        {
            get
            {
                return (PixelFlavor)this["PixelFlavor", 0];
            }

            set
            {
                this["PixelFlavor"] = (int)value;
            }
        }

        public PixelType PixelType
        {
            get
            {
                return (PixelType)this["PixelType", 0];
            }

            set
            {
                this["PixelType"] = (int)value;
            }
        }

        public int Resolution
        {
            get
            {
                // The read passes -1, while the (int, string) constructor stores 100.
                return this["Resolution", -1];
            }

            set
            {
                this["Resolution"] = value;
            }
        }

        public bool ShowIndicators
        {
            get
            {
                return this["ShowIndicators", false];
            }

            set
            {
                this["ShowIndicators"] = value;
            }
        }

        public bool ShowUI
        {
            get
            {
                return this["ShowUI", false];
            }

            set
            {
                this["ShowUI"] = value;
            }
        }

        public bool InvertBlackAndWhite
        {
            get
            {
                return this["InvertBlackAndWhite", false];
            }

            set
            {
                this["InvertBlackAndWhite"] = value;
            }
        }

        public TransferMode TransferMode
        {
            get
            {
                // The (int, string) constructor stores TransferMode.Native here, by way of the
                // int-casting setter below.
                return (TransferMode)this["TransferMode", 0];
            }

            set
            {
                this["TransferMode"] = (int)value;
            }
        }
        #endregion
    }
}
