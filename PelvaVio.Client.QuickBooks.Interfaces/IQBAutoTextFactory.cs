using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.QuickBooks.Interfaces
{
    /// <summary>
    /// Provides the Standard Variables for QuickBooks Auto Text Expressions
    /// </summary>
    public interface IQBAutoTextFactory : IAutoTextApplication
    {
        /// <summary>
        /// Queries QuickBooks for the Standard Variable values used for the Auto Text Pattern expression
        /// </summary>
        /// <param name="ctx">The IApplicationContext initiating the Auto Text Pattern expression</param>
        /// <param name="transactionType">The Transaction Type</param>
        /// <param name="transactionDetails">The Transaction Details</param>
        /// <returns>The standard variable values for the Auto Text Pattern expression.  Returns empty collection if unable to generate the standard variables.</returns>
        StandardVariableCollection GetStandardVariables(IApplicationContext ctx, string transactionType,
                                                        string transactionDetails);

        /// <summary>
        /// Returns an empty StandardVariableCollection if unable to generate the Standard Variables
        /// </summary>
        StandardVariableCollection EmptyCollection { get; }
    }
}
