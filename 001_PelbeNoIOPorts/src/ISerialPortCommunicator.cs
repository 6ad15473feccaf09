using System;

namespace PelbeNo.IO.Ports
{
	/// <summary>
	/// Generic interface for serial protocol communications
	/// NOTE: Implementing classes need an overload for open such that it takes a string param representnig the commuinications port
	/// its going to open,this interface makes no assumptions on the form of the port, with the assumption being that the hardware
	/// drivers should know best what kind of port name they need for an open
	/// </summary>
	public interface ISerialPortCommunicator : IFentetroCommunicator
	{
		#region Properties

		/// <summary>
		/// Identifies whether the communications port is open or no
		/// </summary>
		bool IsPortOpen { get; }

		/// <summary>
		/// Network address for communicators that use TCP instead of a COM port.
		/// </summary>
		string HostAddress { get; set; }

		bool RTS { get; }

		#endregion

		#region Events

		/// <summary>
		///     This will get called when some sort of connection problem has occurred, and the port should be closed and re-created
		/// </summary>
		event EventHandler<PortConnectionEventArgs> LostPortConnection;

		/// <summary>
		///     Event raised when a message was received off the port
		/// </summary>
		event EventHandler<RawDataReceivedEventArgs> RawDataReceived;

		#endregion

		#region Methods

		/// <summary>
		/// Changes the BaudRate
		/// </summary>
		void ChangeBaudRate(int baudRate);

		/// <summary>
		/// Returns the BaudRate
		/// </summary>

		int GetBaudRate();
		/// <summary>
		///     Sends a command and waits T milleseconds for a response, if one wasn't received returns an empty string. Method will
		///     be a blocking method until a response is received or the timeout expies.
		/// </summary>
		SendCommandCompletedArgs SendCommand(ISerialCommand command, int millisecondsWaitForResponse);

		/// <summary>
		///     Sets the BREAK signal on the open port.
		/// </summary>
		void SetBreak(bool breakState);

		/// <summary>
		///     Clears or sets the DTR control signal on the open port - XBee development boards use this signal to enable AT mode,
		/// </summary>
		void SetDTR(bool dtrEnable);

		/// <summary>
		///     Clears or sets the RTS control signal on the open port.
		/// </summary>
		void SetRTS(bool rtsEnable);

		/// <summary>
		/// Turns parsing of received data on or off.
		/// </summary>
		void EnableCcmParsing(bool enable);

		#endregion Methods
	}

	/// <summary>
	/// State of a module lock request, from Neutral through Pending to Success or Fail.
	/// </summary>
	public enum SerialCommandCenterModuleLockState
	{
		Neutral,
		Pending,
		Success,
		Fail
	}
}
