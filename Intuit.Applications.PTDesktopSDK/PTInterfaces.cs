namespace Intuit.Applications.PTDesktopSDK
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    
#if PTCLIENTDATAACCESS_REPEAT // repeat of PTClientDataAccess.cs, built from there
    public class PTClientDataAccess : Interface.IPTClientDataAccess
    {
        public bool ClientAccessGranted { get; set; }
    }
#endif

    [ComVisible(true)]
    [Guid("F859B1C1-61B1-44F8-A04A-474D2D0DACA8")]
    public enum PTTaxType
    {
        [Description("Individual Tax Returns")]
        Individual = 0,
        [Description("Partnership Tax Returns")]
        Partnership = 1,
        [Description("C Corporation Tax Returns")]
        Corporate = 2,
        [Description("S Corporation Tax Returns")]
        SCorporate = 3,
        [Description("Fiduciary Tax Returns")]
        Fiduciary = 4,
        [Description("Exempt Organization Tax Returns")]
        Exempt = 5,
        [Description("Estate Tax Returns")]
        Estate = 6,
        [Description("Gift Tax Returns")]
        Gift = 7,
        [Description("Employee Benefit Tax Returns")]
        Benefit = 8,
        [Description("Non-Resident Alien Returns")]
        NonResident = 9,
        [Description("1041/8873 Tax Returns")]
        Organizer = 10
    }

    [ComVisible(true)]
    [Guid("1C4839B1-1860-4372-AA25-55479B97F07B")]
    public enum PTProductType
    {
        [Description("Unknown")]
        Undefined = 0,
        /// <summary>
        /// Lacerte 2013 Tax Year, Form year 2012
        /// </summary>
        [Description("Lacerte 2013")]
        Lacerte2013 = 1,
        [Description("Professional 2013")]
        ProSeries2013 = 2,
        [Description("Basic 2013")]
        ProSeriesBasic2013 = 3,
        [Description("Professional 2014")]
        ProSeries2014 = 4,
        [Description("Lacerte 2014")]
        Lacerte2014 = 5,

        [Description("Professional 2015")]
        ProSeries2015 = 6,
        [Description("Lacerte 2015")]
        Lacerte2015 = 7,

        [Description("Professional 2016")]
        ProSeries2016 = 8,
        [Description("Lacerte 2016")]
        Lacerte2016 = 9,
        [Description("Lacerte 2017")]
        Lacerte2017 = 10,//Note: needed to be added at the end of the enum list to be supported by the other older products
        [Description("Professional 2017")]
        ProSeries2017 = 11,
    }
}
