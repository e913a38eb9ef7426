/*
 * Binds five tasks to their dialogs: note editing, options, about box, client notifications and
 * error reports. Each static class exposes a CreateDialog factory that builds the matching form
 * for its task type. A nested UIManager, marked as a global singleton, passes the task identifier,
 * a DialogContext wrapping that factory and, in four of the five cases, an event address string to
 * the generic UIManager base. The static classes share their names with the dialog classes, so the
 * factories use fully qualified names to reach the forms.
 */
using PelvaVio;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Panels;
using PelvaVio.Client.Misc.UI.Dialogs;
using PelvaVio.Client.Misc.UI.Panels;

namespace PelvaVio.Client.Misc.UI
{
    public static class NoteEditDlg
    {
        public static System.Windows.Forms.Form CreateDialog(NoteEditTask context)
        {
            return new PelvaVio.Client.Misc.UI.Dialogs.NoteEditDlg(context);
        }

        [PelvaVio.Singleton(PelvaVio.ServiceLocation.Global, PelvaVio.ServiceConfiguration.Normal)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<NoteEditTask>
            {
            public UIManager() :base(CommonTasks.NoteEdit, new DialogContext(CreateDialog),"event://NoteEditTask/UpdateContext")
            {
            }
        }
    }
    public static class OptionsDlg
    {
        public static System.Windows.Forms.Form CreateDialog(ChangeOptionsTask context)
        {
            return new PelvaVio.Client.Misc.UI.Dialogs.OptionsDlg(context);
        }

        [PelvaVio.Singleton(PelvaVio.ServiceLocation.Global, PelvaVio.ServiceConfiguration.Normal)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<ChangeOptionsTask>
            {
            public UIManager(): base(CommonTasks.ChangeOptions, new DialogContext(CreateDialog),"event://ChangeOptionsTask/UpdateContext")
            {
            }
        }
    }
    public static class AboutBox
    {
        public static System.Windows.Forms.Form CreateDialog(AboutBoxTask context)
        {
            // The AboutBoxTask context is not used; the dialog is built with no arguments.
            return new PelvaVio.Client.Misc.UI.Dialogs.AboutBox();
        }

        [PelvaVio.Singleton(PelvaVio.ServiceLocation.Global, PelvaVio.ServiceConfiguration.Normal)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<AboutBoxTask>
            {
            public UIManager(): base(CommonTasks.AboutBox, new DialogContext(CreateDialog),"event://AboutBoxTask/UpdateContext")
            {
            }
        }
    }
    public static class ClientNotifyDlg
    {
        public static System.Windows.Forms.Form CreateDialog(ClientNotifyTask context)
        {
            // The context is ignored and the parameterless constructor is used, so the dialog
            // fetches the notification list itself.
            return new PelvaVio.Client.Misc.UI.Dialogs.ClientNotifyDlg();
        }

        [PelvaVio.Singleton(PelvaVio.ServiceLocation.Global, PelvaVio.ServiceConfiguration.Normal)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<ClientNotifyTask>
            {
            /// <summary>
            /// Unlike the other four managers, this one passes no event address string to the base
            /// constructor.
            /// </summary>
            public UIManager() : base(CommonTasks.ClientNotify, new DialogContext(CreateDialog))
            {
            }
        }
    }
    public static class ErrorReportDlg
    {
        public static System.Windows.Forms.Form CreateDialog(ErrorReportDlgTask context)
        {
            // The task context goes straight to the dialog, which reads its titles and support
            // request from it.
            return new PelvaVio.Client.Misc.UI.Dialogs.ErrorReportDlg(context);
        }

        [PelvaVio.Singleton(PelvaVio.ServiceLocation.Global, PelvaVio.ServiceConfiguration.Normal)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<ErrorReportDlgTask>
            {
            public UIManager(): base(CommonTasks.ErrorReportDlg, new DialogContext(CreateDialog),"event://ErrorReportDlgTask/UpdateContext")
            {
            }
        }
    }

}
