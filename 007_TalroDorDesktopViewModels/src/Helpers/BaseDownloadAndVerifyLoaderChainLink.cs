/*
 * Runs a loading step that first sends ID download commands to the gun devices and then waits for
 * host integrity reports confirming the load. A background thread started in the constructor
 * resends those ID commands whenever a report asks for it. A manual-reset gate pauses the verify
 * loop while that resend runs. Success reports mark devices VerifyingComplete and signal
 * SuccessAutoReset once all are done, so the verify loop can finish early.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Common.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

#endregion

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public abstract class BaseDownloadAndVerifyLoaderChainLink : BaseLoaderChainLink
    {
        private readonly List<ZigbeeHailCommand> _gunIdDownloadCommands = new List<ZigbeeHailCommand>();

        /// <summary>
        /// Starts signalled so the verify loop runs freely; the resend thread clears it only while
        /// a resend is running.
        /// </summary>
        private readonly ManualResetEvent _runIntegrityReport = new ManualResetEvent(true);

        /// <summary>
        /// Starts unsignalled; a ResendIds report sets it to wake the resend thread.
        /// </summary>
        private readonly ManualResetEvent _runResendGunIds = new ManualResetEvent(false);

        private readonly Thread _resendGunIdsThread;

        protected BaseDownloadAndVerifyLoaderChainLink(IBaseExecutorContext executionContext,
                                                       ZigbeeCommandQue zigbeeCommandQue)
            : base(executionContext, zigbeeCommandQue)
        {
            _resendGunIdsThread = new Thread(ResendGunIdsThread){IsBackground = true};
            _resendGunIdsThread.Start();
        }

        protected abstract IEnumerable<ZigbeeHailCommand> GetGunCommands();

        public bool TryDownloadDeviceIds()
        {
            // The list is rebuilt from the subclass on each call, so the resend thread always
            // repeats the latest set.
            _gunIdDownloadCommands.Clear();
            _gunIdDownloadCommands.AddRange(GetGunCommands());
            
            SendGunIdDownloadCommands();

            return !CancellationPending;
        }

        protected override bool DoExecute()
        {
            UpdateHostDeviceStatus(HostDeviceLoadingStatus.DownloadingIdsComplete);

            if(!TryDownloadDeviceIds()) return false;

            EventHubBinder<ClientHostIntegrityReport>.Bind(SendPendingCommands, OnClientHostIntegrityReport);

            return !CancellationPending && AllCommandsHaveStatus(HostDeviceLoadingStatus.VerifyingComplete);
        }
        
        private void OnClientHostIntegrityReport(ClientHostIntegrityReport clientHostIntegrityReport)
        {
            if(CancellationPending)
            {
                return;
            }

            var device = FindLoadableDevice(clientHostIntegrityReport.SourceAddress);

            if(clientHostIntegrityReport.IntegrityReport == LoadMatchIntegrityReport.Success)
            {
                if(device != null)
                {
                    device.Status = HostDeviceLoadingStatus.VerifyingComplete;
                }

                if(AllCommandsHaveStatus(HostDeviceLoadingStatus.VerifyingComplete))
                {
                    SuccessAutoReset.Set();
                }
            }
            else if(clientHostIntegrityReport.IntegrityReport == LoadMatchIntegrityReport.ResendIds)
            {
                _runResendGunIds.Set();
            }
            else if(clientHostIntegrityReport.IntegrityReport == LoadMatchIntegrityReport.HostReset)
            {
            }
        }

        private void ResendGunIdsThread()
        {
            if(Disposed) return;

            // Requests that arrive during a resend, or during the 500 ms pause after it, are
            // absorbed because the flag is reset only after that pause.
            while(_runResendGunIds.WaitOne())
            {
                _runIntegrityReport.Reset();

                SendGunIdDownloadCommands();

                _runIntegrityReport.Set();

                Thread.Sleep(500);

                _runResendGunIds.Reset();
            }
        }

        private void SendGunIdDownloadCommands()
        {
            // Each command is sent twice, with a pause of half of CalnoNexWritePlayerMilliseconds
            // after each send. Integer division rounds down, so a value of 101 gives 50 ms pauses
            // and about 100 ms per command. Cancellation stops the loop before the next command,
            // not partway through one.
            var sleepMilliseconds = MatchUtility.CalnoNexWritePlayerMilliseconds / 2;

            foreach (var command in _gunIdDownloadCommands.TakeWhile(command => !CancellationPending))
            {
                command.Send();
                
                Thread.Sleep(sleepMilliseconds);

                command.Send();

                Thread.Sleep(sleepMilliseconds);
            }
        }

        private void SendPendingCommands()
        {
            UpdateHostDeviceStatus(HostDeviceLoadingStatus.VerifyingWait);

            // Each round waits for any resend to finish, resends to devices still in
            // VerifyingWait, and waits for the serial queue to drain or all devices to verify. It
            // then waits up to 50 ms on SuccessAutoReset.
            while(!CancellationPending && !AllCommandsHaveStatus(HostDeviceLoadingStatus.VerifyingComplete))
            {
                _runIntegrityReport.WaitOne();

                SendCommandsWithStatus(HostDeviceLoadingStatus.VerifyingWait);

                SerialCommandCenterModuleManager.Instance.WaitForQueueToEmpty(() => AllCommandsHaveStatus(HostDeviceLoadingStatus.VerifyingComplete), true);

                SuccessAutoReset.WaitOne(50);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The resend thread otherwise blocks indefinitely on its wait, so it is aborted before
            // base disposal.
            _resendGunIdsThread.Abort();

            base.Dispose(disposing);
        }
    }
}
