/*
 * Contract for a wizard page: a page builds its control, reports whether it may go back, go
 * forward or cancel, and returns the next page through an out parameter when moving on.
 */
using System;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Dialogs
{
    public interface IWizardPanel
    {
        event EventHandler ValidationChanged;
        Control CreatePanel();
        void OnShown();
        bool CanRevisit();
        bool CanMovePrev();
        bool CanMoveNext(ref string text);
        bool OnMoveNext(out IWizardPanel nextPanel);
        bool CanCancel();
        void OnCancel(System.ComponentModel.CancelEventArgs e);
    }

    public interface IWizardWithModalAction : IWizardPanel
    {
        bool CanShutdown();
    }
}
