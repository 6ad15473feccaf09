/*
 * Contract for a networked RFID reader. Callers open or close it, start and stop listening for
 * tags, and set antenna power and mode. State changes and tag reads arrive through events, and
 * Error exposes the last failure.
 */
using System;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.RFID.Enums;
using PelbeNo.IO.Ports.RFID.EventArguments;

namespace PelbeNo.IO.Ports.RFID
{
	public interface IRfidCommunicator
	{
		RfidConnectionState ConnectionState { get; }
		string IpAddress { get; }
		string MacAddress { get; }
		bool IsListening { get; }
		RfidMode RfidMode { get; }

		Exception Error { get; }

		event EventHandler<RfidConnectionStateChangedEventArgs> ConnectionStateChanged;
		event EventHandler<TagReadEventArgs> TagRead;

		bool OpenPort();
		void ClosePort();

		bool StartListening();
		void StopListening();

		bool Refresh();

		void SetAntennaPower(double power);
		void SetMode(RfidMode mode);
    }
}
