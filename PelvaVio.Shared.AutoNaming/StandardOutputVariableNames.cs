/*
 * Names of the output variables in each auto-name result.
 */
namespace PelvaVio.Shared.AutoNaming
{
    public static class StandardOutputVariableNames
    {
        public const string Description = "Description";
        public const string Name = "Name";
        public const string WindowTitle = "WindowTitle";
    }
}
