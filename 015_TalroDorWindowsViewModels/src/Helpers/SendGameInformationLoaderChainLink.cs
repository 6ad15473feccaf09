/*
 * Supplies the game-information step of a client-acknowledgment chain. Its command queue comes
 * from the injected ZigbeeCommandQueBuilder. The base class gets the LoadingGameInformation and
 * LoadingGameInformationSuccess statuses, and its IsCommandTypeValid override decides which
 * command objects count.
 */
using System;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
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

        protected override Boolean IsCommandTypeValid(Object value)
        {
            // Only the three game-setup command types pass; any other object, including null,
            // makes `is` return false.
            return value is ServerCalnoNexGunGameInformation || value is ServerIrTacticalGame || value is ServerDominationBucketConfig;
        }
    }
}
