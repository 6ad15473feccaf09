/*
 * A loader chain link that sends device ID download commands to the host and then reacts to
 * ClientHostIntegrityReport messages until every command reports the expected status. DoExecute
 * rebuilds the command list from the subclass's GetGunCommands and sends each command twice. It
 * then registers the report handler through EventHubBinder. A Normal report marks that device as
 * sending write-information requests and sets SuccessAutoReset once all commands have that status.
 * A ServerPlayerIdMissing report signals a background thread, started in the constructor, to
 * resend the whole ID list. The ResetEventRestrictor coordinates that thread with
 * SendPendingCommands: the integrity-report gate is reset while IDs are being resent and set again
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Common.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public abstract class BaseDownloadAndVeryifyLoaderChainLink : BaseLoaderChainLink
    {
        private readonly ResetEventRestrictor _restrictor;

        protected BaseDownloadAndVeryifyLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue) : base(executionContext, zigbeeCommandQue)
        {
            _restrictor = new ResetEventRestrictor();

            // A background thread, so it does not keep the process alive. It starts with
            // construction and loops for as long as the restrictor's ResendGunIdsWaitOne returns
            // true.
            new Thread(ResendGunIdsThread) {IsBackground = true}.Start();
        }

        protected abstract IEnumerable<ZigbeeHailCommand> GetGunCommands();

        /// <summary>
        /// The request path and the resend thread both read this list. TryDownloadDeviceIds refills
        /// it on each call.
        /// </summary>
        private readonly List<ZigbeeHailCommand> _gunIdDownloadCommands = new List<ZigbeeHailCommand>();

        /// <summary>
        /// Returns false when cancellation became pending while the commands were being sent.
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
            UpdateHostDeviceStatus(HostDeviceLoadingStatus.SendingDeviceIdsToHostSlaveDevice);

            if (!TryDownloadDeviceIds())
            {
                return false;
            }

            // The report handler is only registered after the first full send, so reports are
            // acted on only once every command has gone out at least once.
            EventHubBinder<ClientHostIntegrityReport>.Bind(ClientIrTaticalBinding, OnClientHostIntegrityReport);

            return StillLoadingAndAllCommandsHaveStatus(HostDeviceLoadingStatus.SendingWriteInformationRequests);
        }

        private void ClientIrTaticalBinding()
        {
            EventHubBinder<ClientHostIntegrityReport>.Bind(SendPendingCommands, OnClientHostIntegrityReport);
        }

        private void OnClientHostIntegrityReport(ClientHostIntegrityReport clientHostIntegrityReport)
        {
            if (CancellationPending)
            {
                return;
            }

            switch (clientHostIntegrityReport.IntegrityReport)
            {
                case LoadMatchIntegrityReport.Normal:

                    UpdateLoadableDeviceStatus(clientHostIntegrityReport.SourceAddress, HostDeviceLoadingStatus.SendingWriteInformationRequests);

                    if (AllCommandsHaveStatus(HostDeviceLoadingStatus.SendingWriteInformationRequests))
                    {
                        SuccessAutoReset.Set();
                    }

                    break;

                case LoadMatchIntegrityReport.ServerPlayerIdMissing:

                    _restrictor.ResendGunIdsSet();

                    break;
            }
        }

        private void ResendGunIdsThread()
        {
            // Disposed is checked only once, before the loop starts.
            if (Disposed)
            {
                return;
            }

            while (_restrictor.ResendGunIdsWaitOne())
            {
                // Closes the integrity-report gate, so SendPendingCommands waits until this resend
                // round has finished.
                _restrictor.IntegrityReportReset();

                SendGunIdDownloadCommands();

                _restrictor.IntegrityReportSet();

                // After the pause the resend signal is reset. A ServerPlayerIdMissing signal that
                // arrives during this round is therefore cleared rather than starting another
                // round straight away.
                Thread.Sleep(500);

                _restrictor.ResendGunIdsReset();
            }
        }

        private void SendGunIdDownloadCommands()
        {
            // Each command is sent twice with this gap after each send, so one command takes about
            // one full CalnoNexWritePlayerMilliseconds. For example, a value of 200 gives a 100 ms
            // gap and 200 ms per command.
            var sendDelay = MatchUtility.CalnoNexWritePlayerMilliseconds / 2;

            // TakeWhile checks cancellation only before each command. A command that has already
            // started still gets both of its sends.
            foreach (ZigbeeCommand zigbeeCommand in _gunIdDownloadCommands.TakeWhile(command => !CancellationPending))
            {
                zigbeeCommand.Send();

                Thread.Sleep(sendDelay);

                zigbeeCommand.Send();

                Thread.Sleep(sendDelay);
            }
        }

        private void SendPendingCommands()
        {
            UpdateHostDeviceStatus(HostDeviceLoadingStatus.ResendingWriteInformationRequests);

            while (StillLoadingAndHaveCommandsWithStatus(HostDeviceLoadingStatus.SendingWriteInformationRequests))
            {
                // Waits for the gate so that pending resends never interleave with a
                // ServerPlayerIdMissing ID resend.
                _restrictor.IntegrityReportWaitOne();

                SendCommandsWithStatus(HostDeviceLoadingStatus.ResendingWriteInformationRequests);

                WaitOnSuccess();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Locked and guarded by Disposed, so a second call returns at once. The restrictor is
            // disposed only on the managed path, before the base cleans up.
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    _restrictor.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }

    public class DownloadAndVeryifyIdLoaderChainLink : BaseDownloadAndVeryifyLoaderChainLink
    {
        private readonly string _targetAddress;

        public DownloadAndVeryifyIdLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue, string targetAddress) : base(executionContext, zigbeeCommandQue)
        {
            _targetAddress = targetAddress;
        }

        /// <summary>
        /// When any device is a Player or Computer, host commands come first in groups of 5, each
        /// starting at its offset. For example, 12 hosts give groups of 5, 5 and 2 at 0, 5 and 10.
        /// ID commands follow in batches of 8, so 20 devices give 8, 8 and 4 at 0, 8 and 16. No
        /// devices gives an empty list.
        /// </summary>
        protected override IEnumerable<ZigbeeHailCommand> GetGunCommands()
        {
            var commands = new List<ZigbeeHailCommand>();

            var gunData = GetAllGunDevices();

            if (gunData.Any(x => x.DeviceType == DeviceType.Player || x.DeviceType == DeviceType.Computer))
            {
                var hosts = GetAllHostDevices();

                for (var i = 0; i < hosts.Count(); i += 5)
                {
                    var hostGroup = hosts.Skip(i).Take(5).ToList();

                    commands.Add(new ServerDownloadEntity(MatchSessionId, (short)i, hostGroup));
                }
            }

            for (var i = 0; i < gunData.Count(); i += 8)
            {
                var gunDataList = gunData.Skip(i).Take(8).ToList();

                commands.Add(new ServerDownloadId(MatchSessionId, (short)i, gunDataList));
            }

            return commands;
        }
    }
}
