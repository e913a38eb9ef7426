namespace PelvaVio.Core.Constants
{
    public static class Properties
    {
        public const string Tags = "Prop.Tags";
        public const string KeepForever = "Prop.Keep";

        // this is a BAD idea, to get a new array everytime
        public static string[] Items
        {
            get
            {
                // Returns a copy, so writes by callers never reach the shared array.
                return (string[]) _items.Clone();
            }
        }

        private static readonly string[] _items =
        {
            Tags,
        };
    }
}
