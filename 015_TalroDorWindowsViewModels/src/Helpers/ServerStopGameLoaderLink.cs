/*
 * Chain link for stopping the game: it hands the base class the StopGame and StopGameSuccess
 * statuses, takes its command queue from the builder's ForServerStopGame, and accepts only
 * ServerStopGame responses.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ServerStopGameLoaderLink : BaseClientAcknowledgmentChainLink
    {
        private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

        public ServerStopGameLoaderLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
            : base(baseExecutorContext, HostDeviceLoadingStatus.StopGame, HostDeviceLoadingStatus.StopGameSuccess)
        {
            _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
        }

        protected override ZigbeeCommandQue LoadZigbeeCommandQue()
        {
            return _zigbeeCommandQueBuilder.ForServerStopGame();
        }

        protected override bool IsCommandTypeValid(object value)
        {
            // Null or any other command type fails the is test, so it is not taken as this link's
            // acknowledgment.
            return value is ServerStopGame;
        }
    }
}
