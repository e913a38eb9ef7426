using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Application
{
	/// <summary>
	/// The root of the server's application nodes. Like AccountingRoot it is built without a
	/// request; its children are fetched when enumerated.
	/// </summary>
	public class ApplicationRoot : RestObject
	{
		public static readonly AbsolutePath RootPath = new AbsolutePath("/nodes/app");

		internal ApplicationRoot(RestConnection conn) :
			base(conn, new NodeResponse.Types.Message.Builder { Uri = RootPath.ToString() }.BuildPartial())
		{ }
	}
}
