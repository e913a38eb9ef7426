/*
 * COM-visible enum of tax products by year, with Undefined at 0. The trailing names are aliases
 * that share values, so FIEF equals ProSeries2013, which is 2. Only ProSeries values get aliases,
 * so every Lacerte value keeps a single name.
 */
using System;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    [Guid("1FD08765-949D-4F89-BE18-19D163D2AF64")]
    [ComVisible(true)]
    public enum ProductType
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined,
        Lacerte2013,
        ProSeries2013,
        ProSeriesBasic2013,
        ProSeries2014,
        Lacerte2014,
        ProSeries2015,
        Lacerte2015,
        ProSeries2016,
        Lacerte2016,
        Lacerte2017,
        ProSeries2017,
        // Other names the ProSeries integration uses for the ProSeries products.
        FIEF = ProSeries2013,
        FPART = ProSeriesBasic2013,
        FCORP = ProSeries2014,
        FFID = ProSeries2015,
        FPYMT = ProSeries2016,
        FNP = ProSeries2017
    }
}
