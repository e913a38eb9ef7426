/*
 * Serializable settings holder pairing a destination string with an update flag; both are plain
 * get/set properties with no checks.
 */
using System;

namespace PelvaVio.Core.Services
{
	[Serializable]
	public class DownloadManifest
	{
		private string  _destination;
		private bool    _update;

		public DownloadManifest()
		{

		}

		public string   Destination { get { return _destination; } set { _destination = value; } }
		public bool     Update { get { return _update; } set { _update = value; } }
	}
}
