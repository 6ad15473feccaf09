/*
 * Event data carrying the new connection state of an RFID reader, raised whenever that state
 * changes.
 */
using System;
using PelbeNo.IO.Ports.RFID.Enums;

namespace PelbeNo.IO.Ports.RFID.EventArguments
{
	public class RfidConnectionStateChangedEventArgs : EventArgs
	{
		public RfidConnectionStateChangedEventArgs(RfidConnectionState connectionState)
		{
			ConnectionState = connectionState;
		}

		public RfidConnectionState ConnectionState { get; private set; }
	}

}
