// The client tests drive the integration's internal joins (sign-in context, upload manager) directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PelvaVio.Client.Tests")]
