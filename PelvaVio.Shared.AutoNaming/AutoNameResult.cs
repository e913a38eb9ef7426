/*
 * Pairs the output variables of an auto-name evaluation with the internal variables they were
 * built from.
 */
namespace PelvaVio.Shared.AutoNaming
{
    public class AutoNameResult
    {
        public AutoNameResult(VariableCollection outVariables, VariableCollection internalVariables)
        {
            this.InternalVariables = internalVariables;
            this.OutVariables = outVariables;
        }

        public VariableCollection OutVariables { get; private set; }
        public VariableCollection InternalVariables { get; private set; }

        public override string ToString()
        {
            // Output variables come first, then internal ones, one line per variable.
            return this.OutVariables.ToString() + this.InternalVariables.ToString();
        }
    }
}
