/*
 * Common contract for device links: open or close the connection, send commands, swap the message
 * factory, and receive decoded messages through events.
 */
using System;

namespace PelbeNo.IO.Ports
{
	public interface IFentetroCommunicator : IDisposable
	{
		string ComPort { get; }
		ISerialCommand LastSerialCommand { get; }

		event Action<ISerialMessage> MessageReceived;
		event EventHandler<XbeeEventArgs> XbeeMessageReceived;

		void ChangeMessageFactory(ISerialMessageFactory messageFactory);
		bool Close();
		ISerialMessageFactory GetMessageFactory();
		bool IsPortMatch(string comPort);
		bool Open();
		SendCommandCompletedArgs SendCommand(ISerialCommand command);
	}
}
