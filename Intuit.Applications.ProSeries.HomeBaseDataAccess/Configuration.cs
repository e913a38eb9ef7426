namespace Intuit.Applications.ProSeries.HomeBaseDataAccess
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface;

    /// <summary>
    /// Neither property is validated. Until set, each holds its type's default value.
    /// </summary>
    public class Configuration : IConfiguration
    {
        /// <summary>
        /// Gets or sets the tax year.
        /// </summary>
        public TaxYear TaxYear
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the tax product.
        /// </summary>
        public TaxProduct TaxProduct
        {
            get;
            set;
        }
    }
}
