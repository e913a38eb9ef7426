namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// The ProSeries product whose HomeBase is read. Fiduciary is ProSeries Professional,
    /// Corporate is ProSeries Basic (the names its callers use).
    /// </summary>
    public enum TaxProduct
    {
        Fiduciary,
        Corporate
    }

    public enum TaxYear
    {
        Year2013 = 2013,
        Year2014 = 2014,
        Year2015 = 2015,
        Year2016 = 2016,
        Year2017 = 2017
    }

    /// <summary>
    /// The return type of a HomeBase client. Values match Core.TaxType; the F-names are the other
    /// names the integration layer uses for the same members, in the same order.
    /// </summary>
    public enum ReturnType
    {
        All = -1,
        Individual = 0,
        Partnership = 1,
        Corporate = 2,
        SCorporate = 3,
        Fiduciary = 4,
        Exempt = 5,
        Estate = 6,
        Gift = 7,
        NonResident = 9,
        Organizer = 10,

        NA = All,
        F709 = Individual,
        F706 = Partnership,
        F7213 = Corporate,
        F7216 = SCorporate,
        F990 = Fiduciary,
        F990PF = Exempt,
        F990T = Estate,
        F1041 = Gift,
        F1041QFT = NonResident,
        F1120 = Organizer
    }

    public interface IConfiguration
    {
        TaxYear TaxYear { get; set; }

        TaxProduct TaxProduct { get; set; }
    }

    public interface IClient
    {
        string ClientId { get; }
        string ClientUniqueId { get; }
        string DisplayName { get; }
        ReturnType ReturnType { get; }
        string HomePhone { get; }
        string FaxNumber { get; }
        string TaxPayerEmail { get; }
        string SpouseEmail { get; }
        string SpouseWorkPhone { get; }
        string SpouseCellPhone { get; }
        string TaxId { get; }
        string TaxPayerCellPhone { get; }
        string TaxPayerWorkPhone { get; }
    }

    public interface IOlacFirmInfo
    {
        string CustomerNumber { get; }

        string FirmName { get; }
    }

    public interface IHomeBase
    {
        IList<IClient> GetClients(ReturnType returnType);

        IList<IClient> GetClientsWithPrompt(ReturnType returnType, IWin32Window owner);

        IClient GetClientByClientId(ReturnType returnType, string clientId);

        bool IsProSeriesInstalled();

        IOlacFirmInfo OlacFirmInfo { get; }
    }
}
