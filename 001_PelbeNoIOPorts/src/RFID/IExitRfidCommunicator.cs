namespace PelbeNo.IO.Ports.RFID
{
    /// <summary>
    /// The reader at the hallway exit; adds nothing to IRfidCommunicator.
    /// </summary>
    public interface IExitRfidCommunicator : IRfidCommunicator
    {
    }
}
