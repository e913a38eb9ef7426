/*
 * Creates a CsvContext bound to the given CsvConnection.
 */
using System.Linq.Expressions;
using PelvaVio.Core.Services;
using BelnoRen.Exceptions;

namespace PelvaVio.Client.Import.Implementation.CsvImport
{
	public class CsvContextFactory
	{
		public static CsvContext CreateContext(CsvConnection connection)
		{
			return new CsvContext(connection);
		}
	}
}
