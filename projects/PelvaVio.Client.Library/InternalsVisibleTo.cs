// The client tests reach the data model's internal navigation (RestConnection, node constructors); the scanner
// process (048) drives 046's internal TWAIN classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PelvaVio.Client.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PelvaVio.Client.Scanner.Process")]
