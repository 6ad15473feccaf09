/*
 * Passes every constructor argument, power included, unchanged to RfidCommunicator, adding no
 * behaviour beyond implementing IEntryRfidCommunicator.
 */
using Impinj.OctaneSdk;
using System.Management;

namespace PelbeNo.IO.Ports.RFID
{
    public class EntryRfidCommunicator : RfidCommunicator, IEntryRfidCommunicator
    {
        public EntryRfidCommunicator(string ipAddress, string macAddress, string applicationVersion, double? power)
            : base(ipAddress, macAddress, applicationVersion, power)
        {
        }
    }
}
