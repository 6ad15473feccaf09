/*
 * Builds the Zigbee command queue for the server set-status step and accepts only ServerSetStatus
 * replies as its acknowledgment. It passes SetStatus and SetStatusSuccess to the base class as its
 * loading states.
 */
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// Sets initial Status from Server.
    /// </summary>
    public class SetStatusLoaderChainLink : BaseClientAcknowledgmentChainLink
    {
        protected override ZigbeeCommandQue LoadZigbeeCommandQue()
        {
            // The queue content comes entirely from the injected builder.
            return _zigbeeCommandQueBuilder.ForServerSetStatus();
        }

        private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

        public SetStatusLoaderChainLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
            : base(baseExecutorContext, HostDeviceLoadingStatus.SetStatus, HostDeviceLoadingStatus.SetStatusSuccess)
        {
            _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
        }

        protected override bool IsCommandTypeValid(object value)
        {
            // A reply of any other type fails this check.
            return value is ServerSetStatus;
        }
    }
}
