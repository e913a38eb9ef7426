/*
 * Abstract base for a server-side view fetched over REST; subclasses supply the request inputs and
 * turn the response into a DataSet. LoadSchema must run first to fetch the schema and build the
 * default request. LoadData then selects the given columns, adds the subclass inputs and stores
 * the response, which ProcessData reads through Data.
 */
using System;
using BelnoRen;
using BelnoRen.Core;
using BelnoRen.Proto;
using BelnoRen.Rest;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;

namespace PelvaVio.Client.DataModel
{
	public abstract class RestViewObject
	{
		const string ViewPathPrefix = "/v2/view";
		const string SchemaPathSuffix = "_schema";
		
		RestConnection _conn;
		AbsolutePath _viewPath, _schemaPath;
		SchemaResponse.Types.Message _schema;
		ViewRequest.Builder _default;
		ViewResponse.Types.Message _data;

		protected abstract ViewRequest.Types.Input[] CreateInputs(string[] parameterList);
		public abstract DataSet ProcessData();

		protected RestViewObject(RestConnection conn, string viewName)
		{
			_conn = conn;
			// Both paths start from /v2/view with the view name appended, and the schema path
			// appends "_schema" to the view path.
			_viewPath = new AbsolutePath (ViewPathPrefix).Append (viewName);
			_schemaPath = _viewPath.Append (SchemaPathSuffix);
		}

		protected SchemaResponse.Types.Message Schema {
			get {
				if (_schema == null)
					throw new InvalidOperationException ();
				return _schema;
			}
		}
		
		protected ViewRequest.Builder DefaultRequest {
			get {
				if (_default == null)
					throw new InvalidOperationException ();
				// Returning a clone lets each LoadData add selects and inputs without changing the
				// stored default request.
				return _default.Clone();
			}
		}
		
		protected ViewResponse.Types.Message Data {
			get {
				if (_data == null)
					throw new InvalidOperationException ();
				return _data;
			}
		}
		
		public IEnumerable<string> ColumnNames {
			get {
				if (_schema == null)
					throw new InvalidOperationException ();
				// Select is deferred, so the names are produced when the caller enumerates.
				return Schema.ColumnsList.Select (c => c.Name);
			}
		}

		public void LoadSchema()
		{
			_schema = _conn.FetchSchema (_schemaPath);
			_default = GetDefaultRequest();
		}

		protected virtual ViewRequest.Builder GetDefaultRequest()
		{
			var request = new ViewRequest.Builder();
			return request;
		}
		
		public static void AddSelect (ViewRequest.Builder request, string name)
		{
			request.AddSelect (new Expr.Builder()
				.SetIdExpr (new IdExpr.Builder ()
					.SetName (name)));
		}

		public void LoadData(IList<string> columns, string[] parameterList)
		{
			// Clearing first makes Data throw if the fetch fails, instead of returning the
			// previous rows.
			_data = null;
			var req = DefaultRequest;
			foreach (string column in columns)
				AddSelect (req, column);
			req.AddRangeInput (CreateInputs(parameterList));
			_data = _conn.FetchView (_viewPath, req.Build());
		}
	}
}
