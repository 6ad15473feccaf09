using PelbeNo.IO.Ports.RFID.Collections;
using Impinj.OctaneSdk;
using PelbeNo.IO.Ports.RFID.Manipulators;
using System.Management;

namespace PelbeNo.IO.Ports.RFID
{
    /// <summary>
    /// Adds nothing to RfidCommunicator. Its own type and the IEntryRfidCommunicator interface let
    /// the entry reader channel be told apart from the exit one.
    /// </summary>
    public class EntryRfidCommunicator : RfidCommunicator, IEntryRfidCommunicator
    {
        public EntryRfidCommunicator() : base()
        {
        }
    }
}
