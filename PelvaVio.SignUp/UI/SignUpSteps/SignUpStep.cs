using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.SignUp.UI.SignUpSteps
{
    /// <summary>
    /// One page of the sign-up wizard. The page shows its content above a bar with Previous and
    /// Next; StepsController listens on OnRenderNext/OnRenderPrevious and shows the page that
    /// GetNextStep/GetPreviousStep return. Next is enabled while the sign-up data is valid
    /// (OnValidation, run on every change of the data).
    /// </summary>
    public class SignUpStep : UserControl
    {
        protected ISignup _signUpArgs;
        protected BindingSource _bindings;
        protected Button btnPrev;
        protected Button btnNext;
        private readonly Panel _buttonBar;

        public EventHandler OnRenderNext;
        public EventHandler OnRenderPrevious;

        public SignUpStep()
        {
            _bindings = new BindingSource();
            _buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 40, BackColor = Color.White };
            btnPrev = new Button { Text = "< Previous", Size = new Size(80, 26), Location = new Point(223, 8), FlatStyle = FlatStyle.Flat, UseVisualStyleBackColor = true };
            btnNext = new Button { Text = "Next >", Size = new Size(80, 26), Location = new Point(308, 8), FlatStyle = FlatStyle.Flat, UseVisualStyleBackColor = true };
            btnPrev.Click += delegate(object sender, EventArgs e) { btnPrev_Click(sender, e); };
            btnNext.Click += delegate(object sender, EventArgs e) { btnNext_Click(sender, e); };
            _buttonBar.Controls.Add(btnPrev);
            _buttonBar.Controls.Add(btnNext);
            Controls.Add(_buttonBar);
            BackColor = Color.White;
            Dock = DockStyle.Fill;
        }

        /// <summary>The page after this one; a page without one (it ends the wizard) throws.</summary>
        public virtual SignUpStep GetNextStep()
        {
            throw new InvalidOperationException();
        }

        /// <summary>The page before this one; a page without one throws.</summary>
        public virtual SignUpStep GetPreviousStep()
        {
            throw new InvalidOperationException();
        }

        /// <summary>True while the sign-up data holds what the account needs.</summary>
        public bool IsValid
        {
            get { return _signUpArgs == null || _signUpArgs.IsValid; }
        }

        /// <summary>Called when the sign-up data changes; pages enable their buttons here.</summary>
        public virtual void OnValidation()
        {
        }

        protected virtual void btnNext_Click(object sender, EventArgs e)
        {
            if (OnRenderNext != null)
                OnRenderNext(sender, e);
        }

        protected virtual void btnPrev_Click(object sender, EventArgs e)
        {
            if (OnRenderPrevious != null)
                OnRenderPrevious(sender, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_signUpArgs != null)
            {
                _signUpArgs.PropertyChanged += SignUpArgs_PropertyChanged;
                Disposed += delegate { _signUpArgs.PropertyChanged -= SignUpArgs_PropertyChanged; };
            }
            OnValidation();
        }

        private void SignUpArgs_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnValidation();
        }
    }
}
