/*
 * Describes a connected device reached either through a USB HID communicator or through a COM port
 * name. Each constructor sets only one of the two, and IsComDevice and IsHidDevice report which
 * one was given.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Windows.ViewModels.EventArguments
{
	public class DeviceConnectionEventArgs : EventArgs
	{
		#region Constructors 
		public DeviceConnectionEventArgs(DeviceType deviceType,IUsbHidCommunicator usbHidCommunicator)
		{
			UsbHidCommunicator = usbHidCommunicator;
			DeviceType = deviceType;
		}
		public DeviceConnectionEventArgs(DeviceType deviceType, string comPort)
		{
			ComPort = comPort;
			DeviceType = deviceType;
		}
		#endregion

		#region Properties 
		public bool IsComDevice
		{
			get
			{
				// A null or empty port name counts as not being a COM device.
				return !string.IsNullOrEmpty(ComPort);
			}
		}
		public bool IsHidDevice
		{
			get
			{
				return UsbHidCommunicator != null;
			}
		}
		public IUsbHidCommunicator UsbHidCommunicator { get; private set; }
		public string ComPort { get; private set; }
		public DeviceType DeviceType { get; private set; }
		#endregion
	}
}
