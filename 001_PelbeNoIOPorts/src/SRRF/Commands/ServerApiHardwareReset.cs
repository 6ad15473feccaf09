using System.Threading;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerApiHardwareReset
	{
		private readonly ISerialPortCommunicator _serialPortCommunicator;


		public ServerApiHardwareReset(ISerialPortCommunicator serialPortCommunicator)
		{
			_serialPortCommunicator = serialPortCommunicator;
		}

		/// <summary>
		/// Uses the same DTR pulse as entering API mode but leaves RTS untouched, and blocks the
		/// caller for about 260 ms.
		/// </summary>
		public void Send()
		{
			//DTR Transition- This sequence starts with DTR level high for about 10 msec, an on-and-off cycle of DTR for about 250 msec with low level, 
			//after leaving the low level, it becomes high.

			_serialPortCommunicator.SetDTR(true);

			Thread.Sleep(10);

			_serialPortCommunicator.SetDTR(false);

			Thread.Sleep(250);
		}

	}
}
