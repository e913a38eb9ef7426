using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Configuration;
using PelvaVio.Client.BusinessObjects;
using System.IO;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	internal class HttpRaw
	{
		private static readonly string UserAgent = typeof(HttpRaw).Assembly.FullName;

		/// <summary>
		/// length below 0 means unknown, which sends the body chunked; GET and DELETE never send a
		/// body.
		/// </summary>
		public static T Send<T>(string method, Uri location, NameValueCollection headers, Stream request, long length, Converter<HttpWebResponse, T> read)
		{
			var req = (HttpWebRequest)WebRequest.Create(location);
			req.Method = method;
			if (StringComparer.OrdinalIgnoreCase.Equals(method, "GET") || StringComparer.OrdinalIgnoreCase.Equals(method, "DELETE"))
				length = 0;
			else if (length > 0)
				req.ContentLength = length;

			// Content-Type and Accept must go through their typed properties, and they are removed
			// so the header loop does not set them again. This mutates the caller's collection.
			if (headers["Content-Type"] != null)
			{
				req.ContentType = headers["Content-Type"];
				headers.Remove("Content-Type");
			}

			if (headers["Accept"] != null)
			{
				req.Accept = headers["Accept"];
				headers.Remove("Accept");
			}

			// Every request carries the current lock token, replacing any value the caller passed.
			if (headers["Lock-Token"] == null)
				headers.Add("Lock-Token", LockToken.UniqueId);
			else
				headers["Lock-Token"] = LockToken.UniqueId;

			req.UserAgent = UserAgent;
			req.KeepAlive = true;
			req.SendChunked = length < 0;
			req.AllowAutoRedirect = false;
			req.UseDefaultCredentials = false;
			req.AllowWriteStreamBuffering = length >= 0 && length < Int16.MaxValue; //only small bodies with a known length are buffered, large buffers can exhaust memory in 32 bit processes
			req.Timeout = 6 * 60 * 1000; //6 minute timeout on read & write, we will have additional timeouts elsewhere, but it would be good to not block forever, and this timeout is available
			req.ReadWriteTimeout = 6 * 60 * 1000; //6 minute timeout on read & write, we will have additional timeouts elsewhere, but it would be good to not block forever, and this timeout is available
			req.AutomaticDecompression = DecompressionMethods.None;
			req.ServicePoint.UseNagleAlgorithm = false; //be smart about this... i.e. you want to ask for lots of info in a single call (by doing it all at once), but you want to send the info as fast as you can without waiting for more. (If you can intelligently combine things, then this would be mildly useful... i.e. HTTP POST that has files you are sending along, you'd buffer for a few mb or so, giving slightly more time for nagel to run. BUT that would slow down the UI, so you want the user to see the progress bars go up more smoothly.
			req.ServicePoint.Expect100Continue = false; //should be true if you aren't sure the other end is still around, and you don't want to send a lot of data of them (i.e. a file upload). It adds a lot of latency, so makes sense only when the other conditions apply.

			req.ServicePoint.ConnectionLimit = 25; //maximum number of concurrent connections to the service

			
			req.ServicePoint.ConnectionLeaseTimeout = 6 * 60 * 1000;
			foreach (string key in headers.Keys)
				req.Headers[key] = headers[key];

			// Opens the request stream even for a zero-length non-GET body, so DELETE and empty
			// POSTs still send Content-Length 0.
			if (length > 0 || length == 0 && !"GET".Equals(method, StringComparison.OrdinalIgnoreCase))
			{
				using (var s = req.GetRequestStream())
					CopyBytes(request, s, length);
			}

			using (var rsp = (HttpWebResponse)req.GetResponse())
				return read(rsp);
		}

		/// <summary>
		/// Copies exactly nBytes, or until end of stream when nBytes is negative; a short positive
		/// copy throws IOException.
		/// </summary>
		public static void CopyBytes(Stream stream, Stream to, long nBytes)
		{
			byte[] buffer = new byte[65536];
			long n = nBytes < 0 ? Int64.MaxValue : nBytes;
			int read;
			while ((read = stream.Read(buffer, 0, (int)Math.Min(n, buffer.Length))) != 0)
			{
				to.Write(buffer, 0, read);
				n -= read;
			}
			if (nBytes > 0 && n != 0)
				throw new IOException("Failed to read from input stream.");
		}
	}
}
