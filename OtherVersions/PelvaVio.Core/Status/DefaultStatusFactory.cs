/*
 * Providers report status by raising events: each one subscribes its own logging handlers in its
 * constructor, then every Set, Handle or Clear call raises the matching event through
 * EventUtils.BeginInvoke with the context object as sender. AggregateEvents re-raises another
 * source's events as this provider's own, so nested tasks funnel into one stream.
 */
using System;

namespace PelvaVio.Core.Status
{
	/// <summary>
	/// A service factory used to retrieve appropriate implementations of the IStatusProvider interface.
	/// </summary>
	[ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Singleton, typeof(IStatusFactory), Priority = ServiceLoadPriority.Default)]
	internal sealed class DefaultStatusFactory : IStatusFactory
	{
		public IStatusProvider Make(object contextObject)
		{
			return new DefaultStatusProvider(contextObject);
		}

		/// <summary>
		/// A default implementation only concerned with logging...
		/// </summary>
		private sealed class DefaultStatusProvider : IStatusProvider, IStatusEvents
		{
			private static Core.Log.ILog Logger = Core.Log.LogManager.GetLogger();

			private readonly object _statusSender;

			internal DefaultStatusProvider(object statusSender)
			{
				_statusSender = statusSender;
				// A null context object makes the provider itself the sender reported to handlers.
				if (_statusSender == null)
					_statusSender = this;

				// The logging handlers are attached before any caller can subscribe, so they come
				// first in each invocation list.
				OnClearStatus += DefaultStatusProvider_OnClearStatus;
				OnError += DefaultStatusProvider_OnError;
				OnProgress += DefaultStatusProvider_OnProgress;
				OnStatusMessage += DefaultStatusProvider_OnStatusMessage;
			}

			private void DefaultStatusProvider_OnStatusMessage(object sender, StatusMessageEventArgs args)
			{
				Logger.Info(string.Format("Task '{0}': {1}", sender, args.Data));
			}

			private void DefaultStatusProvider_OnProgress(object sender, ProgressChangeEventArgs args)
			{
				Logger.Info(string.Format("Task '{0}' is {1}% complete of {2} total.", sender, args.Data.Percentage, args.Data.Maximum));
			}

			private void DefaultStatusProvider_OnError(object sender, ErrorDetailEventArgs args)
			{
				Logger.Info(string.Format("Task '{0}' raised error: {1}\n{2}", sender, args.Data.Message, args.Data.StackTrace));
			}

			private void DefaultStatusProvider_OnCompleted(object sender, EventArgs e)
			{
				Logger.Info(string.Format("Task '{0}' completed.", sender));
			}

			/// <summary>
			/// Clearing is not logged.
			/// </summary>
			private void DefaultStatusProvider_OnClearStatus(object sender, EventArgs e)
			{ }

			private object Sender
			{
				get { return _statusSender; }
			}

			void IStatusProvider.SetStatusMessage(string text)
			{
				if (text == null)
					text = string.Empty;

				// BeginInvoke marshals each handler onto its Control's thread when it has one and
				// calls the rest directly, logging a handler's exception instead of throwing it.
				EventUtils.BeginInvoke("OnStatusMessage", OnStatusMessage, Sender, new StatusMessageEventArgs(text));
			}

			/// <summary>
			/// The -1 starting values make the first SetProgress call raise, even for (0, 0).
			/// </summary>
			private int _progressCurrent = -1;
			private int _progressMax = -1;
			void IStatusProvider.SetProgress(int current, int max)
			{
				// Repeated identical values raise nothing. The fields keep the raw arguments while
				// the event gets clamped values: (150, 100) stores 150 but reports 100 of 100.
				if (_progressCurrent != current || _progressMax != max)
				{
					EventUtils.BeginInvoke("OnProgress", OnProgress, Sender, new ProgressChangeEventArgs(
						new ProgressAmount(_progressCurrent = current, _progressMax = max)));
				}
			}

			/// <summary>
			/// Resets the message, sets progress to 0 of 0 (raised only if it changed), then raises
			/// OnClearStatus.
			/// </summary>
			void IStatusProvider.Clear()
			{
				((IStatusProvider)this).SetStatusMessage(string.Empty);
				((IStatusProvider)this).SetProgress(0, 0);

				EventUtils.BeginInvoke("OnClearStatus", OnClearStatus, Sender, new System.EventArgs());
			}

			void IStatusProvider.HandleError(string message)
			{
				// With no exception given, a stack trace with file information is captured here,
				// at the point of the call.
				EventUtils.BeginInvoke("OnError", OnError, Sender,
					new ErrorDetailEventArgs(new ErrorDetails(message, new System.Diagnostics.StackTrace(true).ToString())));
			}

			void IStatusProvider.HandleError(string message, Exception error)
			{
				EventUtils.BeginInvoke("OnError", OnError, Sender, new ErrorDetailEventArgs(new ErrorDetails(message, error)));
			}

			/// <summary>
			/// Each source event is routed through this provider's own methods, so duplicate
			/// suppression in SetProgress also applies to aggregated progress.
			/// </summary>
			public void AggregateEvents(IStatusEvents events)
			{
				events.OnClearStatus += Aggregate_OnClearStatus;
				events.OnStatusMessage += Aggregate_OnStatusMessage;
				events.OnProgress += Aggregate_OnProgress;
				events.OnError += Aggregate_OnError;
			}

			private IStatusProvider Notify
			{
				get { return this; }
			}

			private void Aggregate_OnClearStatus(object sender, EventArgs e)
			{
				Notify.Clear();
			}

			private void Aggregate_OnError(object sender, ErrorDetailEventArgs args)
			{
				Exception ex;
				// An error that carries an exception keeps it; otherwise only the message is
				// passed on and a new stack is captured here.
				if (args.Data.GetException(out ex))
					Notify.HandleError(args.Data.Message, ex);
				else
					Notify.HandleError(args.Data.Message);
			}

			private void Aggregate_OnProgress(object sender, ProgressChangeEventArgs args)
			{
				Notify.SetProgress(args.Data.Current, args.Data.Maximum);
			}

			private void Aggregate_OnStatusMessage(object sender, StatusMessageEventArgs args)
			{
				Notify.SetStatusMessage(args.Data);
			}

			public event StatusMessageEventHandler OnStatusMessage;
			public event EventHandler OnClearStatus;
			public event ProgressChangeEventHandler OnProgress;
			public event ErrorDetailEventHandler OnError;
		}
	}
}
