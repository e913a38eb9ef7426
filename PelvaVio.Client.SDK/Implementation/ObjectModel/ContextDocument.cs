using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.ManageAccess;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Services;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using CommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    /// <summary>
    /// COM wrapper over one read-only document snapshot. Edits fetch a writeable copy, save it,
    /// then refresh the owning context so lists reload.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ContextDocument : ComInstanceBase, IContextDocument
    {
        protected static readonly ILog Logger = LogManager.GetLogger();

        private readonly IRefreshContext _details;
        private DocInfoInfo _document;

        /// <summary>
        /// Every read makes a fresh server call, so each loop over PrincipalInfos costs one round
        /// trip.
        /// </summary>
        private List<PrincipalInfo> PrincipalInfos
        {
            get { return GetPrincipalInfo(); }
        }

        internal ContextDocument(IRefreshContext details, DocInfoInfo document)
        {
            _details = details;
            _document = document;
        }
        
        /// <summary>
        /// Gets the ID of the document.  This value should be unique among all documents
        /// that are visible to the current user.
        /// </summary>
        public string Id { get { return _document.Id; } }

        /// <summary>
        /// Gets the name of the document.  The name will be the same as or an expansion of
        /// RequiredFormat.DocumentName.
        /// </summary>
        public string Name { get { return _document.Name; } }

        /// <summary>
        /// Gets the description of the document.  THe description will be the same as or
        /// an expansion of RequiredFormat.Description.
        /// </summary>
        public string Description { get { return _document.Description; } }

        /// <summary>
        /// Gets a value whether or not the name was system generated.
        /// </summary>
        public bool HasAutoName { get { return _document.HasAutoName; } }

        /// <summary>
        /// Gets a value whether or not the description was system generated.
        /// </summary>
        public bool HasAutoDescription { get { return _document.HasAutoDescription; } }

        /// <summary>
        /// Gets the date the document was created.
        /// </summary>
        public DateTime CreatedOn { get { return _document.CreatedOn; } }

        /// <summary>
        /// Gets the date that the document was last local and remote change was made.
        /// (for example, if you rename the document, this value will be updated to the current date/time)
        /// </summary>
        public DateTime ModifiedOn { get { return _document.CreatedOn; } }

        /// <summary>
        /// Returns the URI to download the current version of this document.  This can be used
        /// with WebBrowser controls or "href" values on web pages instead of calling SaveAs for some
        /// cases.
        /// </summary>
        public string DownloadContentUri
        {
            get { return _document.DownloadContentUri; }
        }

        /// <summary>
        /// Gets the number of bytes in the document.  This number may change if new versions of the
        /// document are added.
        /// </summary>
        public long Size
        {
            // Reports the uncompressed original size, not the stored or compressed length.
            get { return (long) _document.OriginalLength; }
        }

        /// <summary>
        /// Gets the state of the document.  Documents may come and go and have transitional states as
        /// part of the vault server operation.
        /// </summary>
        public DocumentState DocumentState
        {
            // An unfinished upload is PendingResume whatever the permissions; once complete, read
            // access decides between DocumentAvailable and NoAccess.
            get
            {
                if (_document.HasCompleted)
                {
                    if (_document.CanRead)
                        return DocumentState.DocumentAvailable;

                    return DocumentState.NoAccess;
                }

                return DocumentState.PendingResume;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current user has permission to delete this document.
        /// </summary>
        public bool CanDelete
        {
            get { return _document.CanDelete; }
        }

        /// <summary>
        /// Deletes the current document. 
        /// </summary>
        public void Delete()
        {
            // The delete is saved on a writeable copy; the stored snapshot is left as it was.
            DocInfo info = _document.GetWriteable();

            info.Delete();
            info.Save();

            // Reloads the parent list so the deleted document no longer appears in it.
            _details.Refresh();
        }

        /// <summary>
        /// Gets a value indicating whether the current user has permission update the
        /// properties of this document.
        /// </summary>
        public bool CanEdit
        {
            get { return _document.CanWrite; }
        }

        /// <summary>
        /// If the current CanUpdate is true then update the properties of the current document.
        /// (Otherwise generate an exception)
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="newDescription"></param>
        public void Edit(string newName, string newDescription)
        {
            DocInfo info = _document.GetWriteable();

            info.Name = newName;
            info.Description = newDescription;

            info.ApplyEdit();
            // Save returns the persisted object, which must be kept; the pre-save instance is
            // stale.
            info = info.Save();

            // Swap in the saved values so Name and Description reflect the edit.
            _document = info.GetReadOnly();

            _details.Refresh();
        }

        /// <summary>
        /// Save the current document to a local file.
        /// </summary>
        /// <param name="fileName">Local file to save as</param>
        /// <param name="progress">Monitor for progress of download</param>
        public void SaveAs(string fileName, IProgressMonitor progress)
        {
            // Dispose order: the temp file goes first, then status, which completes the monitor as
            // an error if the download never reported completion.
            using (TransferStatus status = new TransferStatus(progress))
            using (var outFile = ServiceManager.Get<IManagedTempFileService>().Attach(fileName))
            {
                // Download catches its own failures and reports them through status, so this call
                // normally returns even when the transfer fails.
                ServiceManager.Get<IQueueManager>().Download(status, new ImmediateQueue(), _document, outFile);

                // Detaching keeps the file the user named from being deleted when the managed temp
                // file is disposed.
                outFile.Detatch();
            }
        }

        /// <summary>
        /// Get the URL path to local mail for sending a link to the current document.
        /// </summary>
        public string GetLinkTitle
        {
            get
            {
                // The link text comes from a writeable copy of the document.
                DocInfo info = _document.GetWriteable();
                return info.SimpleLinkView;
            }
        }

        public string[] UsersWithAccessToDocument
        {
            get
            {

                List<string> usersWithAccess = new List<string>();


                _document.GetWriteable();

                foreach (var item in PrincipalInfos)
                {
                    usersWithAccess.Add(item.DisplayName);
                }
                return usersWithAccess.ToArray();
            }
        }

        /// <summary>
        /// Matching is case-sensitive and exact; the first principal found wins. Null or empty
        /// input, or no match, gives null.
        /// </summary>
        public string GetIdByDisplayName(string displayName)
        {
            if (!String.IsNullOrEmpty(displayName))
            {
                foreach (var item in PrincipalInfos)
                {
                    if (item.DisplayName.Equals(displayName))
                        return item.UserId;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks run in the order client, guest, user, so a principal with several flags reports
        /// the first. A match with no flag falls through to the next entry.
        /// </summary>
        public string GetUserTypeByDisplayName(string displayName)
        {
            if (!String.IsNullOrEmpty(displayName))
            {
                foreach (var item in PrincipalInfos)
                {
                    if (item.DisplayName.Equals(displayName))
                    {
                        if (item.IsClient)
                            return CommonTypes.UserType.Clients.ToString();
                        if (item.IsGuest)
                            return CommonTypes.UserType.Guests.ToString();
                        if (item.IsUser)
                            return CommonTypes.UserType.Users.ToString();
                    }
                }
            }
            return null;
        }

        public string[] GetFiltersStrings
        {
            get
            {
                return GetFilterItems().ToArray();
            }
        }

        /// <summary>
        /// Any failure, network or otherwise, is logged and gives an empty or partial list instead
        /// of an exception.
        /// </summary>
        public List<PrincipalInfo> GetPrincipalInfo()
        {
            var listOfPrincipals = new List<PrincipalInfo>();
            try
            {
                PrincipalInfosRequest request = new PrincipalInfosRequest
                {
                    Id = this.Id
                };
                PrincipalInfosReply reply =
                    ((IVaultApplication) Proxy).GetPrincipalInfo(request);
                foreach (PrincipalInfoReply principalInfo in reply.Items)
                {
                    var principalInfoNew = new PrincipalInfo(principalInfo.DisplayName,
                        principalInfo.UserId,
                        principalInfo.Type);
                    listOfPrincipals.Add(principalInfoNew);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);


            }

            return listOfPrincipals;
        }

        /// <summary>
        /// Unlike GetPrincipalInfo, failures here throw: an unsuccessful reply becomes a
        /// WebException carrying the server's error.
        /// </summary>
        public List<string> GetFilterItems()
        {
            var GetFilters = new List<string>();
            PlanSupportusersRequest request = new PlanSupportusersRequest
            {
                Id = this.Id
            };
            PlanSupportusersReply reply =
                ((IVaultApplication) Proxy).GetPlanSupportusers(request);

            if (reply.Success)
            {
                foreach (var filterItem in reply.Items)
                {
                    GetFilters.Add(filterItem);
                }
            }
            else
                throw new WebException(reply.Error);

            return GetFilters;

        }
        /// <summary>
        /// With null or empty users, or a null message, nothing is sent and no error is raised. A
        /// server refusal throws a WebException.
        /// </summary>
        public void SendLink(string[] users, string message)
        {
            if (users != null && users.Length > 0 && message != null)
            {
                SendLinkRequest request = new SendLinkRequest
                                              {
                                                  ID = this.Id,
                                                  Users = users,
                                                  Message = message,
                                        
                                              };
                SendLinkReply reply =
                    ((IVaultApplication) Proxy).SendLink(request);
                if (!reply.Success)
                    throw new WebException(reply.Error);
            }
        }

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

    }

}
