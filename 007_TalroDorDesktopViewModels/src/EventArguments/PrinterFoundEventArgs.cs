/*
 * Defines two plain payloads that do not derive from EventArgs. PrinterFoundEventArgs reports a
 * discovered printer by MAC and IP address strings plus the raising object.
 * UpdateDeviceConnectionStatus pairs a host device view model with its new connection status. All
 * values are fixed at construction.
 */
namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class PrinterFoundEventArgs
    {
        public PrinterFoundEventArgs(object sender, string macAddress, string ipAddress)
        {
            Sender = sender;
            MacAddress = macAddress;
            IpAddress = ipAddress;
        }

        public object Sender { get; }
        public string MacAddress { get; private set; }
        public string IpAddress { get; private set; }
    }

    public class UpdateDeviceConnectionStatus
    {
        public HostDeviceViewModel Device { get; private set; }
        public PelbeNo.Common.Enums.DeviceConnectionStatus Status { get; private set; }

        public UpdateDeviceConnectionStatus(HostDeviceViewModel device, PelbeNo.Common.Enums.DeviceConnectionStatus status)
        {
            Device = device;
            Status = status;
        }
    }
}
