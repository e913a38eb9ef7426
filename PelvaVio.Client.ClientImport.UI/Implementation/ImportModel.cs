/*
 * Holds one import run's state: the connection, whose Source names the importer type, and the
 * target account's name and identifier.
 */
using PelvaVio.Shared.Lib.ClientAdapter;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.ClientImport.UI.Dialogs;
using System.Windows.Forms;
using PelvaVio.Core.Threading;
using PelvaVio.Resources;

namespace PelvaVio.Client.ClientImport.UI.Implementation
{
    public class ImportModel
    {
        public AdapterConnectionString Connection = new AdapterConnectionString();
        public string AccountName, Account;
    }
}
