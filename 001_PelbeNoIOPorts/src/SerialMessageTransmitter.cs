/*
 * Decides, for one queued command, which modules may send it and when it is finished. Each module
 * gets its own lock state. The queue asks CanSend, marks the chosen module Pending with Lock, and
 * the engine reports the outcome through Update. Factory picks the policy: a broadcast must
 * succeed on every module, a command whose destination equals a module's port name goes only to
 * that module, and anything else is tried one module at a time until one succeeds. Each policy
 * gives up after three failed rounds, and RemoveLock drops a module that has gone away.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports
{
    /// <summary>
    /// Defines the core rules regarding the behavior of sending xbee messages through a target transmitter.
    /// </summary>
    public abstract class SerialMessageTransmitter
    {
        protected IEventHub EventHub;
        /// <summary>
        /// IsExpired reports true for any message at least this many seconds old, even if it is
        /// unfinished.
        /// </summary>
        private const int MessageIsExpiredSeconds = 5;
        private readonly Guid _guid = Guid.NewGuid();
        protected ConcurrentDictionary<SerialCommandCenterModule, SerialCommandCenterModuleLock> SerialCommandCenterModuleLocks = new ConcurrentDictionary<SerialCommandCenterModule, SerialCommandCenterModuleLock>();
        /// <summary>
        /// Number of failed rounds allowed before the message is finished without success. Each
        /// policy decrements it in its own way.
        /// </summary>
        protected int Attempts = 3;

        public DateTime CreatedDateTime { get; }
        public bool IsFinished { get; private set; }
        public ISerialCommand SerialCommand { get; private set; }

        protected SerialMessageTransmitter(ISerialCommand serialCommand, IEnumerable<SerialCommandCenterModule> serialCommandCenterModules, IEventHub eventHub)
        {
            CreatedDateTime = DateTime.Now;
            SerialCommand = serialCommand;
            EventHub = eventHub;

            // Add a lock for every CCM, any modules who are attempting to send a message will check with the given message transmitter
            // about if it can send or not.
            foreach (SerialCommandCenterModule serialCommandCenterModule in serialCommandCenterModules)
            {
                // TryAdd ignores a module that is listed twice, so each module keeps a single
                // lock.
                SerialCommandCenterModuleLocks.TryAdd(serialCommandCenterModule, new SerialCommandCenterModuleLock());
            }
        }

        protected SerialMessageTransmitter(ISerialCommand serialCommand, SerialCommandCenterModule serialCommandCenterModule, IEventHub eventHub)
        {
            SerialCommand = serialCommand;
            SerialCommandCenterModuleLocks.TryAdd(serialCommandCenterModule, new SerialCommandCenterModuleLock());
            EventHub = eventHub;
        }

        public static SerialMessageTransmitter Factory(ISerialCommand serialCommand, IEnumerable<SerialCommandCenterModule> serialCommandCenterModules, IEventHub eventHub)
        {
            if (serialCommand.DestinationAddress == "000000000000FFFF") // Broadcast
                return new CcmBroadcastTransmitter(serialCommand, serialCommandCenterModules, eventHub);

            // A destination equal to a module's port name sends the command to that module alone.
            SerialCommandCenterModule singleCcm = serialCommandCenterModules.FirstOrDefault(x => x.PortName == serialCommand.DestinationAddress);

            if (singleCcm != null) return new CcmAtCommandTransmitter(serialCommand, singleCcm, eventHub);

            // The command is neither a broadcast nor addressed to a module's own port, so any
            // module may carry it, one at a time.
            return new FirstSuccessSerialMessageTransmitter(serialCommand, serialCommandCenterModules, eventHub);
        }

        public abstract bool CanSend(SerialCommandCenterModule serialCommandCenterModule);

        public abstract void Update(SerialCommandCenterModule serialCommandCenterModule, SerialCommandCenterModule.Response response);

        public SerialMessageTransmitter Lock(SerialCommandCenterModule serialCommandCenterModule)
        {
            // This throws if the module has no lock. Each CanSend either adds a lock or returns
            // false first, and the queue calls Lock only after CanSend succeeds.
            SerialCommandCenterModuleLocks[serialCommandCenterModule].Lock();
            return this;
        }
        public abstract void RemoveLock(SerialCommandCenterModule serialCommandCenterModule);

        public override string ToString()
        {
            return _guid.ToString();
        }

        public bool IsExpired(IEnumerable<SerialCommandCenterModule> ccmModules)
        {
            // Age is checked first, so a message five or more seconds old is expired whether or
            // not it has finished.
            if ((DateTime.Now - CreatedDateTime).TotalSeconds >= MessageIsExpiredSeconds)
                return true;

            // Takes a snapshot of the modules that are no longer present before removing their
            // locks. RemoveLock may finish the message, and the return below reports that.
            SerialCommandCenterModuleLocks.Keys.Where(x => !ccmModules.Contains(x)).ToList().ForEach(RemoveLock);

            return IsFinished;
        }

        /// <summary>
        /// Sends to exactly one module and retries it up to three times.
        /// </summary>
        public class CcmAtCommandTransmitter : SerialMessageTransmitter
        {
            public CcmAtCommandTransmitter(ISerialCommand serialCommand, SerialCommandCenterModule serialCommandCenterModule, IEventHub eventHub) : 
                base(serialCommand, serialCommandCenterModule, eventHub)
            {
            }

            public override bool CanSend(SerialCommandCenterModule serialCommandCenterModule)
            {
                // Any module other than the target never gets this message.
                if (!SerialCommandCenterModuleLocks.TryGetValue(serialCommandCenterModule, out SerialCommandCenterModuleLock commandCenterModuleLock))
                    return false;
                // The lock is never Success here, because a successful Update finishes the message
                // before touching the lock; Fail blocks sending until Reset.
                return !IsFinished && (commandCenterModuleLock.State == SerialCommandCenterModuleLockState.Neutral || commandCenterModuleLock.State == SerialCommandCenterModuleLockState.Pending);
            }

            public override void Update(SerialCommandCenterModule serialCommandCenterModule, SerialCommandCenterModule.Response response)
            {
                IsFinished = IsFinished || response.Success;

                if (IsFinished) return;

                SerialCommandCenterModuleLocks[serialCommandCenterModule].Update(response.Success);

                // Three failures take Attempts from 3 to 2, 1 and 0, and the third failure sets
                // IsFinished.
                Attempts--;
                IsFinished = Attempts < 1;

                if (IsFinished) return;

                // Fail goes back to Neutral, so CanSend lets the module retry.
                SerialCommandCenterModuleLocks[serialCommandCenterModule].Reset();
            }

            public override void RemoveLock(SerialCommandCenterModule serialCommandCenterModule)
            {
                // With its only module gone, nothing can send the message, so it ends.
                if (SerialCommandCenterModuleLocks.TryRemove(serialCommandCenterModule, out _))
                    // Since the CCM can no longer respond, then consider the message complete.
                    IsFinished = true;
            }
        }

        /// <summary>
        /// Sends to every module and finishes only when all of them have succeeded.
        /// </summary>
        public class CcmBroadcastTransmitter : SerialMessageTransmitter
        {
            public CcmBroadcastTransmitter(ISerialCommand serialCommand, IEnumerable<SerialCommandCenterModule> serialCommandCenterModules, IEventHub eventHub) : 
                base(serialCommand, serialCommandCenterModules, eventHub)
            {
            }

            public override bool CanSend(SerialCommandCenterModule serialCommandCenterModule)
            {
                // A module that appears after creation gets a fresh lock here and is then included
                // in the all-succeeded check.
                SerialCommandCenterModuleLock commandCenterModuleLock = 
                    SerialCommandCenterModuleLocks.GetOrAdd(serialCommandCenterModule, x => new SerialCommandCenterModuleLock());

                return !IsFinished && 
                       (commandCenterModuleLock.State == SerialCommandCenterModuleLockState.Neutral || 
                        commandCenterModuleLock.State == SerialCommandCenterModuleLockState.Pending);
            }

            public override void Update(SerialCommandCenterModule serialCommandCenterModule, SerialCommandCenterModule.Response response)
            {
                if (IsFinished) return;

                SerialCommandCenterModuleLocks[serialCommandCenterModule].Update(response.Success);

                Evaluate();
            }

            public override void RemoveLock(SerialCommandCenterModule serialCommandCenterModule)
            {
                if (SerialCommandCenterModuleLocks.TryRemove(serialCommandCenterModule, out _))
                    Evaluate();
            }

            /// <summary>
            /// Called after each result or removal. A round ends only when no lock is Neutral or
            /// Pending.
            /// </summary>
            private void Evaluate()
            {
                // All is true on an empty set, so removing the last module finishes the message.
                IsFinished = SerialCommandCenterModuleLocks.Values.All(x => x.State == SerialCommandCenterModuleLockState.Success);

                if (IsFinished) return;

                if (SerialCommandCenterModuleLocks.Values.Any(x => x.State == SerialCommandCenterModuleLockState.Neutral || x.State == SerialCommandCenterModuleLockState.Pending))
                    return;

                // Example with modules A and B: A succeeds and B fails. Attempts goes from 3 to 2,
                // and the Reset below returns only B to Neutral, so A is not sent again.
                Attempts--;
                IsFinished = Attempts < 1;
                if (Attempts < 1)
                {
                    // Counts a message given up after its last round.
                    Diagnostics.Abort++;
                }

                if (IsFinished) return;

                SerialCommandCenterModuleLocks.Values.ForEach(x => x.Reset());
            }
        }

        /// <summary>
        /// Tries modules one after another and finishes on the first success.
        /// </summary>
        public class FirstSuccessSerialMessageTransmitter : SerialMessageTransmitter
        {
            public FirstSuccessSerialMessageTransmitter(ISerialCommand serialCommand, IEnumerable<SerialCommandCenterModule> serialCommandCenterModules, IEventHub eventHub) : 
                base(serialCommand, serialCommandCenterModules, eventHub)
            {
            }

            public override bool CanSend(SerialCommandCenterModule serialCommandCenterModule)
            {
                SerialCommandCenterModuleLock commandCenterModuleLock =
                    SerialCommandCenterModuleLocks.GetOrAdd(serialCommandCenterModule, x => new SerialCommandCenterModuleLock());

                if (!IsFinished)
                {
                    // True only when no module holds the message Pending, so at most one module is
                    // sending it at a time.
                    bool hasPendingModules = SerialCommandCenterModuleLocks.Values.All(x => x.State != SerialCommandCenterModuleLockState.Pending);

                    // A module that already failed this round stays Fail and waits for the others.
                    return hasPendingModules && commandCenterModuleLock.State == SerialCommandCenterModuleLockState.Neutral;
                }

                return false;
            }

            public override void Update(SerialCommandCenterModule serialCommandCenterModule, SerialCommandCenterModule.Response response)
            {
                IsFinished = IsFinished || response.Success;

                if (IsFinished) return;

                SerialCommandCenterModuleLocks[serialCommandCenterModule].Update(response.Success);

                EvaluateAttempt();
            }

            public override void RemoveLock(SerialCommandCenterModule serialCommandCenterModule)
            {
                if (SerialCommandCenterModuleLocks.TryRemove(serialCommandCenterModule, out _))
                    EvaluateAttempt();
            }

            private void EvaluateAttempt()
            {
                // A module still untried this round gets the next try.
                if (SerialCommandCenterModuleLocks.Values.Any(x => x.State == SerialCommandCenterModuleLockState.Neutral))
                    return;

                // Example with modules A and B: A fails while B is still Neutral, so nothing
                // happens yet. When B then fails, Attempts goes from 3 to 2 and both are reset.
                // Six failed sends in all end the message.
                Attempts--;
                IsFinished = Attempts < 1;

	            if (IsFinished)
	            {
		            Diagnostics.Abort++;
		            //A message has been aborted, publish the message as an event for those who might listen
		            EventHub.Publish(new SerialCommandAborted(SerialCommand));
		            return;
	            }

	            // Returns every failed module to Neutral for a new round.
	            SerialCommandCenterModuleLocks.Values.ForEach(x => x.Reset());
            }
        }
    }
}
