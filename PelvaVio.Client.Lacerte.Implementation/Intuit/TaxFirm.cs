namespace PelvaVio.Client.Intuit.Interfaces
{
    /// <summary>
    /// The firm a tax program is registered to.
    /// </summary>
    public class TaxFirm
    {
        public string FirmID { get; set; }

        public string FirmName { get; set; }
    }
}
