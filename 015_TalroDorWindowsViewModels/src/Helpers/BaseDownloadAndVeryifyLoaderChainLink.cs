/*
 * Downloads device-id commands to the devices, then keeps resending until every command in the
 * queue reports IntegrityCheckSuccess or cancellation is requested. Each instance starts a
 * background thread that blocks on the restrictor's resend signal. When a device sends an
 * integrity report asking for a resend, the handlers raise that signal. The thread then sends the
 * whole id list again, holding the integrity gate closed while it does. SendPendingCommands waits
 * at that gate before each round of integrity sends, so the two senders never overlap. DoExecute
 * hands both report handlers to EventHubBinder, one nested inside the other, with the integrity
 * loop as the innermost action.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Common.Enums;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public abstract class BaseDownloadAndVeryifyLoaderChainLink : BaseLoaderChainLink
    {
        /// <summary>
        /// Shared by the report handlers (which raise the resend signal), the resend thread and
        /// SendPendingCommands (which waits on the integrity gate).
        /// </summary>
        private readonly ResetEventRestrictor _restrictor;
        /// <summary>
        /// Refilled on every TryDownloadDeviceIds call and read again by the resend thread whenever
        /// a resend is requested.
        /// </summary>
        private readonly List<ZigbeeHailCommand> _gunIdDownloadCommands = new List<ZigbeeHailCommand>();

        protected BaseDownloadAndVeryifyLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue)
            : base(executionContext, zigbeeCommandQue)
        {
            _restrictor = new ResetEventRestrictor();

            // Being a background thread, it does not keep the process alive. It loops for as long
            // as ResendGunIdsWaitOne returns true.
            var thread = new Thread(ResendGunIdsThread) { IsBackground = true };
            thread.Start();
        }

        protected abstract IEnumerable<ZigbeeHailCommand> GetGunCommands();

        /// <summary>
        /// Sending stops early once cancellation is pending, and that same flag decides the result.
        /// </summary>
        public bool TryDownloadDeviceIds()
        {
            _gunIdDownloadCommands.Clear();
            _gunIdDownloadCommands.AddRange(GetGunCommands());
            SendGunIdDownloadCommands();

            return !CancellationPending;
        }

        protected override bool DoExecute()
        {
            UpdateHostDeviceStatus(HostDeviceLoadingStatus.DownloadingDeviceIds);

            if (!TryDownloadDeviceIds())
                return false;

            EventHubBinder<ClientCalnoNexGunIdIntegrityReport>.Bind(ClientIrTaticalBinding, OnClientCalnoNexGunIdIntegrityReport);
            // True only if cancellation has not been requested and every command has reached
            // IntegrityCheckSuccess once the bound integrity loop returns.
            return StillLoadingAndAllCommandsHaveStatus(HostDeviceLoadingStatus.IntegrityCheckSuccess);
        }

        private void ClientIrTaticalBinding()
        {
            EventHubBinder<ClientIrTacticalIdIntegrityReport>.Bind(SendPendingCommands, OnClientIrTacticalIdIntegrityReport);
        }

        private void OnClientIrTacticalIdIntegrityReport(ClientIrTacticalIdIntegrityReport clientIrTacticalIdIntegrityReport)
        {
            if (CancellationPending)
                return;

            // A Success report marks its source device. When the last command reaches success, the
            // report also wakes WaitOnSuccess early. ResendRequested wakes the resend thread, and
            // any other report value is ignored.
            switch (clientIrTacticalIdIntegrityReport.IntegrityReport)
            {
                case LoadMatchIntegrityReport.Success:
                    UpdateLoadableDeviceStatus(clientIrTacticalIdIntegrityReport.SourceAddress, HostDeviceLoadingStatus.IntegrityCheckSuccess);
                    if (AllCommandsHaveStatus(HostDeviceLoadingStatus.IntegrityCheckSuccess))
                        SuccessAutoReset.Set();
                    break;
                case LoadMatchIntegrityReport.ResendRequested:
                    _restrictor.ResendGunIdsSet();
                    break;
            }
        }

        private void OnClientCalnoNexGunIdIntegrityReport(ClientCalnoNexGunIdIntegrityReport clientCalnoNexGunIdIntegrityReport)
        {
            if (CancellationPending)
                return;

            // Handled the same way as the IrTactical report.
            switch (clientCalnoNexGunIdIntegrityReport.IntegrityReport)
            {
                case LoadMatchIntegrityReport.Success:
                    UpdateLoadableDeviceStatus(clientCalnoNexGunIdIntegrityReport.SourceAddress, HostDeviceLoadingStatus.IntegrityCheckSuccess);
                    if (AllCommandsHaveStatus(HostDeviceLoadingStatus.IntegrityCheckSuccess))
                        SuccessAutoReset.Set();
                    break;
                case LoadMatchIntegrityReport.ResendRequested:
                    _restrictor.ResendGunIdsSet();
                    break;
            }
        }

        private void ResendGunIdsThread()
        {
            // Checked only once, before the loop starts.
            if (Disposed)
                return;

            while (_restrictor.ResendGunIdsWaitOne())
            {
                // Closing the gate makes SendPendingCommands block until the full id list has gone
                // out again.
                _restrictor.IntegrityReportReset();
                SendGunIdDownloadCommands();
                _restrictor.IntegrityReportSet();

                // The resend signal is reset only after this pause, so requests that arrive during
                // the resend or the pause fold into the pass that just ran.
                Thread.Sleep(500);
                _restrictor.ResendGunIdsReset();
            }
        }

        private void SendGunIdDownloadCommands()
        {
            // Each command is sent twice, with a wait of half CalnoNexWritePlayerMilliseconds
            // after each send. One command therefore takes about one full period, and three
            // commands take about three. Integer division truncates an odd period.
            var sendWaitTimeMilliseconds = MatchUtility.CalnoNexWritePlayerMilliseconds/2;
            foreach (var command in _gunIdDownloadCommands.TakeWhile(command => !CancellationPending))
            {
                command.Send();
                Thread.Sleep(sendWaitTimeMilliseconds);
                command.Send();
                Thread.Sleep(sendWaitTimeMilliseconds);
            }
        }

        /// <summary>
        /// Marks the devices as IntegrityCheck. Each round then waits for the gate and resends only
        /// to devices still in IntegrityCheck. It waits up to MaxWaitMilliseconds for success, so
        /// devices the handlers mark successful drop out of later rounds.
        /// </summary>
        private void SendPendingCommands()
        {
            UpdateHostDeviceStatus(HostDeviceLoadingStatus.IntegrityCheck);
            while (StillLoadingAndHaveCommandsWithStatus(HostDeviceLoadingStatus.IntegrityCheckSuccess))
            {
                _restrictor.IntegrityReportWaitOne();
                SendCommandsWithStatus(HostDeviceLoadingStatus.IntegrityCheck);
                WaitOnSuccess();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a second Dispose call return without doing
            // anything.
            lock (this)
            {
                if (Disposed)
                    return;

                if (disposing)
                {
                    _restrictor.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
