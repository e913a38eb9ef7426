namespace PelvaVio.Core.Constants
{
    /// <summary>
    /// Prices here are decimal constants; the desktop price must stay in step with the plugin's
    /// default.
    /// </summary>
    public static class Prices
    {
        /// <summary>
        /// if you update this, make sure you update DefaultPrice in plugin
        /// </summary>
        public const decimal DesktopPrice = 10M;
        public const decimal ResellerPlan1Price = 15M;
        public const decimal ResellerPlan2Price = 30M;
        public const decimal ResellerPlan3Price = 75M;
    }
}
