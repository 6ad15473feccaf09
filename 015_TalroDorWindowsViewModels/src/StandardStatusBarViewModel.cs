using System.Collections.Generic;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
namespace TalroDor.Windows.ViewModels
{
    /// <summary>Defines the standard status bar for the app.</summary>
    public class StandardStatusBarViewModel : BaseStatusBarViewModel
    {
        /// <summary>Defines the message to use for the given status.</summary>
        private readonly Dictionary<UsbDeviceDetectionStatus, string> _standardMessages;

        /// <summary>Initializes a new instance of the <see cref="StandardStatusBarViewModel" /> class.</summary>
        public StandardStatusBarViewModel()
            : this(Container.GetObject<IEventHub>())
        {
        }

        /// <summary>Initializes a new instance of the <see cref="StandardStatusBarViewModel" /> class.</summary>
        /// <param name="eventHub">The Event Hub.</param>
        public StandardStatusBarViewModel(IEventHub eventHub)
            : base(eventHub)
        {
            // Monitor Usb detection events
            eventHub.Subscribe<UsbDeviceDetectionStatusEventArgs>(OnUsbDeviceDetectionStatusChanged);
            
            // Initialize the messages
            _standardMessages = new Dictionary<UsbDeviceDetectionStatus, string>
            {
                {UsbDeviceDetectionStatus.Detected, DisplayResources.DeviceDetected},
                {UsbDeviceDetectionStatus.NotFound, DisplayResources.DeviceNotFound},
                {UsbDeviceDetectionStatus.UpdatingEeprom, DisplayResources.DeviceEepromUpdate}
            };
        }

        /// <summary>Gets or sets the message to display.</summary>
        public string StandardMessage { get { return GetValue(c => StandardMessage); } set { SetValue(c => StandardMessage, value); } }

        /// <summary>Called when [usb device detection status changed].</summary>
        /// <param name="e">The USB device detection event arguments.</param>
        public void OnUsbDeviceDetectionStatusChanged(UsbDeviceDetectionStatusEventArgs e)
        {
            // Is this a standard message
            string message;
            // Known statuses show their message and hide the standard icon; any other status shows
            // the icon with an empty message.
            DisplayStandardIcon = !_standardMessages.TryGetValue(e.Status, out message);
            StandardMessage = message ?? string.Empty;
        }

        /// <summary>Releases all resources used by this service.</summary>
        /// <param name="disposing">True to release both user and unmanaged resources; False to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Serializes Dispose so the hub unsubscribe runs only once.
            lock (this)
            {
                // Is the service already disposed?
                if (Disposed)
                    return;

                if (disposing)
                {
                    // Unhook from event hubs
                    if (EventHub != null)
                    {
                        // Unsubscribe so the hub no longer holds this view model and calls it
                        // after disposal.
                        EventHub.Unsubscribe<UsbDeviceDetectionStatusEventArgs>(OnUsbDeviceDetectionStatusChanged);
                    }
                }

                // Base (do last)
                base.Dispose(disposing);
            }
        }
    }
}
