using System.Threading;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	//as of WR22 3.0 the API port can be accessed using two different ways
	//1) DTR Transition- This sequence starts with DTR level high for about 10 msec, an on-and-off cycle of DTR for about 250 msec with low level, 
	//				     and RTS level changed to high from low. After this RTS to High transition, configure SRRF WR22 port speed to 19,200 bps 8 NO 1.
	//2) RTS transition.

	public class ServerApiEnterApiMode
	{

		public ServerApiEnterApiMode(ISerialPortCommunicator serialPortCommunicator)
		{
			SerialPortCommunicator = serialPortCommunicator;
		}

		public ISerialPortCommunicator SerialPortCommunicator { get; private set; }

		public void Send()
		{
			//as of WR22 3.0 the API port can be accessed using two different ways
			//1) DTR Transition- This sequence starts with DTR level high for about 10 msec, an on-and-off cycle of DTR for about 250 msec with low level, 
			//				     and RTS level changed to high from low. After this RTS to High transition, configure SRRF WR22 port speed to 19,200 bps 8 NO 1.
			//2) RTS transition.

			SerialPortCommunicator.SetDTR(true);
			// RTS is driven low first so that the later change to high is the low-to-high
			// transition described above.
			SerialPortCommunicator.SetRTS(false);

			Thread.Sleep(10);

			SerialPortCommunicator.SetDTR(false);

			// DTR stays low for this period before RTS is raised.
			Thread.Sleep(250);

			// This method does not change the port speed; the 19,200 bps 8N1 setting described
			// above has to be applied afterwards.
			SerialPortCommunicator.SetRTS(true);

		}
	}
}
