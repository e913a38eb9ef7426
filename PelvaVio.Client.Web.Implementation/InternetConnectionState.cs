/*
 * Bit flags describing an internet connection state; because of the Flags attribute, values
 * combine by bitwise OR, so LAN with PROXY gives 0x6.
 */
using System;

namespace PelvaVio.Client.Web.Implementation
{
	[Flags]
	internal enum InternetConnectionState : int
	{
		INTERNET_CONNECTION_MODEM = 0x1,
		INTERNET_CONNECTION_LAN = 0x2,
		INTERNET_CONNECTION_PROXY = 0x4,
		INTERNET_CONNECTION_OFFLINE = 0x20,
		INTERNET_CONNECTION_CONFIGURED = 0x40,
		INTERNET_RAS_INSTALLED = 0x10,
	}

}
