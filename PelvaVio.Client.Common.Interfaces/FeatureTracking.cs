/*
 * Times one use of a client feature and reports it with a category and feature name to the
 * IFeatureTracking service. The static factories fix each category and feature pair, and the
 * stopwatch starts in the constructor. When a factory takes a handler, the constructor runs it
 * synchronously and reports at once, so the elapsed time covers only the handler. Factories
 * without a handler return a running instance, and the caller must call OnSuccess when the feature
 * finishes. OnSuccess may be called once per instance.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using PelvaVio;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Status;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen.Exceptions;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.FeatureTracking;

namespace PelvaVio.Client.Common.Interfaces
{
	public class FeatureTracking
	{
		public delegate void Handler();

		/// <summary>
		/// Category and feature are passed together to TrackingDetails when success is reported.
		/// </summary>
		readonly string _category;
		readonly string _feature;
		readonly Handler _handler;
		/// <summary>
		/// Set only after Track returns, so a second OnSuccess call throws.
		/// </summary>
		bool _successCalled;
		/// <summary>
		/// Started in the constructor and stopped in OnSuccess; Elapsed becomes the reported time.
		/// </summary>
		readonly Stopwatch _watch = new Stopwatch();

		/// <summary>
		/// Private, so instances come only from the factory methods below.
		/// </summary>
		FeatureTracking(string category, string feature, Handler handler)
		{
			_handler = handler;
			_category = category;
			_feature = feature;
			_watch.Start();
			// With a null handler nothing is reported here and the caller owns the OnSuccess call.
			if (_handler != null)
			{
				// If the handler throws, OnSuccess is skipped, the exception leaves the
				// constructor, and nothing is tracked.
				_handler();
				OnSuccess();
			}
		}

		public static FeatureTracking CreateAttachByDragAndDropToolbar(Handler handler)
		{
			return new FeatureTracking("Attach", "DragAndDropToolbar", handler);
		}

		public static FeatureTracking CreateAttachByDragAndDropDialog(Handler handler)
		{
			return new FeatureTracking("Attach", "DragAndDropDialog", handler);
		}

		/// <summary>
		/// Passes no handler, so the caller calls OnSuccess after the scan attaches.
		/// </summary>
		public static FeatureTracking CreateAttachByTwainScanner()
		{
			return new FeatureTracking("Attach", "TwainScanner", null);
		}

		public static FeatureTracking CreateAttachByScanSnap()
		{
			return new FeatureTracking("Attach", "ScanSnap", null);
		}

		public static FeatureTracking CreateAttachByBrowse(Handler handler)
		{
			return new FeatureTracking("Attach", "BrowseLocal", handler);
		}

		public static FeatureTracking CreateAttachByInboxAllFolders()
		{
			return new FeatureTracking("Attach", "AllFolders", null);
		}

		public static FeatureTracking CreateAttachByInboxInbox()
		{
			return new FeatureTracking("Attach", "Inbox", null);
		}

		public static FeatureTracking CreateAddCompany(Handler handler)
		{
			return new FeatureTracking("Company", "Add", handler);
		}

		/// <summary>
		/// The feature name depends on the flag: reconnect true gives "WebDAV"/"Reconnect", false
		/// gives "WebDAV"/"Map".
		/// </summary>
		public static FeatureTracking CreateMapWebDAV(Handler handler, bool reconnect)
		{
			return new FeatureTracking("WebDAV", reconnect ? "Reconnect" : "Map", handler);
		}

		public static FeatureTracking CreateShowLaunchPad()
		{
			return new FeatureTracking("Launchpad", "Show", null);
		}

		public static FeatureTracking CreateOpenWebDAV(Handler handler)
		{
			return new FeatureTracking("WebDAV", "Open", handler);
		}

		public static FeatureTracking CreateOpenCompany()
		{
			return new FeatureTracking("Company", "Open", null);
		}

		/// <summary>
		/// The feature name depends on the flag: automatic true gives "Backup"/"Automatic", false
		/// gives "Backup"/"Manual".
		/// </summary>
		public static FeatureTracking CreateBackup(Handler handler, bool automatic)
		{
			return new FeatureTracking("Backup", automatic ? "Automatic" : "Manual", handler);
		}
		/// <summary>
		/// Restore shares the "Backup" category, so it is grouped with backups.
		/// </summary>
		public static FeatureTracking CreateRestore(Handler handler)
		{
			return new FeatureTracking("Backup", "Restore", handler);
		}

		public void OnSuccess()
		{
			// Reporting twice would record the feature twice, so a repeat call throws.
			if (_successCalled)
			{
				throw new InvalidOperationException();
			}
			_watch.Stop();
			// The time is taken after Stop, so it measures construction to this call.
			ServiceManager.Instance.Get<IFeatureTracking>().Track(this, new TrackingDetails(_feature).SetCategory(_category).SetElapsedTime(_watch.Elapsed));
			_successCalled = true;
		}
	}
}
