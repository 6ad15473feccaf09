/*
 * Adds TCP host details, a connection flag, fire-and-forget sending and an event for a dropped
 * connection to the common communicator.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.IP
{
	public interface ITcpCommunicator : IDisposable, IFentetroCommunicator
	{
		#region Properties

		string HostName { get; }
		string MacAddress { get; }
		bool Connected { get; }
		DeviceType DeviceType { get; }
		#endregion

		#region Methods

		void SendCommandAsync(ISerialCommand command);

		#endregion

		event EventHandler<TcpCcm> LostPortConnection;
    }
}
