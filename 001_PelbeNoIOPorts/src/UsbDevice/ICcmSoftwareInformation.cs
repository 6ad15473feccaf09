/*
 * An empty internal class with nothing but a parameterless constructor.
 */
namespace PelbeNo.IO.Ports.UsbDevice
{
    internal class ICcmSoftwareInformation
    {
        public ICcmSoftwareInformation()
        {
        }
    }
}
