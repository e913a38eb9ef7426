/*
 * Holds wizard names as string constants, with GettingStarted as its only one.
 */
namespace PelvaVio.Core.Constants
{
    public class Wizards
    {
        public const string GettingStarted = "GettingStarted";
    }
}
