/*
 * Pairs a Windows Forms form with an IStatusComplete, so callers can show the form as a modal
 * dialog and read the status object that was passed in when the pair was built.
 */
using System.Windows.Forms;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.UI
{
    /// <summary>
    /// Wraps a form in an IHasStatusComplete item.
    /// </summary>
    public class FormWithStatus : IHasStatusComplete
    {
        Form _form;
        IStatusComplete _status;

        public FormWithStatus(Form f, IStatusComplete status)
        {
            _form = f;
            _status = status;
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return _form.ShowDialog(owner);
        }

        public IStatusComplete Status
        {
            get { return _status; }
        }
    }
}
