/*
 * Base for loader chain steps. It wraps an executor context (cancellation, session id, device
 * lists) and a ZigbeeCommandQue (statuses, lookups, sends) behind protected helpers. It also holds
 * SuccessAutoReset: report handlers Set it, and WaitOnSuccess waits on it with a timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public abstract class BaseLoaderChainLink : BaseChainLink
    {
        /// <summary>
        /// Upper bound for WaitOnSuccess. The wait's result is discarded, so a timeout and a signal
        /// both simply return.
        /// </summary>
        protected const int MaxWaitMilliseconds = 300;
        private readonly IBaseExecutorContext _executionContext;
        private readonly ZigbeeCommandQue _zigbeeCommandQue;

        /// <summary>
        /// One Set releases a single WaitOne and then resets. A Set with no waiter stays signalled
        /// until the next WaitOne.
        /// </summary>
        protected readonly AutoResetEvent SuccessAutoReset = new AutoResetEvent(false);

        protected BaseLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue)
        {
            _executionContext = executionContext;
            _zigbeeCommandQue = zigbeeCommandQue;
        }

        protected bool CancellationPending {
            get { return _executionContext.CancellationPending; }
        }

        protected short MatchSessionId {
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

        protected IList<ICalnoNexPlayerData> Get10BitDevicesThatShoot()
        {
            return _executionContext.Get10BitDevicesThatShoot();
        }

        protected IList<IDeviceData> GetAllGunDevices()
        {
            return _executionContext.GetAllGunDevices();
        }

        protected void SendCommandsWithStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            _zigbeeCommandQue.SendCommandsForDevicesWithLoadingStatus(hostDeviceLoadingStatus, 0);
        }

        /// <summary>
        /// With three commands of which two have the status, this returns false while
        /// StillLoadingAndHaveCommandsWithStatus returns true.
        /// </summary>
        protected bool StillLoadingAndAllCommandsHaveStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            return !CancellationPending && AllCommandsHaveStatus(hostDeviceLoadingStatus);
        }

        /// <summary>
        /// Cancellation is checked first. If no command has the packet number, the result is false
        /// and the check function is never called.
        /// </summary>
        protected bool StillLoadingAndHasCommandAndIsValid(byte packetNumber, Func<IZigbeeHail,bool> verifyCommandIsValidFunc)
        {
            if (CancellationPending)
                return false;
            var command = FindCommandByPacketNumber(packetNumber);
            return command != null && verifyCommandIsValidFunc(command);
        }

        protected bool StillLoadingAndHaveCommandsWithStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            return !CancellationPending && !AllCommandsHaveStatus(hostDeviceLoadingStatus);
        }

        protected void UpdateHostDeviceStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            _zigbeeCommandQue.UpdateLoadableDeviceStatus(hostDeviceLoadingStatus);
        }

        /// <summary>
        /// An address with no matching loadable device is ignored.
        /// </summary>
        protected void UpdateLoadableDeviceStatus(string zigbeeaddress, HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            ILoadableDevice loadableDevice = FindLoadableDevice(zigbeeaddress);
            if (loadableDevice != null)
                loadableDevice.Status = hostDeviceLoadingStatus;
        }

        protected void WaitOnSuccess()
        {
            SuccessAutoReset.WaitOne(MaxWaitMilliseconds);
        }

        private ILoadableDevice FindLoadableDevice(string zigbeeaddress)
        {
            return _zigbeeCommandQue.FindLoadableDevice(zigbeeaddress);
        }
    }
}
