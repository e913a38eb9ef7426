/*
 * Start and end dates, each paired with a flag saying whether it is set.
 */
using System;

namespace PelvaVio.Client.QuickBooks.Interfaces
{
    public class SVQBDateTimeInfo
    {
        public bool hasStartDate = false;
        public DateTime startDate;
        public bool hasEndDate = false;
        public DateTime endDate;
    }
}
