/*
 * Runs the fix on a separate STA worker thread and reports its progress, status text and outcome
 * through change-notified properties. Start stores the dispatch control and fix type, then
 * launches Run, which first calls SV.Shutdown and then the SV or QB steps chosen by the fix type,
 * passing SetStatus as their progress callback. Property changes and the final Completed event go
 * through the dispatch control's Invoke when one was given, so handlers run on that control's
 * thread. Completed is raised after success and failure alike.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VistaQBFix
{
    /// <summary>
    ///   <para>Applies the fix in a separate worker thread. The main thread can periodically check
    /// progress and handle events.</para>
    /// 	<para>This enables the UI to spin responsively while the slow work of this fix continues.</para>
    /// </summary>
    public class QBFixer : INotifyPropertyChanged
    {
        // Called at the end of the fix, success or failure.
        public event EventHandler Completed;

        // If subscribed, puts safe use of the PropertChanged event (e.g. cross-thread UI 
        // refreshes) in the hands of a calling service (e.g. the view).
        public event PropertyChangedEventHandler PropertyChanged;

        public bool _success;
        // Percentage from 0 to 100.
        public int _progress;
        // User-facing message that explains for activity.
        public string _statusText;

        /// <summary>
        /// Manual-reset, so once Run signals it, it stays signalled.
        /// </summary>
        ManualResetEvent _complete = new ManualResetEvent(false);
        /// <summary>
        /// Set by Cancel and read through Canceled; being manual-reset, it stays set once set.
        /// </summary>
        ManualResetEvent _cancel = new ManualResetEvent(false);
        /// <summary>
        /// When null, PropertyChanged and Completed are raised directly on the worker thread.
        /// </summary>
        Control _dispatch;
        FixType _fixType;

        public QBFixer()
        {
            _success = false;
            _progress = 0;
            _statusText = Resources.InitMsg;
            // Subscribing this empty handler keeps PropertyChanged non-null, so OnChangeProperty
            // can raise it without a null check.
            PropertyChanged += QBFixer_PropertyChanged;
            Program.Log("QBFixer created");
        }

        public int Progress
        {
            get { return _progress; }
            protected set
            {
                _progress = value;
                OnChangeProperty("Progress");
            }
        }

        public bool Success
        {
            get { return _success; }
            protected set
            {
                _success = value;
                OnChangeProperty("Success");
            }
        }

        public string StatusMessage 
        {
            get { return _statusText; }
            protected set
            {
                _statusText = value; 
                OnChangeProperty("StatusMessage");
            }
        }

        private void OnChangeProperty(string name)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(name);
            // Invoke is synchronous, so the worker waits until the dispatch thread has handled the
            // change before continuing.
            if (_dispatch != null)
                _dispatch.Invoke(PropertyChanged, new object[] { this, args });
            else
                PropertyChanged(this, args);
        }

        private void SetStatus(int percent, string message, params object[] args)
        {
            // Clamps the percentage into 0 to 100, so -5 becomes 0 and 150 becomes 100.
            Progress = Math.Min(100, Math.Max(0, percent));
            if (args.Length > 0)
            {
                // If the placeholders don't match the arguments, the exception is swallowed and
                // the unformatted text is shown; for example, "Step {1}" with one argument throws,
                // so the text stays "Step {1}".
                try
                {
                    message = string.Format(message, args);
                }
                catch
                {
                }
            }

            StatusMessage = message;
        }

        private void QBFixer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #region Initialization
        /// <summary>
        /// Hands out the private Cancel method as a delegate that callers can attach to an event
        /// such as a button click.
        /// </summary>
        public EventHandler CancelProcess()
        {
            return Cancel;
        }

        void Cancel(object sender, EventArgs args)
        {
            Program.Log("QBFixer.Cancel() - Attempting to cancel...");
            _cancel.Set();
        }

        bool Canceled
        {
            // A zero timeout tests the signal without blocking; it reads true from the first
            // Cancel call onward.
            get { return _cancel.WaitOne(0, false); }
        }
        #endregion
        #region Execution

        public void Start(Control dispatch, FixType fixType)
        {
            _dispatch = dispatch;
            _fixType = fixType;
            Thread thread = new Thread(Run);
            thread.Name = GetType().FullName;
            // The worker gets a single-threaded apartment rather than the default.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Program.Log("QBFixer.Start() - Worker thread started...");
        }

        void Run()
        {
            try
            {
                // Shut down if we're running.
                Program.Log("QBFixer.Run() - Shutting down BelnoRen...");
                SV.Shutdown(SetStatus);

                if (_fixType == FixType.RegisterBelnoRenOnly)
                {
                    Program.Log("QBFixer.Run() - Registering BelnoRen...");
                    SV.Register(SetStatus);
                }
                else if (_fixType == FixType.UnregisterBelnoRenOnly)
                {
                    Program.Log("QBFixer.Run() - Unregistering BelnoRen...");
                    SV.Unregister(SetStatus);
                }
                else if (_fixType == FixType.VistaFixOnly)
                {
                    Program.Log("QBFixer.Run() - Checking QuickBooks...");
                    QB.FixAcl(SetStatus);
                }
                else if (_fixType == FixType.VistaFixAndRegisterBelnoRen)
                {
                    Program.Log("QBFixer.Run() - Checking QuickBooks...");
                    // An ApplicationException from QB.FixAcl is ignored so registration still
                    // runs; any other exception reaches the outer handler and skips registration.
                    try
                    {
                        QB.FixAcl(SetStatus);
                    }
                    catch (ApplicationException)
                    {
                        // Continue with the fix- hopefully a user is just 
                        // trying to re-register SV for a new user.
                    }

                    Program.Log("QBFixer.Run() - Registering BelnoRen...");
                    SV.Register(SetStatus);
                }

                // Reached only when no exception escaped the steps, including for a fix type that
                // matches no branch.
                Success = true;
                Program.Log("QBFixer.Run() - Success...");
            }
            catch (ThreadAbortException)
            {
                // Rethrows so an aborted thread is not reported as an ordinary failure.
                throw;
            }
            catch (Exception exc)
            {
                Program.Log(exc.ToString());
                // On failure the bar resets to 0, the exception message becomes the status, and
                // Success stays false.
                SetStatus(0, exc.Message);
            }
            finally
            {
                // Signalled before Completed is raised, on both the success and the failure path.
                _complete.Set();
                // Run the completion delegate.
                if (Completed != null)
                {
                    // Completed is wrapped in a new EventHandler so Invoke can call every
                    // subscriber on the dispatch thread.
                    if (_dispatch == null)
                        Completed(this, EventArgs.Empty);
                    else
                        _dispatch.Invoke(new EventHandler(Completed), new object[] { this, EventArgs.Empty });
                }
            }
        }
        #endregion
    }
}
