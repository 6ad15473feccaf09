/*
 * Assembles a loader chain for one of four loading scenarios and wraps its first link in a
 * TaticalLoaderContext, which runs the chain. Each method makes one ZigbeeCommandQueBuilder and
 * shares it among all of its links. The ID-verify and start-game links instead get the queues
 * returned by ForServerRequestIdIntegrity and ForServerStartGame. SetNext calls are chained, each
 * adding the following link. SetLast is called on the head link only after the SetNext calls.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class StrategyBuilder
    {
        /// <summary>
        /// Normal load sends game information, announces the ID download, then runs the broadcast
        /// download-and-verify link. A status link is added only when setStatus is true.
        /// </summary>
        public static TaticalLoaderContext BuildForNormalLoad(IBaseExecutorContext executionContext, bool setStatus)
        {
            var zigbeeCommandQueBuilder = new ZigbeeCommandQueBuilder(executionContext);

            var sendGameInformationLoaderChainLink = new SendGameInformationLoaderChainLink(executionContext, zigbeeCommandQueBuilder);

            sendGameInformationLoaderChainLink.SetNext(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, zigbeeCommandQueBuilder))
                .SetNext(new DownloadAndVeryifyBroadcastLoaderChainLink(executionContext, zigbeeCommandQueBuilder.ForServerRequestIdIntegrity()));

            if (setStatus)
            {
                sendGameInformationLoaderChainLink.SetLast(new SetStatusLoaderChainLink(executionContext, zigbeeCommandQueBuilder));
            }

            return new TaticalLoaderContext(sendGameInformationLoaderChainLink);
        }

        /// <summary>
        /// Reload targets a single device through its Zigbee address and always ends with setting
        /// status and starting the game.
        /// </summary>
        public static TaticalLoaderContext BuildForReload(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice)
        {
            var zigbeeCommandQueBuilder = new ZigbeeCommandQueBuilder(executionContext);

            var sendGameInformationLoaderChainLink = new SendGameInformationLoaderChainLink(executionContext, zigbeeCommandQueBuilder);

            sendGameInformationLoaderChainLink.SetNext(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, zigbeeCommandQueBuilder))
                .SetNext(new DownloadAndVeryifyIdLoaderChainLink(executionContext, zigbeeCommandQueBuilder.ForServerRequestIdIntegrity(), loadableDevice.ZigbeeAddress))
                .SetNext(new SetStatusLoaderChainLink(executionContext, zigbeeCommandQueBuilder))
                .SetNext(new ServerStartGameLoaderChainLink(executionContext, zigbeeCommandQueBuilder.ForServerStartGame()));

            return new TaticalLoaderContext(sendGameInformationLoaderChainLink);
        }

        /// <summary>
        /// Same chain as a reload up to setting status. The start-game link is added only when
        /// inGame is true.
        /// </summary>
        public static TaticalLoaderContext BuildForHighVolumeReload(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice, bool inGame, bool setStatus)
        {
            var zigbeeCommandQueBuilder = new ZigbeeCommandQueBuilder(executionContext);

            var sendGameInformationLoaderChainLink = new SendGameInformationLoaderChainLink(executionContext, zigbeeCommandQueBuilder);

            sendGameInformationLoaderChainLink.SetNext(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, zigbeeCommandQueBuilder))
                .SetNext(new DownloadAndVeryifyIdLoaderChainLink(executionContext, zigbeeCommandQueBuilder.ForServerRequestIdIntegrity(), loadableDevice.ZigbeeAddress))
                .SetNext(new SetStatusLoaderChainLink(executionContext, zigbeeCommandQueBuilder));

            if (inGame)
            {
                sendGameInformationLoaderChainLink.SetLast(new ServerStartGameLoaderChainLink(executionContext, zigbeeCommandQueBuilder.ForServerStartGame()));
            }

            return new TaticalLoaderContext(sendGameInformationLoaderChainLink);
        }

        /// <summary>
        /// Stops the game and then sets player status, with no ID download.
        /// </summary>
        public static TaticalLoaderContext BuildForHighVolumePlayerStatusSet(IBaseExecutorContext executionContext)
        {
            var zigbeeCommandQueBuilder = new ZigbeeCommandQueBuilder(executionContext);

            var sendGameInformationLoaderChainLink = new ServerStopGameLoaderLink(executionContext, zigbeeCommandQueBuilder);

            sendGameInformationLoaderChainLink.SetNext(new SetStatusLoaderChainLink(executionContext, zigbeeCommandQueBuilder));

            return new TaticalLoaderContext(sendGameInformationLoaderChainLink);
        }
    }
}
