/*
 * Forwards all four constructor arguments unchanged to RfidCommunicator; the class only adds the
 * IExitRfidCommunicator interface to the inherited behaviour.
 */
using System.Management;
using Impinj.OctaneSdk;

namespace PelbeNo.IO.Ports.RFID
{
    public class ExitRfidCommunicator : RfidCommunicator, IExitRfidCommunicator
    {
        public ExitRfidCommunicator(string ipAddress, string macAddress, string applicationVersion, double? power)
            : base(ipAddress, macAddress, applicationVersion, power)
        {
        }
    }
}
