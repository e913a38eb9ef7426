/*
 * Drives a RestViewObject through one load cycle. The constructor opens a REST connection, builds
 * the view through the given factory and loads its schema at once. LoadData then fetches rows and
 * hands the processed DataSet to the BindData callback.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BelnoRen;
using BelnoRen.Core;
using BelnoRen.Rest;

namespace PelvaVio.Client.DataModel.Controllers
{
	public class RestViewController
	{
		public delegate RestViewObject RestViewObjectFactory (RestConnection conn);
		public delegate IList<string> SelectColumnsHandler (IList<string> defaultColumns);
		public delegate void BindDataHandler (DataSet dataSet);

		private readonly RestConnection _conn;
		private readonly RestViewObject _viewObject;

		public RestViewController (RestViewObjectFactory factory)
		{
			// If the HTTP service can't be obtained from ServiceManager, a parameterless
			// RestConnection is used instead.
			try { _conn = new RestConnection (ServiceManager.Get<IHttpRestService>()); } catch { _conn = new RestConnection(); }
            _viewObject = factory (_conn);
			_viewObject.LoadSchema();
		}
		
		public SelectColumnsHandler SelectColumns { get; set; }
		public BindDataHandler BindData { get; set; }
		
		public void LoadData(params string[] list)
		{
			// ToList takes a snapshot of the schema's column names, and SelectColumns can filter
			// or reorder that list before the fetch.
			IList<string> columns = _viewObject.ColumnNames.ToList<string>();
			if (SelectColumns != null)
				columns = SelectColumns (columns);
			_viewObject.LoadData (columns, list);
			if (BindData != null)
				BindData (_viewObject.ProcessData());
		}
	}
}
