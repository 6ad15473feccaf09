/*
 * Base step for a chain that sends a queue of Zigbee commands to devices and waits until each one
 * is acknowledged. DoExecute gets the queue from the subclass and marks its devices with the
 * pending status. Through EventHubBinder it then pairs a resend loop with a ClientAcknowledgment
 * handler. The handler marks acknowledged devices completed and wakes the loop once everything is
 * done; the subclass decides which command types count.
 */
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using System.Threading;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Common.Enums;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public abstract class BaseClientAcknowledgmentChainLink : BaseChainLink
    {
        /// <summary>
        /// Pause between resend rounds; the handler can end it early by setting the event.
        /// </summary>
        private const int WaitMilliseconds = 300;
        private ZigbeeCommandQue _zigbeeCommandQue;
        private readonly IBaseExecutorContext _baseExecutorContext;
        private readonly AutoResetEvent _autoResetEvent;
        private readonly HostDeviceLoadingStatus _pendingHostDeviceLoadingStatus;
        private readonly HostDeviceLoadingStatus _completedHostDeviceLoadingStatus;

        protected BaseClientAcknowledgmentChainLink(
            IBaseExecutorContext baseExecutorContext,
            HostDeviceLoadingStatus pendingHostDeviceLoadingStatus,
            HostDeviceLoadingStatus completedHostDeviceLoadingStatus)
        {
            _baseExecutorContext = baseExecutorContext;
            _pendingHostDeviceLoadingStatus = pendingHostDeviceLoadingStatus;
            _completedHostDeviceLoadingStatus = completedHostDeviceLoadingStatus;
            _autoResetEvent = new AutoResetEvent(false);
        }

        protected override bool DoExecute()
        {
            _zigbeeCommandQue = LoadZigbeeCommandQue();

            // With nothing to send, the step succeeds without binding a handler.
            if (_zigbeeCommandQue.IsEmpty)
            {
                return true;
            }

            _zigbeeCommandQue.UpdateLoadableDeviceStatus(_pendingHostDeviceLoadingStatus);

            EventHubBinder<ClientAcknowledgment>.Bind(SendPendingCommands, OnClientAcknowledgment);

            // Success means not cancelled and every command completed; a cancelled run returns
            // false even if all commands were acknowledged.
            return !_baseExecutorContext.CancellationPending && _zigbeeCommandQue.AllCommandsHaveStatus(_completedHostDeviceLoadingStatus);
        }

        protected abstract ZigbeeCommandQue LoadZigbeeCommandQue();

        private void SendPendingCommands()
        {
            // Each round resends to the devices still pending, so unacknowledged commands repeat
            // about every 300 ms until all complete or cancellation is requested.
            while (!_baseExecutorContext.CancellationPending && !_zigbeeCommandQue.AllCommandsHaveStatus(_completedHostDeviceLoadingStatus))
            {
                _zigbeeCommandQue.SendCommandsForDevicesWithLoadingStatus(_pendingHostDeviceLoadingStatus, 25);
                _autoResetEvent.WaitOne(WaitMilliseconds);
            }
        }

        private void OnClientAcknowledgment(ClientAcknowledgment clientAcknowledgment)
        {
            if (_baseExecutorContext.CancellationPending)
            {
                return;
            }

            // An acknowledgment whose number matches no queued command is dropped, and so is one
            // whose command has a type the subclass rejects.
            var command = _zigbeeCommandQue.FindCommandByPacketNumber(clientAcknowledgment.AcknowledgmentNumber);

            if (command == null)
            {
                return;
            }

            if (!IsCommandTypeValid(command))
            {
                return;
            }

            // The device to mark completed is found by the acknowledgment's source address.
            var loadableDeviceMessage = _zigbeeCommandQue.FindLoadableDevice(clientAcknowledgment.SourceAddress);

            if (loadableDeviceMessage != null)
            {
                loadableDeviceMessage.Status = _completedHostDeviceLoadingStatus;
            }

            if (_zigbeeCommandQue.AllCommandsHaveStatus(_completedHostDeviceLoadingStatus))
            {
                _autoResetEvent.Set();
            }
        }

        protected abstract bool IsCommandTypeValid(object value);

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a second Dispose call do nothing; the event is
            // disposed only on explicit disposal.
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    _autoResetEvent.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
