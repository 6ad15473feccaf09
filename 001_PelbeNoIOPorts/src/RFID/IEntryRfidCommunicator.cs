namespace PelbeNo.IO.Ports.RFID
{
    /// <summary>
    /// The reader at the hallway entry; adds nothing to IRfidCommunicator.
    /// </summary>
    public interface IEntryRfidCommunicator : IRfidCommunicator
    {
    }
}
