/*
 * Builds a USB device object from hardware information; the flag sets whether open-communication
 * failures are published.
 */
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace PelbeNo.IO.Ports
{
	public interface IUsbDeviceFactory
	{
		IUsbDevice GetUsbDevice(DeviceHardwareInformation deviceHardwareInformation, bool publishOpenCommunicationFailure);
	}
}
