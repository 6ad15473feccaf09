/*
 * Gives loader chain steps a common base with two collaborators fixed at construction. Status
 * queries and sends go to one Zigbee command queue, while cancellation, the session ID and the
 * device lists come from the execution context. Subclasses use SuccessAutoReset to signal that
 * every device has reached a target status.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading;
using TalroDor.Common.Helpers;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

#endregion

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public abstract class BaseLoaderChainLink : BaseChainLink
    {
        /// <summary>
        /// Created unsignalled; a subclass sets it when loading succeeds so that a waiting loop can
        /// stop early.
        /// </summary>
        protected readonly AutoResetEvent SuccessAutoReset = new AutoResetEvent(false);

        private readonly IBaseExecutorContext _executionContext;

        private readonly ZigbeeCommandQue _zigbeeCommandQue;

        protected BaseLoaderChainLink(IBaseExecutorContext executionContext, 
            ZigbeeCommandQue zigbeeCommandQue)
        {
            _executionContext = executionContext;
            _zigbeeCommandQue = zigbeeCommandQue;
        }

        protected bool CancellationPending
        {
            get { return _executionContext.CancellationPending; }
        }

        /// <summary>
        /// Read from the context on each access rather than cached.
        /// </summary>
        protected short MatchSessionId
        {
            get { return _executionContext.GetMatchSessionId(); }
        }

        protected bool AllCommandsHaveStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            return _zigbeeCommandQue.AllCommandsHaveStatus(hostDeviceLoadingStatus);
        }

        protected IZigbeeHail FindCommandByPacketNumber(byte packetNumber)
        {
            return _zigbeeCommandQue.FindCommandByPacketNumber(packetNumber);
        }

        protected IList<IDeviceData> GetAllGunDevices()
        {
            return _executionContext.GetAllGunDevices();
        }

        protected IList<ILoadableDevice> GetAllHostDevices()
        {
            return _executionContext.GetAllHostDevices();
        }

        protected void SendCommandsWithStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            // Uses the overload without a count, unlike the acknowledgment link, which passes 25.
            _zigbeeCommandQue.SendCommandsForDevicesWithLoadingStatus(hostDeviceLoadingStatus);
        }

        protected IList<ILoadableDevice> GetDevicesWithLoadingStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            return _zigbeeCommandQue.GetDevicesWithLoadingStatus(hostDeviceLoadingStatus);
        }

        /// <summary>
        /// Returns false when cancellation is pending or when no queued command has that packet
        /// number; in both cases the predicate is never called. Otherwise it returns the
        /// predicate's answer.
        /// </summary>
        protected bool StillLoadingAndHasCommandAndIsValid(byte packetNumber, Func<IZigbeeHail, bool> verifyCommandIsValidFunc)
        {
            if(CancellationPending) return false;

            var zigbeeHailCommand = FindCommandByPacketNumber(packetNumber);
            return zigbeeHailCommand != null
                   && verifyCommandIsValidFunc(zigbeeHailCommand);
        }

        /// <summary>
        /// Subclasses call this to put devices into a phase's starting status before they send.
        /// </summary>
        protected void UpdateHostDeviceStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            _zigbeeCommandQue.UpdateLoadableDeviceStatus(hostDeviceLoadingStatus);
        }

        protected ILoadableDevice FindLoadableDevice(string zigbeeaddress)
        {
            return _zigbeeCommandQue.FindLoadableDevice(zigbeeaddress);
        }
    }
}
