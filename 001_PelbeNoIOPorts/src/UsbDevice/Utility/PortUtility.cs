/*
 * Finds and watches Windows plug-and-play entities through WMI. Only entities whose Name matches a
 * fixed set of patterns and whose Status is OK are kept, and each becomes a
 * DeviceHardwareInformation with the device ID and, when the caption carries one, a COM port name.
 * GetUsbDevicePorts takes a one-off snapshot. StartUsbDetection starts two event watchers whose
 * handlers both end in OnDeviceConnected, which raises DeviceConnected. One shared instance is
 * built by the static constructor, and StopUsbDetection expects StartUsbDetection to have set both
 * watcher fields first.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
	public class PortUtility : IDisposable
	{
        /// <summary>
        /// Set once by the static constructor. Every consumer that subscribes to DeviceConnected
        /// attaches to this same object, so subscriptions from separate consumers accumulate on it.
        /// </summary>
        public static PortUtility Instance { get; private set; }

        static PortUtility()
        {
            Instance = new PortUtility();
        }

        /// <summary>
        /// Watches creation of matching entities; it stays null until StartUsbDetection assigns it.
        /// </summary>
        private ManagementEventWatcher _deviceConnectWatcher;
        /// <summary>
        /// Watches modification of matching entities, which is then handled exactly like a
        /// creation.
        /// </summary>
        private ManagementEventWatcher _deviceDriverWatcher;
        /// <summary>
        /// Raised from a WMI watcher thread after a one-second delay, always with the connected
        /// flag set to true; nothing in this class reports a removal.
        /// </summary>
        public event EventHandler<DeviceConnectionEventArgs> DeviceConnected;

        /// <summary>
        /// Reads Caption and DeviceID from the WMI object. For a caption such as "USB Serial Port
        /// (COM3)", the text from the last "(COM" is "(COM3)", and stripping the parentheses leaves
        /// "COM3". A caption without "(COM" gives a null port. A null device returns null, while a
        /// null Caption or DeviceID value makes ToString throw.
        /// </summary>
        public static DeviceHardwareInformation GetPortInformation(ManagementBaseObject device)
	    {
	        if (device == null) return null;
	        var description = device.GetPropertyValue("Caption").ToString();
	        var comPort = description.Contains("(COM") ? description.Substring(description.LastIndexOf("(COM", StringComparison.Ordinal)).Replace("(", string.Empty).Replace(")", string.Empty) : null;
	        return new DeviceHardwareInformation(device.GetPropertyValue("DeviceID").ToString(), comPort);
	    }

        /// <summary>
        /// Runs the query synchronously and converts each result. Any entry whose conversion throws
        /// is dropped silently, so the list may hold fewer items than the query matched.
        /// </summary>
        public IEnumerable<DeviceHardwareInformation> GetUsbDevicePorts()
        {
            ManagementObjectCollection collection;
			// The name patterns and Status filter here must stay the same as the condition in
			// CreateWindowsDeviceEventQuery; otherwise the startup scan and live detection would
			// accept different devices.
			using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_PnPEntity 
                                                                where (name like 'USB Serial Port%' 
                                                                       OR name like 'Target Control Module Port%' 
                                                                       OR name like 'Command Center Module Port%'
                                                                       OR name like 'ConnectPort X2D%'
                                                                       OR name like 'talroDor Console Device Port%'
                                                                       OR name like 'IrTactical Console Device Port%'
                                                                       OR name like 'talroDor Device Port%'
                                                                       OR name like 'HID-compliant device'
                                                                       OR name like '%Magtek%'
                                                                       OR name like 'Toshiba Hotkey Driver Collection'
                                                                       OR name like 'HID Keyboard Device')
                                                                       AND Status = 'OK'"))
            {
                collection = searcher.Get();
            }
            var devices = new List<DeviceHardwareInformation>();
            foreach (var result in collection)
            {
                try
                {
                    devices.Add(GetPortInformation(result));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
            // force immediate disposal
            collection.Dispose();
            return devices;            
        }

        public void StartUsbDetection()
        {
            try
            {
                // The creation watcher reports entities that appear. The modification watcher also
                // reports an existing entity that is changed while it matches the condition.
                var deviceCreationQuery = CreateWindowsDeviceEventQuery("__InstanceCreationEvent");
                _deviceConnectWatcher = CreateEventWatcher(deviceCreationQuery, OnDeviceConnected);
                var deviceModificationQuery = CreateWindowsDeviceEventQuery("__InstanceModificationEvent");
                // Any exception is swallowed. If the first watcher fails, the second is never
                // created and both fields keep their earlier values.
                _deviceDriverWatcher = CreateEventWatcher(deviceModificationQuery, OnDeviceModified);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public void StopUsbDetection()
        {
            _deviceConnectWatcher.Stop();
            _deviceDriverWatcher.Stop();
        }

        private WqlEventQuery CreateWindowsDeviceEventQuery(string eventClassName)
        {
            // WithinInterval of one second makes WMI poll for these instance events, so a change
            // may be reported up to about a second after it happens.
            return new WqlEventQuery()
            {
                WithinInterval = new TimeSpan(0, 0, 1),
                Condition = @"TargetInstance ISA 'Win32_PnPEntity' 
                            AND (TargetInstance.Name like 'USB Serial Port%' 
                                OR TargetInstance.Name like 'Target Control Module Port%' 
                                OR TargetInstance.Name like 'Command Center Module Port%'
                                OR TargetInstance.Name like 'ConnectPort X2D%'
                                OR TargetInstance.Name like 'talroDor Console Device Port%'
                                OR TargetInstance.Name like 'IrTactical Console Device Port%'
                                OR TargetInstance.Name like 'talroDor Device Port%'
                                OR TargetInstance.Name like 'HID-compliant device'
                                OR TargetInstance.Name like '%Magtek%'
                                OR TargetInstance.Name like 'Toshiba Hotkey Driver Collection'
                                OR TargetInstance.Name like 'HID Keyboard Device')
                            AND TargetInstance.Status = 'OK'",
                EventClassName = eventClassName
            };
        }

        private ManagementEventWatcher CreateEventWatcher(WqlEventQuery eventQuery, EventArrivedEventHandler eventHandler)
        {
            var eventWatcher = new ManagementEventWatcher(eventQuery);
            // The handler is attached before Start, so no event arriving right after Start is
            // lost.
            eventWatcher.EventArrived += eventHandler;
            eventWatcher.Start();
            return eventWatcher;
        }

        private void OnDeviceConnected(object sender, EventArrivedEventArgs e)
        {
            var deviceHardwareInformation = GetPortInformation(e.NewEvent["TargetInstance"] as ManagementBaseObject);
            // Blocks the watcher thread for one second between reading the entity and raising
            // DeviceConnected, so subscribers hear of the device a second after the event arrives.
            Thread.Sleep(1000);
            DeviceConnected?.Invoke(this, new DeviceConnectionEventArgs(deviceHardwareInformation, true));
        }

        private void OnDeviceModified(object sender, EventArrivedEventArgs e)
        {
            // A modification goes through the same path as a connection, so one device can be
            // reported more than once.
            OnDeviceConnected(sender, e);
        }

        public void Dispose()
        {
            // Each call tolerates a watcher that was never created, so Dispose can run even if
            // StartUsbDetection never did.
            DisposeEventWatcher(_deviceConnectWatcher, OnDeviceConnected);
            DisposeEventWatcher(_deviceDriverWatcher, OnDeviceModified);
        }

        private void DisposeEventWatcher(ManagementEventWatcher eventWatcher, EventArrivedEventHandler eventHandler)
        {
            if (eventWatcher == null) return;
            eventWatcher.EventArrived -= eventHandler;
            eventWatcher.Stop();
        }

	}
}
