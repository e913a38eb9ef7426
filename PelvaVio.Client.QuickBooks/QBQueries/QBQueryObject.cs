using System.Collections.Generic;
using Interop.QBFC7;
using PelvaVio.Client.QuickBooks.Interfaces;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// Base of the report queries: asks QuickBooks for the details of one list or transaction type
    /// (objectType, optionally narrowed to objectID) and hands the first response to the subclass,
    /// which turns each returned object into one report line, fixed-width text or CSV.
    /// </summary>
    public abstract class QBQueryObject
    {
        /// <summary>
        /// Shared by all queries: true writes CSV lines (QBReportRowHeaderFormat), false fixed-width text.
        /// </summary>
        protected static bool _isCSV;

        protected IResponse response;

        private readonly IQBDataAccess _dataAccess;
        /// <summary>
        /// The QuickBooks type the query asks for; a subclass may swap it in its constructor.
        /// </summary>
        protected string qbObjectType;
        private readonly string _objectID;

        protected QBQueryObject(IQBDataAccess dataAccess, string objectType, string objectID)
        {
            _dataAccess = dataAccess;
            qbObjectType = objectType;
            _objectID = objectID;
        }

        public static bool IsCSV
        {
            get { return _isCSV; }
            set { _isCSV = value; }
        }

        public string ObjectType
        {
            get { return qbObjectType; }
        }

        /// <summary>
        /// Sends the query (within the date range, when given) and prepares the subclass to read the
        /// response. A response without detail (nothing of that type) gives no elements.
        /// </summary>
        public void Execute(SVQBDateTimeInfo dateTimeInfo)
        {
            IMsgSetResponse set = dateTimeInfo == null
                ? _dataAccess.GetDetails(_objectID, qbObjectType)
                : _dataAccess.GetDetails(_objectID, qbObjectType, dateTimeInfo);
            response = set != null && set.ResponseList.Count > 0 ? set.ResponseList.GetAt(0) : null;
            if (response != null && response.Detail != null)
                InitQuery();
        }

        /// <summary>
        /// The number of returned objects; zero before Execute or when nothing came back.
        /// </summary>
        public int Count
        {
            get { return response != null && response.Detail != null ? GetCount() : 0; }
        }

        /// <summary>
        /// All elements of the response, in QuickBooks' order.
        /// </summary>
        public IList<QBQueryElement> GetElements()
        {
            var elements = new List<QBQueryElement>();
            int count = Count;
            for (int i = 0; i < count; i++)
                elements.Add(GetElementAt(i));
            return elements;
        }

        protected abstract void InitQuery();
        protected abstract int GetCount();
        public abstract string GetQueryTypeDescription();

        public virtual string GetQueryReportHeader()
        {
            return GetQueryTypeDescription();
        }

        public abstract QBQueryElement GetElementAt(int i);

        /// <summary>
        /// Quotes a CSV field, doubling the quotes inside it; null gives an empty quoted field.
        /// </summary>
        public static string Escape(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}
