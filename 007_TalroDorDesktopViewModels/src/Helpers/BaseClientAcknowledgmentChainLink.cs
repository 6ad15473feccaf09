/*
 * Runs one loading-chain step that resends Zigbee commands until every loadable device has
 * acknowledged them. A subclass supplies the command queue and decides which command types count.
 * The base marks the devices with the pending status, then pairs a resend loop with a
 * ClientAcknowledgment handler through EventHubBinder. Each acknowledgment that matches a queued
 * packet moves the sending device to the completed status, and the step succeeds only when all
 * devices get there before cancellation.
 */
#region

using System.Threading;
using TalroDor.Common.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

#endregion

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public abstract class BaseClientAcknowledgmentChainLink : BaseChainLink
    {
        private ZigbeeCommandQue _zigbeeCommandQue;
        private readonly IBaseExecutorContext _baseExecutorContext;
        private readonly AutoResetEvent _autoResetEvent;

        private readonly HostDeviceLoadingStatus _pendingHostDeviceLoadingStatus;

        private readonly HostDeviceLoadingStatus _completedHostDeviceLoadingStatus;

        private const int WaitMilliseconds = 300;

        protected BaseClientAcknowledgmentChainLink(IBaseExecutorContext baseExecutorContext, 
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
            // The queue is requested from the subclass on every execution and kept in a field that
            // both the loop and the handler read.
            _zigbeeCommandQue = LoadZigbeeCommandQue();

            // An empty queue counts as success, so the step does not wait for acknowledgments that
            // cannot come.
            if(_zigbeeCommandQue.IsEmpty) return true;

            _zigbeeCommandQue.UpdateLoadableDeviceStatus(_pendingHostDeviceLoadingStatus);

            EventHubBinder<ClientAcknowledgment>.Bind(SendPendingCommands, OnClientAcknowledgment);

            return !_baseExecutorContext.CancellationPending && _zigbeeCommandQue.AllCommandsHaveStatus(_completedHostDeviceLoadingStatus);
        }

        private void SendPendingCommands()
        {
            // Each round resends only to devices still in the pending status, then waits on the
            // serial queue until it drains or HasSentSuccessfully turns true, with a 50 ms pause
            // before checking again.
            while(!_baseExecutorContext.CancellationPending && !_zigbeeCommandQue.AllCommandsHaveStatus(_completedHostDeviceLoadingStatus))
            {
                _zigbeeCommandQue.SendCommandsForDevicesWithLoadingStatus(_pendingHostDeviceLoadingStatus, 25);

                SerialCommandCenterModuleManager.Instance.WaitForQueueToEmpty(HasSentSuccessfully, true);
                Thread.Sleep(50);
            }
        }

        private bool HasSentSuccessfully()
        {
            // Also true after disposal, so a queue wait does not keep running for a link already
            // torn down.
            return this._zigbeeCommandQue.AllCommandsHaveStatus(_completedHostDeviceLoadingStatus)
                   || Disposed;
        }

        private void OnClientAcknowledgment(ClientAcknowledgment clientAcknowledgment)
        {
            if(_baseExecutorContext.CancellationPending)
                return;

            // The acknowledgment number is matched against queued packet numbers. Acknowledgments
            // for unknown packets, or for types the subclass rejects, are dropped.
            var command = _zigbeeCommandQue.FindCommandByPacketNumber(clientAcknowledgment.AcknowledgmentNumber);
            if(command == null)
            {
                return;
            }

            if(!IsCommandTypeValid(command)) return;

            // The device is found by the acknowledgment's source address, and resetting its
            // attempt count clears its earlier retry history.
            var device = _zigbeeCommandQue.FindLoadableDevice(clientAcknowledgment.SourceAddress);
            if(device != null)
            {
                device.Status = _completedHostDeviceLoadingStatus;
                device.DeviceRequestAttempts = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock(this)
            {
                if(Disposed) return;

                if(disposing)
                {
                    _autoResetEvent.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        protected abstract ZigbeeCommandQue LoadZigbeeCommandQue();

        protected abstract bool IsCommandTypeValid(object value);
    }
}
