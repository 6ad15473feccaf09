/*
 * Holds the transmitters waiting to be sent, keyed by each one's GUID string, and hands them out
 * to modules. Engines call GetSerialCommand to claim the oldest message their module may send, and
 * call Remove once it finishes. RemoveCcm drops a module from every message, and ForceClearQueue
 * drops everything. NotBusy is raised with null event args whenever Remove or ForceClearQueue
 * leaves the queue empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports
{
    public class SerialMessageTransmitterQueue
    {
        public event EventHandler NotBusy;

        private readonly ConcurrentDictionary<string, SerialMessageTransmitter> _serialMessageTransmitters = new ConcurrentDictionary<string, SerialMessageTransmitter>();
        /// <summary>
        /// This field is static, so every queue instance shares this one lock.
        /// </summary>
        private static readonly object LockObject = new object();

        public SerialMessageTransmitterQueue()
        {
        }

        public void Add(SerialMessageTransmitter serialMessageTransmitter)
        {
            // Keyed by the instance's GUID, so only a second add of the same transmitter is
            // ignored.
            _serialMessageTransmitters.TryAdd(serialMessageTransmitter.ToString(), serialMessageTransmitter);
        }

        // Needs to lock the queue so that elements that have lock will not be dequeued.
        public bool GetSerialCommand(SerialCommandCenterModule serialCommandCenterModule, out SerialMessageTransmitter result)
        {
            // Choosing a message and marking it Pending happen under one lock. Two modules
            // therefore cannot both claim a message that allows only one sender at a time.
            lock (LockObject)
                result = _serialMessageTransmitters.Values
                    .Where(x => x.CanSend(serialCommandCenterModule))
                    .OrderBy(x => x.CreatedDateTime)
                    .FirstOrDefault()
                    ?.Lock(serialCommandCenterModule);

            return result != null;
        }

        public void Remove(SerialMessageTransmitter serialMessageTransmitter)
        {
            _serialMessageTransmitters.TryRemove(serialMessageTransmitter.ToString(), out _);

            if (_serialMessageTransmitters.Count == 0)
                NotBusy?.Invoke(this, null);
        }

        public void RemoveCcm(SerialCommandCenterModule module)
        {
            foreach (KeyValuePair<string, SerialMessageTransmitter> keyValuePair in _serialMessageTransmitters)
            {
                keyValuePair.Value.RemoveLock(module);

                // RemoveLock may have finished the message, for example when it was its only or
                // last module; a finished message is taken out here.
                if(keyValuePair.Value.IsFinished)
                    Remove(keyValuePair.Value);
            }
        }

        public void ForceClearQueue()
        {
            lock (LockObject)
            {
                _serialMessageTransmitters.Clear();
            }

            NotBusy?.Invoke(this, null);
        }

        public bool DoesCommandExist(ISerialCommand command)
        {
            return FindExistingCommand(command) != null;
        }

        public SerialMessageTransmitter FindExistingCommand(ISerialCommand command)
        {
            Type commandType = command.GetType();

            // Matches only on destination address and exact runtime command type. Two commands of
            // one type to one address count as the same even if their contents differ.
            return _serialMessageTransmitters.Values.FirstOrDefault(strategy => strategy.SerialCommand.DestinationAddress == command.DestinationAddress &&  strategy.SerialCommand.GetType() == commandType);
        }

        public int GetCurrentQueueCount()
        {
            return _serialMessageTransmitters.Count;
        }
    }
}
