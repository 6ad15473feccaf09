/*
 * Filters a stream of device connection statuses through a small state machine, so that listeners
 * hear only statuses that move the device between normal, offline and synced-to-another-host.
 * Update hands each status to the current state object. That state either ignores the status, or
 * switches the throttle to another state and then raises DeviceConnectionStatusChanged with the
 * status that caused the switch. The three state objects are built once in the constructor and
 * shared for the throttle's lifetime, and each keeps a back-reference to the throttle so it can
 * change the throttle's current state. Repeats of a status that leaves the state unchanged raise
 * nothing.
 */
using System;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;
using TalroDor.Desktop.ViewModels.EventArguments;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class DeviceConnectionStatusThrottle
    {
        public event EventHandler<DeviceConnectionStatusChangedEventArgs> DeviceConnectionStatusChanged;

        /// <summary>
        /// Never null after construction. It always points at one of the three shared state
        /// instances, and only ChangeState replaces it.
        /// </summary>
        private BaseConnectionState _currentConnectionState;

        protected void OnDeviceConnectionStatusChanged(DeviceConnectionStatus deviceConnectionStatus)
        {
            // SafeInvoke does nothing when there are no subscribers. The throttle is passed both
            // as the sender and inside the event args.
            DeviceConnectionStatusChanged.SafeInvoke(this, new DeviceConnectionStatusChangedEventArgs(this, deviceConnectionStatus));
        }

        /// <summary>
        /// One instance per state is kept here, so a transition swaps a reference and allocates
        /// nothing.
        /// </summary>
        protected BaseConnectionState NormalState;

        protected BaseConnectionState OfflineState;


        protected BaseConnectionState SyncedToAnotherHostState;


        public DeviceConnectionStatusThrottle()
        {
            NormalState = new NormalConnectionState(this);
            OfflineState = new OfflineConnectionState(this);
            SyncedToAnotherHostState = new SyncedToAnotherHostConnectionState(this);

            // Starting offline means the first SyncedToHost or SyncedToHostByAddress raises an
            // event, while an early UnexpectedDisconnect is swallowed.
            _currentConnectionState = OfflineState;
        }

        private void ChangeState(BaseConnectionState baseConnectionState)
        {
            _currentConnectionState = baseConnectionState;
        }

        /// <summary>
        /// Whether this call raises an event depends on the current state. For example, two
        /// UnexpectedDisconnect statuses in a row from Normal give one event, because the second
        /// arrives in Offline, which ignores it.
        /// </summary>
        public void Update(DeviceConnectionStatus deviceConnectionStatus)
        {
            _currentConnectionState.UpdateDeviceConnectionStatus(deviceConnectionStatus);
        }

        /// <summary>
        /// Base for the states. It gets to the throttle's private ChangeState and state fields
        /// through the stored back-reference, which works because the class is nested inside the
        /// throttle.
        /// </summary>
        protected abstract class BaseConnectionState
        {
            protected DeviceConnectionStatusThrottle DeviceConnectionStatusThrottle;

            protected BaseConnectionState(DeviceConnectionStatusThrottle deviceConnectionStatusThrottle)
            {
                DeviceConnectionStatusThrottle = deviceConnectionStatusThrottle;
            }

            public abstract void UpdateDeviceConnectionStatus(DeviceConnectionStatus deviceConnectionStatus);

            protected void ChangeToNormalState()
            {
                ChangeState(DeviceConnectionStatusThrottle.NormalState);
            }

            protected void ChangeToOfflineState()
            {
                ChangeState(DeviceConnectionStatusThrottle.OfflineState);
            }

            protected void ChangeToSyncedToAnotherHostState()
            {
                ChangeState(DeviceConnectionStatusThrottle.SyncedToAnotherHostState);
            }

            private void ChangeState(BaseConnectionState baseConnectionState)
            {
                DeviceConnectionStatusThrottle.ChangeState(baseConnectionState);
            }
        }

        protected class NormalConnectionState : BaseConnectionState
        {
            public NormalConnectionState(DeviceConnectionStatusThrottle deviceConnectionStatusThrottle) : base(deviceConnectionStatusThrottle)
            {
            }

            /// <summary>
            /// Normal reacts only to UnexpectedDisconnect, which moves it to Offline, and to either
            /// SyncedToAnotherHost status. A repeated SyncedToHost is dropped here.
            /// </summary>
            public override void UpdateDeviceConnectionStatus(DeviceConnectionStatus deviceConnectionStatus)
            {
                if (deviceConnectionStatus == DeviceConnectionStatus.UnexpectedDisconnect)
                {
                    // The state switches before the event is raised, so a handler that calls
                    // Update again is handled by the new state.
                    ChangeToOfflineState();

                    DeviceConnectionStatusThrottle.OnDeviceConnectionStatusChanged(deviceConnectionStatus);
                }

                // A status matches at most one of the two ifs, so a single update raises at most
                // one event.
                if (deviceConnectionStatus == DeviceConnectionStatus.SyncedToAnotherHost || deviceConnectionStatus == DeviceConnectionStatus.SyncedToAnotherHostByAddress)
                {
                    ChangeToSyncedToAnotherHostState();

                    DeviceConnectionStatusThrottle.OnDeviceConnectionStatusChanged(deviceConnectionStatus);
                }
            }
        }

        protected class OfflineConnectionState : BaseConnectionState
        {
            public OfflineConnectionState(DeviceConnectionStatusThrottle deviceConnectionStatusThrottle) : base(deviceConnectionStatusThrottle)
            {
            }

            /// <summary>
            /// Offline moves to Normal on either SyncedToHost status and to SyncedToAnotherHost on
            /// either SyncedToAnotherHost status. Further disconnects are ignored.
            /// </summary>
            public override void UpdateDeviceConnectionStatus(DeviceConnectionStatus deviceConnectionStatus)
            {
                if (deviceConnectionStatus == DeviceConnectionStatus.SyncedToHost || deviceConnectionStatus == DeviceConnectionStatus.SyncedToHostByAddress)
                {
                    ChangeToNormalState();

                    DeviceConnectionStatusThrottle.OnDeviceConnectionStatusChanged(deviceConnectionStatus);
                }

                if (deviceConnectionStatus == DeviceConnectionStatus.SyncedToAnotherHost || deviceConnectionStatus == DeviceConnectionStatus.SyncedToAnotherHostByAddress)
                {
                    ChangeToSyncedToAnotherHostState();

                    DeviceConnectionStatusThrottle.OnDeviceConnectionStatusChanged(deviceConnectionStatus);
                }
            }
        }


        protected class SyncedToAnotherHostConnectionState : BaseConnectionState
        {
            public SyncedToAnotherHostConnectionState(DeviceConnectionStatusThrottle deviceConnectionStatusThrottle) : base(deviceConnectionStatusThrottle)
            {
            }

            /// <summary>
            /// SyncedToAnotherHost returns to Normal on either SyncedToHost status and goes Offline
            /// on UnexpectedDisconnect. Repeated SyncedToAnotherHost statuses are ignored.
            /// </summary>
            public override void UpdateDeviceConnectionStatus(DeviceConnectionStatus deviceConnectionStatus)
            {
                if (deviceConnectionStatus == DeviceConnectionStatus.SyncedToHost || deviceConnectionStatus == DeviceConnectionStatus.SyncedToHostByAddress)
                {
                    ChangeToNormalState();

                    DeviceConnectionStatusThrottle.OnDeviceConnectionStatusChanged(deviceConnectionStatus);
                }

                if (deviceConnectionStatus == DeviceConnectionStatus.UnexpectedDisconnect )
                {
                    ChangeToOfflineState();

                    DeviceConnectionStatusThrottle.OnDeviceConnectionStatusChanged(deviceConnectionStatus);
                }
            }
        }
    }
}
