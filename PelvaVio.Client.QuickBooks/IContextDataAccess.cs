/*
 * Per-database access to stored associations: each can be read with its company name, written or
 * deleted, and custom details can be fetched per object; the access object is disposable.
 */
using System;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.QuickBooks
{
    public interface IContextDataAccess : IDisposable
    {
        string ReadAssociation(QuickBooksDatabase database, out string companyName);
        void WriteAssociation(QuickBooksDatabase database);
        void DeleteAssociation(QuickBooksDatabase database);
        string GetCustomDetails(QuickBooksDatabase database, ItemObjectIdentifier objectId);
    }
}
