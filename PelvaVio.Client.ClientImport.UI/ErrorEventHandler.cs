/*
 * Routes errors reported through ExceptionHandling.OnErrors and unhandled UI thread exceptions to
 * an ErrorHandling dialog, subscribing on construction and unsubscribing on Dispose. Each error
 * gets its own background thread that shows the dialog modally and then disposes it, so the
 * raising thread is not blocked and the process can exit while a dialog is open; failures while
 * reporting are swallowed.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using PelvaVio.Core;

namespace PelvaVio.Client.ClientImport.UI {
	class ErrorEventHandler: IDisposable {
		public ErrorEventHandler() {
			PelvaVio.Core.ExceptionHandling.Instance.OnErrors += Instance_OnErrors;
			Application.ThreadException += Application_ThreadException;
		}

		void IDisposable.Dispose() {
			PelvaVio.Core.ExceptionHandling.Instance.OnErrors -= Instance_OnErrors;
			Application.ThreadException -= Application_ThreadException;
		}

		private void Instance_OnErrors(object sender, ExceptionEventArgs args) {

			try {
				HandleError(args.Exception);
			}
			catch {}
		}
		private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)    {
			try {
					HandleError(e.Exception);
				}
			catch {}
		}

		private void HandleError(Exception e) {
			Thread background = new Thread(delegate() {
				try {
					using (ErrorHandling  d = new ErrorHandling(new ExceptionEventArgs(false, e))) {
						d.ShowDialog();
					}
				}
				catch {}
			});

			background.Name = "ErrorDlg";
			background.IsBackground = true;
			background.Start();
		}
	}
}
