/*
 * Registers a factory for "QuickBooks" host context managers with the shared context manager. On
 * construction, each manager loads the databases saved in user configuration into the lookup it
 * was given, and deletes any saved entry that fails to load. Host contexts created later share
 * that same lookup. GetVerifiedDatabases merges the associated local databases with the roles
 * fetched from the server. It returns a backup object for each database that has a "Backup"
 * association the role may create in or read, adds server-only databases to the lookup as they are
 * offered, and drops unavailable ones when creating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client;
using PelvaVio.Core;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Log;
using System.IO;
using Microsoft.Win32;
using PelvaVio.Core.Configuration;
using PelvaVio.Client.Common.Interfaces;
using System.Runtime.CompilerServices;
using BelnoRen.Client;
using System.Threading;
using System.Runtime.Versioning;

namespace PelvaVio.Client.QuickBooks
{
	public class QBHostContextManager : IHostContextManager
	{
        private IDatabaseLookup _lookup = null;
		private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Reachable only through the static Create passed in Register. Loading saved databases
        /// here fills the lookup before any host context is built from it.
        /// </summary>
        private QBHostContextManager(IDatabaseLookup lookup)
        {
            _lookup = lookup;
            this.LoadExistingDBs();
        }

        public static void Register()
        {
            // The method group Create is the factory, and the context manager supplies the
            // IDatabaseLookup when it calls it.
            ServiceManager.Instance.Get<IContextManager>().RegisterHostContextManager("QuickBooks", Create);
        }

		private static IHostContextManager Create(IDatabaseLookup lookup)
        {
            return new QBHostContextManager(lookup);
        }

		public IHostContext Create(Client.Common.Interfaces.Events.HostInfo host)
        {
			return new QBHostContext(host, _lookup);
		}

		/// <summary>
		/// Each child container under the associated path becomes a QuickBooksDatabase. A child
		/// that throws, for example on a non-numeric "BackupTimes" parsed by the container
		/// constructor, is logged and its container deleted, so the next load does not read it
		/// again. Errors from the deletions themselves are ignored.
		/// </summary>
		private void LoadExistingDBs()
		{
		    try
		    {
                IPropertyContainer props = ConfigurationManager.GetUserProperties(Resources.AssociatedPath);
                foreach (IPropertyContainer pc in props.Children)
                {
                    try
                    {
                        _lookup.AddInitial(new QuickBooksDatabase(pc));
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Loading a child database failed", ex);
                        try
                        {
                            ConfigurationManager.DeleteUserContainer(Resources.AssociatedPath + '/' + pc.Name);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If even the parent container cannot be read, the whole associated path is
                // deleted, discarding every saved entry.
                Logger.Warn("Loading user properties failed", ex);
                try
                {
                    ConfigurationManager.DeleteUserContainer(Resources.AssociatedPath);
                }
                catch
                {
                }
            }
		}

        public List<IApplicationContextBackup> GetVerifiedDatabases(bool create)
        {
            List<IApplicationContextBackup> contextBackups = new List<IApplicationContextBackup>();
            // When no connection is possible, an empty list is returned and the lookup is left
            // untouched.
            if (ServiceManager.Instance.Get<IConnectionManager>().ConnectionDetails.CanConnect)            
            {
                #region load local databases

                // Keyed by Id and filled only with associated entries, which have a non-empty Id.
                // Two lookup entries with the same Id would make Add throw.
                Dictionary<string, QuickBooksDatabase> databases = new Dictionary<string, QuickBooksDatabase>();
                foreach (IApplicationContext ctx in _lookup.GetDatabases("QuickBooks"))
                {
                    // The cast expects every "QuickBooks" context in the lookup to be a
                    // QuickBooksDatabase, and any other type throws InvalidCastException.
                    QuickBooksDatabase qbdb = (QuickBooksDatabase)ctx;
                    if (qbdb.Associated)
                    {
                        databases.Add(qbdb.Id, qbdb);
                    }
                }

                #endregion

                #region load databases from server

                RoleInfoList roles = null;
                try
                {
					roles = RoleInfoList.GetMyReadOnlyList();
                }
                catch(ThreadAbortException) 
                { 
                    throw; 
                }
                catch(OperationCanceledException)
                {
                    throw;
                }
				catch (Exception ex)
				{
					throw new UnableToRetrieveRolesException(ex);
				}

                foreach (RoleInfo role in roles)
                {
                    QuickBooksDatabase qbdb = null;
                    if (databases.TryGetValue(role.Id, out qbdb))
                    {
                        string assoc = null;
                        string purpose = "Backup";
                        // A role matching a local database refreshes that database's vault fields
                        // from the server before any backup is considered.
                        qbdb.Update(role.AppContextInfo);
                        // A backup is offered only when the role carries a "Backup" association.
                        // When creating, the role needs CanCreate on that record; otherwise it
                        // needs CanRead.
                        if (role.AppContextInfo.TryGetAssociation(purpose, out assoc))
                        {
                            if (create)
                            {
                                if (role.CanCreate(assoc))
                                {
                                    contextBackups.Add(new QuickBooksDatabaseBackup(qbdb, assoc));
                                }
                            }
                            else
                            {
                                if (role.CanRead(assoc))
                                {
                                    contextBackups.Add(new QuickBooksDatabaseBackup(qbdb, assoc));
                                }
                            }
                        }
                    }
                    else
                    {
                        string assoc = null;
                        string purpose = "Backup"; 
						// A server-only role gets a new database placed in the company files
						// folder, named by FixName applied to the role's name plus ".qbw". The
						// connection-type constructor starts its backup count at zero.
						string appPath = this.QBPath;
						string fixedName = AppContextInfo.FixName(role.AppContextInfo.Name);
						appPath = Path.Combine(appPath, fixedName + ".qbw");
						qbdb = new QuickBooksDatabase(appPath, role.AppContextInfo.Name, role.AppContextInfo.Id, 
							Interop.QBFC7.ENConnectionType.ctLocalQBD, true, role.AppContextInfo.ParentId, role.AppContextInfo.ParentName);
                        if (role.AppContextInfo.TryGetAssociation(purpose, out assoc))
                        {
                            if (create)
                            {
                                if (role.CanCreate(assoc))
                                {
                                    contextBackups.Add(new QuickBooksDatabaseBackup(qbdb, assoc));
                                    // The new database joins the lookup only when it is offered,
                                    // so roles without the needed permission leave no lookup
                                    // entry.
                                    _lookup.Add(qbdb);
                                }
                            }
                            else
                            {
                                if (role.CanRead(assoc))
                                {
                                    contextBackups.Add(new QuickBooksDatabaseBackup(qbdb, assoc));
                                    _lookup.Add(qbdb);
                                }
                            }
                        }
                    }
                }

                #endregion

                #region filter results - remove unavailable

                if (create)
                {
                    // remove any databases that fail the availability test

                    for (int i = contextBackups.Count - 1; i >= 0; i--)
                    {
                        bool avail = false;
                        try
                        {
                            avail = contextBackups[i].Available;
                        }
                        catch
                        { }
                        if (!avail)
                        {
                            contextBackups.RemoveAt(i); // when creating hide unavailable databases
                        }
                    }
                }

                #endregion
            }

			return contextBackups;
        }

		/// <summary>
		/// Resolved from the service manager on every access; nothing is cached.
		/// </summary>
		private IConfigurationManager ConfigurationManager
		{
			get { return ServiceManager.Instance.Get<IConfigurationManager>(); }
		}

		/// <summary>
		/// Reads "Common Documents" from the machine's shell folders and appends
		/// Intuit\Quickbooks\Company Files. Any failure falls back to the same subfolder under the
		/// user's Personal folder, creating that folder if needed; the registry-based folder is not
		/// created. A missing key makes key.Name throw, and a missing value makes Path.Combine
		/// throw on null.
		/// </summary>
		private string QBPath
		{
			get
			{
				try
				{
					//HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\Common Documents
					using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
					{
						// Registry.GetValue takes the key's full name, which starts with
						// HKEY_LOCAL_MACHINE, and opens it again by that path.
						object obj = Registry.GetValue(key.Name, "Common Documents", null);
						return Path.Combine((string)obj, @"Intuit\Quickbooks\Company Files");
					}
				}
				catch
				{
                    string value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Intuit\Quickbooks\Company Files");
					if (!Directory.Exists(value)) Directory.CreateDirectory(value);
					return value;
				}
			}
		}
	}
}
