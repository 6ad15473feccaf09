/*
 * Discovers network devices by type and keeps the results across calls. FindDevices clears earlier
 * results of the requested types and then runs one search per distinct type. Ethernet bridges come
 * from Digi discovery and an mDNS query. EMV readers come from a TCP connect sweep of the 255
 * hosts sharing the first three bytes of each local IPv4 address. Star printers answer a UDP
 * broadcast on a callback. All results go into one list under its lock. Swept and broadcast
 * devices get their MAC address from running ping and arp and parsing the arp output.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using DeviceType = PelbeNo.Common.Enums.DeviceType;

namespace PelbeNo.IO.Ports.IP
{
	public class TcpDeviceFinder : ITcpDeviceFinder
	{
		#region Fields

		/// <summary>
		/// Written from pool threads and the UDP receive callback; every access locks on this list.
		/// </summary>
		private readonly List<ITcpDeviceFindResult> _foundCommunicators = new List<ITcpDeviceFindResult>();
		/// <summary>
		/// Last address bytes of hosts that accepted the EMV port during the current subnet sweep.
		/// </summary>
		private readonly ConcurrentBag<byte> _emvDevicesFound = new ConcurrentBag<byte>();
		/// <summary>
		/// Set by the worker for host 255 to end the wait on a subnet sweep.
		/// </summary>
		private readonly ManualResetEvent _emvReaderManualResetEvent = new ManualResetEvent(false);

		#endregion Fields

		#region Constants

		private const int EmvReaderPort = 10009;

		#endregion

		/// <summary>
		/// Duplicate types are searched once. The method returns a snapshot array of the requested
		/// types.
		/// </summary>
		public async Task<IEnumerable<ITcpDeviceFindResult>> FindDevices(params DeviceType[] deviceTypes)
		{
			var uniqueDeviceTypes = deviceTypes.Distinct().ToArray();

			ClearCommunicators(uniqueDeviceTypes);

			foreach (var deviceType in uniqueDeviceTypes)
			{
				switch (deviceType)
				{
					case DeviceType.EthernetCcm:
						await FindEthernetCcms();
						break;
					case DeviceType.StarEmvReader:
						FindEmvReaders();
						break;
					case DeviceType.StarPrinter:
						FindStarPrinters();
						// Printer replies arrive on a callback, so only those received during this
						// pause make it into this call's result.
						await Task.Delay(1000);
						break;
				}
			}

			return GetCommunicators(deviceTypes);
		}

		#region StarPrinter Search

		/// <summary>
		/// Created once and reused by later printer searches; its receive loop keeps running after
		/// FindDevices returns.
		/// </summary>
		private UdpClient _starPrinterClient;

		/// <summary>
		/// Runs synchronously: for each local address it queues 255 connect probes and blocks until
		/// the sweep signals completion, then records the hits.
		/// </summary>
		private void FindEmvReaders()
		{
			var ipAddresses = GetIpAddresses();

			foreach (var ip in ipAddresses)
			{
				var ipBytes = ip.GetAddressBytes();
				_emvReaderManualResetEvent.Reset();
				// Drains the hits left over from the previous subnet.
				while (_emvDevicesFound.TryTake(out _))
				{
				}
				// The byte counter runs from 1 to 255 and stops when i++ wraps 255 to 0, so
				// exactly 255 work items are queued.
				for (byte i = 1; i > 0; i++)
				{
					ThreadPool.QueueUserWorkItem(x =>
					{
						var fourth = (byte)x;
						var thisIp = new IPAddress(new[] { ipBytes[0], ipBytes[1], ipBytes[2], fourth });

						var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

						var result = socket.ConnectTimeout(new IPEndPoint(thisIp, EmvReaderPort), TimeSpan.FromMilliseconds(15));

						if (result && socket.Connected)
						{
							// Only the last byte is kept; the first three are rebuilt from ipBytes
							// when results are recorded.
							_emvDevicesFound.Add(thisIp.GetAddressBytes()[3]);
							socket.Close();
						}
						else
						{
							socket.Close();
						}

						// The worker for host 255 releases the wait after a 300 ms pause, which
						// gives earlier probes time to finish.
						if (fourth == 255)
						{
							Thread.Sleep(300);
							_emvReaderManualResetEvent.Set();
						}

					}, i);
				}
				_emvReaderManualResetEvent.WaitOne();

				// Each hit becomes a result with version 1.0 and a MAC from GetMacAddress, which
				// runs ping and arp once per hit.
				_emvDevicesFound.ForEach(x =>
				{
					var foundIp = string.Join(".", ipBytes[0], ipBytes[1], ipBytes[2], x);

					this.AddCommunicator(DeviceType.StarEmvReader, this.GetMacAddress(foundIp), foundIp, "1.0");
				});
			}
		}

		/// <summary>
		/// Broadcasts the ASCII text STR_BCAST to UDP port 22222 and listens for replies on the
		/// same client.
		/// </summary>
		private void FindStarPrinters()
		{
			// open up a udp socket on any port, broadcast the STR_BCAST, and
			// spin up a listening thread for responses...

			if (_starPrinterClient == null)
			{
				// Binding to any address on port 0 lets the system choose a free local port.
				_starPrinterClient = new UdpClient(new IPEndPoint(IPAddress.Parse("0.0.0.0"), 0));
				_starPrinterClient.EnableBroadcast = true;
			}

			var endPoint = new IPEndPoint(IPAddress.Broadcast, 22222);
			var bytes = Encoding.ASCII.GetBytes("STR_BCAST");

			_starPrinterClient.Send(bytes, bytes.Length, endPoint);

			BeginStarPrinterReceive();
		}

		private void BeginStarPrinterReceive()
		{
			try
			{
				_starPrinterClient.BeginReceive(StarPrinterReceive, null);
			}
			catch (Exception)
			{
				// ignored
			}
		}

		/// <summary>
		/// An EndReceive error ends the loop; every other reply, matched or not, is followed by
		/// another receive.
		/// </summary>
		private void StarPrinterReceive(IAsyncResult ar)
		{
			byte[] receivedBytes;
			var endpoint = new IPEndPoint(0, 0);
			try
			{
				receivedBytes = _starPrinterClient.EndReceive(ar, ref endpoint);
			}
			catch (Exception)
			{
				// ignored
				return;
			}

			var expected = Encoding.ASCII.GetBytes("STR_BCAST");
			// A reply counts only when it starts with the same 9 bytes and carries more after
			// them.
			if (ArrayEquals(receivedBytes.Take(expected.Length).ToArray(), expected)
				&& receivedBytes.Length > expected.Length)
			{
				receivedBytes = receivedBytes.Skip(expected.Length).ToArray();
				// Keeps bytes 0x20 through 0x7A, from space to lowercase z, so control bytes and
				// the characters {|}~ are dropped before searching.
				var s = Encoding.ASCII.GetString(receivedBytes.Where(x => x > 0x1F && x < 0x7B).ToArray());

				if (!string.IsNullOrEmpty(s)
					&& s.ToUpper().Contains("STARTSP143")
					&& s.ToUpper().Contains("PRINTER"))
				{
					var ipAddress = endpoint.Address.ToString();
					// This overload adds without a duplicate check, so a printer that answers
					// twice is listed twice.
					this.AddCommunicator(DeviceType.StarPrinter, this.GetMacAddress(ipAddress), ipAddress, "1.0");
				}
			}

			BeginStarPrinterReceive();
		}

		#endregion

		#region ConnectPort Search

		/// <summary>
		/// Runs two discovery passes in turn. Digi discovery yields Digi bridges, and the mDNS
		/// query yields RaspberryPiSer2Net bridges. Each result gets a new TcpCcm, which is not
		/// opened here.
		/// </summary>
		private async Task FindEthernetCcms()
		{
			foreach (var device in await DigiDiscoveryService.DiscoverAsync(1500))
			{
				var communicator = new TcpCcm(device.DeviceIp, device.MacAddress, EthernetCcmType.Digi);
				AddCommunicator(communicator, device.MacAddress, "ConnectPort X2D", "1.0");
			}

			foreach (var result in await MdnsResolver.ResolveAsync("_xbee._tcp.local", 1500, false))
			{
				// Bridges with no MAC share this fixed text.
				var macAddress = result.MacAddress ?? "UNKNOWN-MAC";
				var communicator = new TcpCcm(result.IPAddress, macAddress, EthernetCcmType.RaspberryPiSer2Net);
				AddCommunicator(communicator, macAddress, result.DisplayName, result.Version);
			}
		}

		#endregion

		#region Utility Functions

		/// <summary>
		/// Arrays of different length are unequal, so a reply shorter than the 9 expected bytes
		/// fails here. Otherwise the arrays are compared element by element.
		/// </summary>
		private bool ArrayEquals(byte[] a1, byte[] b1)
		{
			if (a1.Length == b1.Length)
			{
				var i = 0;
				while (i < a1.Length && a1[i] == b1[i])
					i++;

				if (i == a1.Length)
					return true;
			}

			return false;
		}

		#region Data Collections

		/// <summary>
		/// The duplicate check relies on Equals of the result type.
		/// </summary>
		private void AddCommunicator(ITcpCommunicator tcpCommunicator, string macAddress, string name, string version = null)
		{
			lock (_foundCommunicators)
			{
				var foundDevice = new TcpDeviceFindResult(tcpCommunicator, macAddress, name, version);

				if (!_foundCommunicators.Contains(foundDevice))
					_foundCommunicators.Add(foundDevice);
			}
		}

		/// <summary>
		/// The array copy is made under the lock, so callers can enumerate it while searches keep
		/// adding.
		/// </summary>
		private IEnumerable<ITcpDeviceFindResult> GetCommunicators(IEnumerable<DeviceType> deviceTypes)
		{
			lock (_foundCommunicators)
			{
				return _foundCommunicators.Where(x => deviceTypes.Contains(x.DeviceType)).ToArray();
			}
		}

		private void AddCommunicator(DeviceType type, string macAddress, string ipAddress, string applicationVersion)
		{
			lock (_foundCommunicators)
			{
				_foundCommunicators.Add(new TcpDeviceFindResult(type, macAddress, ipAddress, applicationVersion));
			}
		}

		/// <summary>
		/// Other types keep their earlier results.
		/// </summary>
		private void ClearCommunicators(DeviceType[] deviceTypes)
		{
			lock (_foundCommunicators)
			{
				var communicatorsToRemove = _foundCommunicators.Where(x => deviceTypes.Contains(x.DeviceType)).ToList();

				foreach (var communicatorToRemove in communicatorsToRemove)
					_foundCommunicators.Remove(communicatorToRemove);
			}
		}

		#endregion

		/// <summary>
		/// Lazily yields each IPv4 unicast address of Ethernet or Wi-Fi adapters that are up and
		/// whose first gateway is set and is not 0.0.0.0.
		/// </summary>
		private static IEnumerable<IPAddress> GetIpAddresses()
		{
			var availableNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

			foreach (var n in availableNetworkInterfaces)
			{
				var ipProps = n.GetIPProperties();
				var gateWayIps = ipProps.GatewayAddresses.FirstOrDefault();

				// skip adapters without a configured gatewway (e.g. local network adapters, VPN, etc)
				if (gateWayIps == null || gateWayIps.Address.ToString().Equals("0.0.0.0"))
					continue;

				if (n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
					n.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
				{
					if (n.OperationalStatus == OperationalStatus.Up)
					{
						foreach (var ipAddr in n.GetIPProperties().UnicastAddresses)
						{
							if (ipAddr.Address.AddressFamily != AddressFamily.InterNetwork)
								continue;

							yield return ipAddr.Address;
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts ping without waiting for it, runs arp -a for the address and splits the whole
		/// output on '-'. Take an output whose header holds "---" and whose entry shows
		/// aa-bb-cc-dd-ee-ff. The dashes yield three pieces first, piece 3 ends in aa, pieces 4 to
		/// 7 are bb to ee, and piece 8 starts with ff, giving aa:bb:cc:dd:ee:ff. Output with fewer
		/// than eight pieces returns null.
		/// </summary>
		private string GetMacAddress(string ipAddress)
		{
			// Send a ping to see if we can "Wake up" the device
			var pingProcessInfo = new ProcessStartInfo
			{
				FileName = "ping",
				Arguments = ipAddress,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				CreateNoWindow = true
			};

			var pingProcess = new Process { StartInfo = pingProcessInfo };
			pingProcess.Start();

			// Get the Arp entry for the target IP that should be populated from the ping

			var startInfo = new ProcessStartInfo
			{
				FileName = "arp",
				Arguments = "-a " + ipAddress,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				CreateNoWindow = true
			};

			var process = new Process { StartInfo = startInfo };
			process.Start();

			var result = process.StandardOutput.ReadToEnd().Split('-');

			if (result.Length < 8)
				return null;

			return result[3].Substring(Math.Max(0, result[3].Length - 2)) + ":"
					+ result[4] + ":" + result[5]
					+ ":" + result[6] + ":" + result[7]
					+ ":" + result[8].Substring(0, 2);
		}

		#endregion
	}
}
