/*
 * Base for toolbar states that show a current item whose DataState matches the one given at
 * construction. Entering the state makes the toolbar buttons visible. SetDetails then checks each
 * incoming item: if it still matches, the state refreshes the document count, note state and
 * document views in place; otherwise it forwards the details to a NoneItemState, ExistingItemState
 * or NewItemState. Subclasses decide how the count, note state and tooltips look. Scans, attach,
 * view-document and view-note act only when the details grant create or read rights.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Toolbar.UI.Context;
using PelvaVio.Client.Toolbar.UI.State.ToolbarStates;
using PelvaVio.Core;
using PelvaVio.Core.Constants;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Queues;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Toolbar.UI.State
{
    internal abstract class ActiveItemState : BaseSignedInState
    {
        /// <summary>
        /// The DataState this state stands for; SetDetails stays in this state only while incoming
        /// details carry the same value.
        /// </summary>
        private DataState _state;

        internal ActiveItemState (IToolbarWindow toolbar, IApplicationContext database, DataState state)
            : base (toolbar, database)
        {
            _state = state;

            // Makes the attach, document and note buttons visible but leaves them, and their menu
            // verbs, disabled.
            EnableToolbar();
        }

        /// <summary>
        /// Do not pass on Files received to here from the ScanState.
        /// In the scan state, the window is not yet visible.
        /// </summary>
        public override ToolbarState ReceiveScan(ScanFileReceivedEventArgs args)
        {
            // Without create rights the base handler marks the scan canceled; with them the scan
            // is accepted and attached with auto-naming forced on.
            if (!Details.Create)
                return base.ReceiveScan(args);

            args.Canceled = false;
            return SpawnAttach (args.File, true);
        }

        public override ToolbarState PostDataDetails(IItemDataDetails details)
        {
            // If they are the same, don't update anything
            if (Details != null && details != null && Details.Id.Equals(details.Id))
                return this;

            // Reached only when the item differs, or when either the current or the incoming
            // details are null.
            ToolbarState newState;
            // child state will suspend painting, and resume on the new state that it returns
            using (Toolbar.Suspend ())
            {
                // The base call runs SetDetails, which may build and return a new state, so the
                // whole transition happens inside the suspended-painting scope.
                newState = base.PostDataDetails (details);
            }

            return newState;
        }

        public override ToolbarState SetDetails(IItemDataDetails details)
        {
            // The base call stores the new details first, so SetToolTips and any ForwardDetails
            // below work on the new item.
            base.SetDetails(details);
            SetToolTips();

            if (details.State == DataState.None)
            {
                return ForwardDetails (new NoneItemState (Toolbar, Database));
            }

            // Items the user cannot read are shown as no item, just like DataState.None.
            if (!details.Read)
            {
                return ForwardDetails (new NoneItemState (Toolbar, Database));
            }

            if (details.State == _state)
            {
                // A New item the user cannot create has nothing to offer, so it is treated as no
                // item.
                if (details.State == DataState.New && ! details.Create)
                {
                    return ForwardDetails (new NoneItemState (Toolbar, Database));
                }

                // The document count is narrowed to int before it is shown.
                SetDocumentCount((int)Details.Documents.Count);

                // Two states to start with, don't disable this at this time
                NoteInfo note = Details.Note;
                if ((note == null) || ! note.HasContent)
                {
                    SetNoteState (NoteState.Empty);
                }
                else
                {
                    // A note with content picks Urgent or Normal from its Urgent flag.
                    SetNoteState (note.Urgent ? NoteState.Urgent : NoteState.Normal);
                }

                // Don't let them create documents if they can't write it
                if (! details.Create)
                {
                    // Only the attach button is turned off here; the document and note buttons
                    // keep whatever state they already have.
                    Toolbar.AttachButton.Enabled = false;
                }

                // Update the views
                DispatchDocView();

                return this;
            }

            // This item is existing now!
            if (details.State == DataState.Existing)
            {
                return ForwardDetails (new ExistingItemState (Toolbar, Database));
            }

            // This is new and editable
            if (details.State == DataState.New && details.Create)
            {
                return ForwardDetails (new NewItemState (Toolbar, Database));
            }

            // Any other mix, such as a New item without create rights while this state is not New,
            // falls back to NoneItemState.
            return ForwardDetails (new NoneItemState (Toolbar, Database));
        }

        public override ToolbarState Attach()
        {
            if (Details.Create)
                return SpawnAttach ();

            return this;
        }

        public override ToolbarState ViewDocument()
        {
            if (Details.Read) 
                return SpawnViewDocument ();

            return this;
        }

        public override ToolbarState ViewNote ()
        {
            if (Details.Read)
                return SpawnViewNote ();

            return this;
        }

        /// <summary>
        /// Hook for subclasses to show the item's document count.
        /// </summary>
        protected abstract void SetDocumentCount (int count);

        /// <summary>
        /// Hook for subclasses to show Empty, Normal or Urgent on the note control.
        /// </summary>
        protected abstract void SetNoteState (NoteState state);

        /// <summary>
        /// Called on every SetDetails, before any state change.
        /// </summary>
        protected abstract void SetToolTips ();
    }
}
