/*
 * Lists QuickBooks to-do items as report rows showing reminder date/time and notes. Elements are
 * keyed by ListID rather than a transaction ID. InitQuery casts the inherited response detail into
 * retList for GetCount and GetElementAt, so it must run first. GetDescription wraps all its
 * reading and formatting in a catch, so a failing item yields an error line in place of its row
 * instead of ending the report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using Interop.QBFC7;
using static PelvaVio.Client.QuickBooks.Resources;
using System.Windows.Forms;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the To Do List Query it handles querying quickbooks for To Do Lists and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBToDoQuery : QBQueryObject
    {
        /// <summary>
        /// The header left-aligns both labels. The data row right-aligns the reminder in 25
        /// characters using its default DateTime text, so the time of day is included, and
        /// left-aligns the notes in 70.
        /// </summary>
        private const string sectionHeaderFormatString = "{0,-25}   {1,-70}";
        private const string sectionDataFormatString = "{0,25}   {1,-70}";
        /// <summary>
        /// Notes longer than 67 characters keep their first 67 plus "...", giving 70, the width of
        /// the notes column.
        /// </summary>
        private const int nameMaxLength = 70;

        /// <summary>
        /// Null until InitQuery casts the response detail into it.
        /// </summary>
        IToDoRetList retList;


        public QBToDoQuery(IQBDataAccess dataAccess, string objectType, string objectID) : base(dataAccess, objectType, objectID)
        {
        }
        
        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (IToDoRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "To Do Lists";
        }

        public override string GetQueryReportHeader()
        {
            return string.Format(sectionHeaderFormatString, "   Reminder Date/Time ", "Details");
        }

        public override QBQueryElement GetElementAt(int i)
        {
            IToDoRet retObject = retList.GetAt(i);

            QBQueryElement element = new QBQueryElement();
            // To-do items are keyed by ListID instead of TxnID.
            element.qbID = retObject.ListID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            element.documentCount = 0;

            return element;
        }

        private string GetDescription(IToDoRet ToDoRet)
        {
            string description;
            try
            {
                string notes = string.Empty;
                // Empty or absent notes stay an empty string and skip truncation.
                if (ToDoRet.Notes != null && !ToDoRet.Notes.IsEmpty())
                {
                    notes += ToDoRet.Notes.GetValue();

                    if (nameMaxLength - 3 < notes.Length)
                    {
                        notes = notes.Substring(0, nameMaxLength - 3) + "...";
                    }
                }

                if (_isCSV)
                {
                    // Only the type label, the reminder date and the escaped notes are filled. The
                    // "dd'/'MM'/'yyyy" pattern drops the time and forces literal slashes.
                    description = String.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                        GetQueryTypeDescription(),
                        "",
                        "",
                        ToDoRet.ReminderDate.GetValue().ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture),
                        "",
                        Escape(notes),
                        "");
                }
                else
                {
                    description = string.Format(sectionDataFormatString,
                        ToDoRet.ReminderDate.GetValue(),
                        notes
                    );

                }
            }
            catch (Exception ex)
            {
                // Any exception from reading or formatting, such as a null ReminderDate, turns the
                // row into this message with the item's ListID and the exception text.
                description = " *** Format Error for ID: " + ToDoRet.ListID.GetValue() + ". " + ex.Message;
            }

            return description;
        }
        #endregion
    }
}
