// Stand-in for QuickBooks (a host program), written for this project: starts it in the client's process.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace QuickBooks.StandIn
{
    /// <summary>
    /// Starts the stand-in QuickBooks beside the client: its main window runs on its own thread
    /// until it is closed or the client unloads it. The company file named by QUICKBOOKS_OPEN is
    /// opened at start.
    /// </summary>
    public class QuickBooksHost : IDisposable
    {
        private readonly Thread _thread;
        private MainWindow _window;
        private readonly ManualResetEvent _started = new ManualResetEvent(false);

        public QuickBooksHost()
        {
            _thread = new Thread(Run);
            _thread.Name = "QuickBooks (stand-in)";
            _thread.IsBackground = true;
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            _started.WaitOne(30000);
        }

        /// <summary>The folder of the company data set, beside this assembly.</summary>
        public static string CompaniesFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(QuickBooksHost).Assembly.Location), "QuickBooks Companies"); }
        }

        private void Run()
        {
            try
            {
                Interop.QBFC7.QuickBooksCompany.SetRunning(null);
                _window = new MainWindow();
                _window.HandleCreated += delegate { _started.Set(); };
                string open = Environment.GetEnvironmentVariable("QUICKBOOKS_OPEN");
                if (!string.IsNullOrEmpty(open))
                    _window.Shown += delegate { _window.OpenCompany(open); };
                Application.Run(_window);
            }
            finally
            {
                Interop.QBFC7.QuickBooksCompany.SetStopped();
                _started.Set();
            }
        }

        public void Dispose()
        {
            MainWindow window = _window;
            if (window != null && !window.IsDisposed)
            {
                try
                {
                    window.Invoke(new MethodInvoker(window.Close));
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
            _thread.Join(10000);
        }
    }
}
