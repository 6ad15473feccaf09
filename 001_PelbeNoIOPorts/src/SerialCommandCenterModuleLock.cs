/*
 * Tracks one module's progress on one message. Lock marks it Pending and Update records Success or
 * Fail. Reset returns only Fail to Neutral, so only a failed module may retry.
 */
namespace PelbeNo.IO.Ports
{
    public class SerialCommandCenterModuleLock
    {
        public SerialCommandCenterModuleLockState State { get; private set; }

        public SerialCommandCenterModuleLock()
        {
        }

        public void Reset()
        {
            if (State == SerialCommandCenterModuleLockState.Fail)
                State = SerialCommandCenterModuleLockState.Neutral;
        }

        public void Update(bool success)
        {
            State = success ? SerialCommandCenterModuleLockState.Success : SerialCommandCenterModuleLockState.Fail;
        }

        public void Lock()
        {
            State = SerialCommandCenterModuleLockState.Pending;
        }
    }
}
