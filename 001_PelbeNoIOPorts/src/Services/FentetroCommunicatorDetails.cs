/*
 * Records one communicator with its address and device type, and stamps ConnectedDateTime with the
 * local time at creation, which the collection service uses for ordering.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.Services
{
	public class FentetroCommunicatorDetails : IFentetroCommunicatorDetails
	{
		public FentetroCommunicatorDetails(IFentetroCommunicator communicator, string zigbeeAddress, DeviceType deviceType)
		{
			Communicator = communicator;
			ZigbeeAddress = zigbeeAddress;
			DeviceType = deviceType;
			ConnectedDateTime = DateTime.Now;
		}

		public DateTime ConnectedDateTime { get; }
		public IFentetroCommunicator Communicator { get; }
		public string ZigbeeAddress { get; }
		public DeviceType DeviceType { get; }
	}
}
