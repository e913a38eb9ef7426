namespace PelvaVio.Core.Constants
{
    /// <summary>
    /// Fixed set of outcome values; the private constructor means the six static fields are the
    /// only instances that can exist.
    /// </summary>
    public class ActionSuccess
    {
        public static readonly ActionSuccess Success = new ActionSuccess(1, "Success");
        public static readonly ActionSuccess Failure = new ActionSuccess(2, "Failure");
        public static readonly ActionSuccess TrialEnded = new ActionSuccess(3, "Trial Ended");
        public static readonly ActionSuccess Suspended = new ActionSuccess(4, "Suspended");
        public static readonly ActionSuccess ClosedAccount = new ActionSuccess(5, "ClosedAccount");
        public static readonly ActionSuccess ClosedVault = new ActionSuccess(6, "ClosedVault");


        private readonly int _value;
        private readonly string _text;

        private ActionSuccess(int value, string text)
        {
            _value = value;
            _text = text;
        }

        public override bool Equals(object obj)
        {
            var a = obj as ActionSuccess;
            if (a == null)
            {
                return false;
            }
            // Equality uses only the integer code and ignores the text, and anything that is null
            // or not an ActionSuccess compares unequal.
            return _value == a._value;
        }

        public override int GetHashCode()
        {
            // The hash is the code itself, which stays consistent with Equals.
            return _value;
        }

        public override string ToString()
        {
            // Display text differs from field names in places: TrialEnded gives "Trial Ended".
            return _text;
        }
    }
}
