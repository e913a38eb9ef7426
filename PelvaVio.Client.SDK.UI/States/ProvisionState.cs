/*
 * Links the application to a stored context folder, and lets the user create one when none exists.
 * OnTransition looks the context up by application type and id. If it finds one, it stores it on
 * the ApplicationContext, marks this state completed and returns the result of RefreshCurrentItem.
 * Until then, the item events return this same state and AssociationState reports Unassociated;
 * afterwards they build None, New or plain item states that share the stored context. OnProvision
 * needs OnTransition to have run first.
 */
using System;
using System.Collections.Generic;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.SDK.Dialogs;
using System.Windows.Forms;
using BelnoRen;

namespace PelvaVio.Client.SDK.UI.States
{
    internal sealed class ProvisionState : BaseState
    {
        public ProvisionState()
        {
            _completed = false;
        }

        /// <summary>
        /// Set once a context has been found or saved; it gates the item transitions and the
        /// association state.
        /// </summary>
        private bool _completed;
        private PelvaVio.Client.SDK.UI.Implementation.ApplicationContext _context;

        public override BaseState OnTransition(PelvaVio.Client.SDK.UI.Implementation.ApplicationContext context)
        {
            _context = context;            

            AppContext appContext;
            try
            {
                // A missing context leaves appContext null, so the base transition runs;
                // AccessDenied hands off to OnNoAccess instead.
                appContext = AppContext.FetchByLookupId(_context.ApplicationType, _context.ApplicationId);
                _context.AppContext = appContext;
            }
            catch (ObjectNotFound)
            {
                appContext = null;
            }
            catch (AccessDenied)
            {
                return OnNoAccess();
            }

            if (appContext != null)
            {
                _completed = true;
                // Set before the refresh so that any later OnNone, OnNew or OnItem call on this
                // state builds an item state instead of returning this.
                return _context.RefreshCurrentItem();
            }

            return base.OnTransition(context);
        }
        public override BaseState OnNone()
        {
            if (_completed)
                return new NoneItemState();
            else
                return this;
        }
        public override BaseState OnNew(SDKItemDetails details)
        {
            if (_completed)
                return new NewItemState(_context, details);
            else
                return this;
        }
        public override BaseState OnItem(SDKItemDetails details)
        {
            if (_completed)
                return new ItemState(_context, details);
            else
                return this;
        }

        /// <summary>
        /// Reported as Connected whether or not provisioning has completed.
        /// </summary>
        public override Interop.PelvaVio.Client.SDK.ClientConnectionState ConnectionState
        {
            get { return ClientConnectionState.Connected; }
        }

        public override Interop.PelvaVio.Client.SDK.ContextAssociationState AssociationState
        {
            get
            {
                if (!_completed)
                    return ContextAssociationState.Unassociated;
                else
                    return ContextAssociationState.Associated;
            }
        }

        public override void OnProvision()
        {
            // With no prior OnTransition there is no title, id or owner window to use, so
            // provisioning is skipped.
            if (_context == null)
                return;

            try
            {
                //Ensure that terminology is predictable by disambiguating names here...
                var locations = new Dictionary<string, VaultInfo>(StringComparer.Ordinal);
                // Duplicate names get a numbered suffix so each key shown in the dialog maps back
                // to one VaultInfo; three locations named "Main" become "Main", "Main (1)" and
                // "Main (2)". Ordinal comparison keeps names that differ only by case as separate
                // keys.
                foreach (VaultInfo location in VaultInfoList.GetAdminReadOnlyList())
                {
                    int disambig = 0;
                    string locationName = location.Name;
                    while (locations.ContainsKey(locationName))
                        locationName = string.Format("{0} ({1})", location.Name, ++disambig);
                    locations.Add(locationName, location);
                }

                using (var create = new ProvisionCompany(_context.Title, locations.Keys))
                {
                    // The dialog reopens after a save that hits a duplicate name, and the loop
                    // ends when a save succeeds or the dialog closes with anything but OK.
                    while (!_completed && DialogResult.OK == create.ShowDialog(_context))
                    {
                        var appContext = AppContext.New();
                        // The chosen location name is asserted to be one of the offered keys
                        // before it is used for the lookup.
                        Check.Assert<InvalidOperationException>(locations.ContainsKey(create.LocationName));
                        var location = locations[create.LocationName];
                        appContext.LookupId = _context.ApplicationId;
                        appContext.Type = _context.ApplicationType;
                        appContext.Name = create.FolderName;
                        appContext.ParentId = location.Id;
                        appContext.ApplyEdit();
                        try
                        {
                            // The object returned by Save, not the local edited one, becomes the
                            // stored context.
                            _context.AppContext = appContext.Save();
                        }
                        catch (ObjectAlreadyExists)
                        {
                            MessageBox.Show(
                                _context, 
                                Resources.DuplicateFolderName,
                                Resources.BelnoRenError,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand
                                );
                            // The duplicate is reported and _completed stays false, so the loop
                            // shows the dialog again.
                            continue;
                        }
                        _completed = true;
                        _context.Refresh();
                    }
                }
            } 
            catch(Exception e)
            {
                // Any failure is logged, then rethrown with its original stack trace.
                Logger.Error(e);
                throw;
            }
        }
    }
}
