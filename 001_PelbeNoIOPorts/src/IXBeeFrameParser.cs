using System;
using System.Collections.Generic;

namespace PelbeNo.IO.Ports
{
	public interface IXBeeFrameParser
	{
		/// <summary>
		/// Raised once for each complete frame assembled by Read.
		/// </summary>
		event EventHandler<RxXBeeFrameEventArgs> XBeeFrameReceived;

		/// <summary>
		/// Read() will recieve raw input from the long range sensors. It collectes the information and creates a frame of information
		/// </summary>
		/// <param name="bytes">Raw data recieved from long range sensors</param>
		void Read(IEnumerable<byte> bytes);
	}
}
