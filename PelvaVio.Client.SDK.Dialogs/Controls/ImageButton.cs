using System;

namespace PelvaVio.Client.SDK.Dialogs.Controls
{
    /// <summary>
    /// The client's button drawn from four pictures (023), under the name the SDK dialogs and the
    /// SDK toolbar use. Unless DisablesControl is cleared, the button is disabled while its Click
    /// handlers run, so a second click cannot start the action again.
    /// </summary>
    public class ImageButton : PelvaVio.Client.Common.UI.Controls.ImageButton
    {
        private bool _disablesControl = true;

        public bool DisablesControl
        {
            get { return _disablesControl; }
            set { _disablesControl = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!_disablesControl || !Enabled)
            {
                base.OnClick(e);
                return;
            }

            Enabled = false;
            try
            {
                base.OnClick(e);
            }
            finally
            {
                if (!IsDisposed)
                    Enabled = true;
            }
        }
    }
}
