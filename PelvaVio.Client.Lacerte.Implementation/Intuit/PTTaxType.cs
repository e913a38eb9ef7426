namespace PelvaVio.Client.Intuit.Interfaces
{
    /// <summary>
    /// The tax types as the tax programs name them (the member names of the SDK's PTTaxType, as
    /// they come in the print metadata and the client records).
    /// </summary>
    public static class PTTaxType
    {
        public const string Individual = "Individual";
        public const string Partnership = "Partnership";
        public const string Corporate = "Corporate";
        public const string SCorporate = "SCorporate";
        public const string Fiduciary = "Fiduciary";
        public const string Exempt = "Exempt";
        public const string Estate = "Estate";
        public const string Gift = "Gift";
        public const string Benefit = "Benefit";
    }
}
