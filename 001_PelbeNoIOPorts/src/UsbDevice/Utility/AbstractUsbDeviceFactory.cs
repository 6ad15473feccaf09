/*
 * Chooses which IUsbDevice implementation to create. Build returns a factory for
 * StressVestUsbDevice when the stress-vest flag is set and one for UsbDevice otherwise. Callers
 * then ask that factory for one device per hardware description.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public abstract class AbstractUsbDeviceFactory : IUsbDeviceFactory
    {
        public abstract IUsbDevice GetUsbDevice(DeviceHardwareInformation deviceHardwareInformation, bool publishOpenCommunicationFailure);

        public static IUsbDeviceFactory Build(bool isStressVestApplication = false)
        {
            if (isStressVestApplication)
                return new StressVestUsbDeviceFactory();
            return new IceUsbDeviceFactory();
        }

        private class IceUsbDeviceFactory : AbstractUsbDeviceFactory
        {
            public override IUsbDevice GetUsbDevice(DeviceHardwareInformation deviceHardwareInformation, bool publishOpenCommunicationFailure)
            {
                return new UsbDevice(deviceHardwareInformation, publishOpenCommunicationFailure);
            }
        }

        /// <summary>
        /// Accepts the failure-publishing flag to match the shared signature, but does not pass it
        /// to StressVestUsbDevice.
        /// </summary>
        private class StressVestUsbDeviceFactory : AbstractUsbDeviceFactory
        {
            public override IUsbDevice GetUsbDevice(DeviceHardwareInformation deviceHardwareInformation, bool publishOpenCommunicationFailure)
            {
                return new StressVestUsbDevice(deviceHardwareInformation);
            }
        }
    }
}
