using System;
using System.Runtime.InteropServices;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.QuickBooks
{
	/// <summary>
	/// The callback QuickBooks informs of its events (company file open/close, the integration's
	/// menu items): each qbXML message is parsed into a QBEvent and published to the client. A
	/// message that cannot be read is logged and dropped, so QuickBooks never sees an error.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class QBEventHandler : IEventHandler
	{
		static readonly ILog Logger = LogManager.GetLogger();

		public void Inform(string strMessage)
		{
			try
			{
				QBEvent qbEvent = QBEvent.Create(strMessage);
				if (qbEvent != null)
					qbEvent.Publish();
			}
			catch (Exception e)
			{
				Logger.Warn("Could not handle QuickBooks event", e);
			}
		}
	}
}
