/*
 * Chain link that sends the server set-values command queue and accepts only ServerSetValues
 * acknowledgments; the base class is given the SetServerValues status and its success status.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ServerSetValuesLoaderChainLink : BaseClientAcknowledgmentChainLink
    {
        private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

        public ServerSetValuesLoaderChainLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
            : base(baseExecutorContext, HostDeviceLoadingStatus.SetServerValues, HostDeviceLoadingStatus.SetServerValuesSuccess)
        {
            _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
        }

        protected override ZigbeeCommandQue LoadZigbeeCommandQue()
        {
            return _zigbeeCommandQueBuilder.ForServerSetValues();
        }

        protected override bool IsCommandTypeValid(object value)
        {
            // The is test is false for null and for any other command type, so only
            // ServerSetValues responses count.
            return value is ServerSetValues;
        }
    }
}
