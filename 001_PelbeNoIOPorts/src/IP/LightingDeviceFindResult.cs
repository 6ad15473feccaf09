/*
 * Holds one discovered lighting controller: the IP and MAC are fixed at construction, while name,
 * serial and firmware version can be set afterwards, as the finder does with object initialisers.
 */
namespace PelbeNo.IO.Ports.IP
{
    public class LightingDeviceFindResult : ILightingDeviceFindResult
    {
        /// <summary>
        /// IpAddress and MacAddress are get-only, so an instance built here keeps both null.
        /// </summary>
        public LightingDeviceFindResult()
        {
        }

        public LightingDeviceFindResult(string ipAddress, string macAddress)
        {
            IpAddress = ipAddress;
            MacAddress = macAddress;
        }

        public LightingDeviceFindResult(string ipAddress, string macAddress, string name, string serial, string firmwareVersion)
        {
            IpAddress = ipAddress;
            MacAddress = macAddress;
            Name = name;
            Serial = serial;
            FirmwareVersion = firmwareVersion;
        }

        public string IpAddress { get; }
        public string MacAddress { get; }
        public string Name { get; set; }
        public string Serial { get; set; }
        public string FirmwareVersion { get; set; }
    }
}
