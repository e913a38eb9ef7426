/*
 * Defines a disposable connection to one QuickBooks company file through QBFC7 types: it names the
 * file, reads the company record, manages owner-keyed private data and public data, and fetches
 * details by id and type.
 */
using System;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.Interfaces
{
    public interface IQBDataAccess : IDisposable
    {
        string GetCompanyFileName();

        ICompanyRet GetCompany(string ownerId);
        IMsgSetResponse GetCompany();

        void AddPrivateDataToCompany(string ownerId, string name, string value);
        void SetPrivateDataToCompany(string ownerId, string name, string value);
        void DeletePrivateDataFromCompany(string ownerId, string name);

        IMsgSetResponse GetDetails(string id, string type);
        IMsgSetResponse GetDetails(string id, string type, SVQBDateTimeInfo dateTimeInfo);

        QBVersion Version { get; }

        void AddPublicDataToCompany(string name, string value);
    }
}
