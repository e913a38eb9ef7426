// The client tests reach the data model's internal navigation (RestConnection, node constructors).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PelvaVio.Client.Tests")]
