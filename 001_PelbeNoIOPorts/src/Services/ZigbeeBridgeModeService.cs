/*
 * Reads and writes the settings of a Zigbee command module through a serial-port service built for
 * its communicator. The service is marked ZigbeeTcp when the communicator implements
 * ITcpCommunicator and Zigbee otherwise. RetrieveAllZigbeeInformation reads version, address and
 * channel, in that order, into a ZigbeeConfiguration, while the two assign methods each write one
 * setting and then commit it. Each request returns a response object or null.
 */
namespace PelbeNo.IO.Ports.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.NetworkInformation;
	using System.Threading;
	using IP;
	using Zigbee.DeviceSettings.Messages;

	public class ZigbeeBridgeModeService
	{
		private readonly ISerialPortService _serialPortService;

		public ZigbeeBridgeModeService(IFentetroCommunicator fentetroCommunicator)
		{
			var isTcp = fentetroCommunicator is ITcpCommunicator;

			var messageFactory = new UsbDevice.CcmMessageFactory(fentetroCommunicator);

			this._serialPortService = new SerialPortService(fentetroCommunicator,
			                                                isTcp
			                                                ? PelbeNo.Common.Enums.DeviceType.ZigbeeTcp
			                                                : PelbeNo.Common.Enums.DeviceType.Zigbee,
			                                                messageFactory);
		}

		/// <summary>
		/// Returns null at the first request that gets no response, so a partly filled
		/// configuration is never returned. The responses to the final retry and address requests
		/// are ignored.
		/// </summary>
		public ZigbeeConfiguration RetrieveAllZigbeeInformation()
		{
			var zigbeeConfiguration = new ZigbeeConfiguration();

			// Magically this works with some sleep and then functionality
			Thread.Sleep(1000);

			// Get Version
			var versionClientCcmVersion = this._serialPortService.SendServerCcmVersion();

			if (versionClientCcmVersion != null)
			{
				zigbeeConfiguration.Version = versionClientCcmVersion.Version;
			}
			else
			{
				return null;
			}

			// Get Zigbee Address
			var zigbeeAddressClientAcknowledgeCommandModuleZigbeeAddress = this._serialPortService.SendServerCcmZigbeeAddress();
			if (zigbeeAddressClientAcknowledgeCommandModuleZigbeeAddress != null)
			{
				zigbeeConfiguration.Address = zigbeeAddressClientAcknowledgeCommandModuleZigbeeAddress.ZigbeeAddress;
			}
			else
			{
				return null;
			}

			// Get Zigbee Channel
			var clientZigbeeChannelResponse = this._serialPortService.SendServerCcmZigbeeChannel(null);
			if (clientZigbeeChannelResponse != null)
			{
				// Picks the first listed channel that contains the reported text. A reported 1
				// would match 10, since no earlier entry contains it. With no match, Channel stays
				// null.
				zigbeeConfiguration.Channel =
				ZigbeeConfiguration.Channels.FirstOrDefault(z => z.Contains(clientZigbeeChannelResponse.Channel));
			}
			else
			{
				return null;
			}

			this._serialPortService.SendServerCcmRadioRetry();
			// Sets the module's own address to the serial module manager's address once the
			// configuration has been read.
			this._serialPortService.SendServerCcmMyAddress(SerialCommandCenterModuleManager.Instance.Address);
			return zigbeeConfiguration;
		}

		/// <summary>
		/// The commit is sent only after the module answers the change, and the commit's own
		/// response is not checked. Null means the change got no answer.
		/// </summary>
		public ClientCcmZigbeeChannel AssignZigbeeChannel(string channel)
		{
			var response = this._serialPortService.SendServerCcmZigbeeChannel(channel);
			if (response != null)
			{
				this._serialPortService.SendServerCcmCommitSettings();

				return response;
			}

			return null;
		}

		public ClientCcmMyAddress AssignZigbeeMyAddress(short address)
		{
			var response = this._serialPortService.SendServerCcmMyAddress(address);
			if (response != null)
			{
				this._serialPortService.SendServerCcmCommitSettings();

				return response;
			}

			return null;
		}

		/// <summary>
		/// Returns the MAC string that sorts last among all network interfaces, or null when there
		/// are none.
		/// </summary>
		public static string GetFirstMacAddress()
		{
			return GetAvailableMacAddresses().FirstOrDefault();
		}

		static IEnumerable<string> GetAvailableMacAddresses()
		{
			var networkInterfaceList = NetworkInterface.GetAllNetworkInterfaces();
			if (!networkInterfaceList.Any())
			{
				return new List<string>();
			}

			return networkInterfaceList.Select(x => x.GetPhysicalAddress().ToString()).OrderByDescending(x => x).ToList();
		}
	}

	public class ZigbeeConfiguration
	{
		public string Address { get; set; }
		public Version Version { get; set; }
		public string Channel { get; set; }

		/// <summary>
		/// Channel is only ever set to one of these entries or left null.
		/// </summary>
		public static string[] Channels = new[] {"0C",
		                                         "0D",
		                                         "0E",
		                                         "0F",
		                                         "10",
		                                         "11",
		                                         "12",
		                                         "13",
		                                         "14",
		                                         "15",
		                                         "16",
		                                         "17"};
	}
}
