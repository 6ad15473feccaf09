using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    /// <summary>
    /// Loading step that sends each device its game information (built by GameInformationCommandFactory)
    /// and waits for the acknowledgements, moving the host device status from LoadingGameInformation
    /// to LoadingGameInformationSuccess.
    /// </summary>
    public class SendGameInformationLoaderChainLink : BaseClientAcknowledgmentChainLink
    {
        private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

        public SendGameInformationLoaderChainLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
            : base(baseExecutorContext, HostDeviceLoadingStatus.LoadingGameInformation, HostDeviceLoadingStatus.LoadingGameInformationSuccess)
        {
            _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
        }

        protected override ZigbeeCommandQue LoadZigbeeCommandQue()
        {
            return _zigbeeCommandQueBuilder.ForSendGameInformation();
        }

        /// <summary>
        /// Only acknowledgements of the commands the factory makes (game information of either version, or a
        /// domination bucket's configuration) count toward this step.
        /// </summary>
        protected override bool IsCommandTypeValid(object value)
        {
            return value is ServerGameInformationV2 || value is ServerGameInformation || value is ServerDominationBucketConfig;
        }
    }
}
