using System.Management;
using Impinj.OctaneSdk;
using PelbeNo.IO.Ports.RFID.Collections;
using PelbeNo.IO.Ports.RFID.Manipulators;

namespace PelbeNo.IO.Ports.RFID
{
    /// <summary>
    /// Same behaviour as the entry type. A separate class and interface keep the exit reader
    /// channel distinct.
    /// </summary>
    public class ExitRfidCommunicator : RfidCommunicator, IExitRfidCommunicator
    {
        public ExitRfidCommunicator() : base()
        {
        }
    }
}
