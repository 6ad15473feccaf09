using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>Defines tools to assist building strategies.</summary>
    public class StrategyBuilder
    {
        /// <summary>Builds a loader context for the match loader.</summary>
        /// <param name="executionContext">The execution context.</param>
        public static TaticalLoaderContext BuildForTargetMatchesLoad(IBaseExecutorContext executionContext)
        {
            // Create the que builders to assist with the commands
            ZigbeeCommandQueBuilder zigbeeQueCommandBuilder = new ZigbeeCommandQueBuilder(executionContext);

            // The chain of succession
            SendGameInformationLoaderChainLink sendGameInfoLink = new SendGameInformationLoaderChainLink(executionContext, zigbeeQueCommandBuilder);

            // Match loader
            return new TaticalLoaderContext(sendGameInfoLink);
        }
        
        /// <summary>Builds a loader context for normal download.</summary>
        /// <param name="executionContext">The execution context.</param>
        /// <param name="setStatus">if set to <c>true</c> [set status].</param>
        public static TaticalLoaderContext BuildForNormalLoad(IBaseExecutorContext executionContext, bool setStatus)
        {
            // Create the que builders to assist with the commands
            ZigbeeCommandQueBuilder zigbeeQueCommandBuilder = new ZigbeeCommandQueBuilder(executionContext);

            // The chain of succession
            SendGameInformationLoaderChainLink sendGameInfoLink = new SendGameInformationLoaderChainLink(executionContext, zigbeeQueCommandBuilder);

            // Links run in order: send game information, announce device id, then download and
            // verify the broadcast.
            sendGameInfoLink.SetNext(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, zigbeeQueCommandBuilder))
                .SetNext(new DownloadAndVeryifyBroadcastLoaderChainLink(executionContext, zigbeeQueCommandBuilder.ForServerRequestIdIntegrity()));

            // SetLast appends after the current tail, so the status link, when asked for, comes
            // before server set values.
            if(setStatus)
                sendGameInfoLink.SetLast(new SetStatusLoaderChainLink(executionContext, zigbeeQueCommandBuilder));

            // Server set values is always the final link of a normal load.
            sendGameInfoLink.SetLast(new ServerSetValuesLoaderChainLink(executionContext, zigbeeQueCommandBuilder));

            // Return the loader context
            return new TaticalLoaderContext(sendGameInfoLink);
        }

        /// <summary>
        /// A full reload always sends game information, announces the id, downloads for this
        /// device's type, sets status, starts the game and then sets server values.
        /// </summary>
        public static TaticalLoaderContext BuildForReload(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice)
        {
            // Create the que builders to assist with the commands
            ZigbeeCommandQueBuilder zigbeeQueCommandBuilder = new ZigbeeCommandQueBuilder(executionContext);

            // The chain of succession
            SendGameInformationLoaderChainLink sendGameInfoLink = new SendGameInformationLoaderChainLink(executionContext, zigbeeQueCommandBuilder);
            // The download link depends on the device type, see
            // GetDownloadAndVerifyLoaderChainLink.
            sendGameInfoLink.SetNext(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, zigbeeQueCommandBuilder))
                .SetNext(StrategyBuilder.GetDownloadAndVerifyLoaderChainLink(executionContext, loadableDevice, zigbeeQueCommandBuilder))
                .SetNext(new SetStatusLoaderChainLink(executionContext, zigbeeQueCommandBuilder))
                .SetNext(new ServerStartGameLoaderChainLink(executionContext, zigbeeQueCommandBuilder.ForServerStartGame()))
                .SetNext(new ServerSetValuesLoaderChainLink(executionContext, zigbeeQueCommandBuilder));

            // Return the loader context
            return new TaticalLoaderContext(sendGameInfoLink);
        }

        /// <summary>Builds a high volume reload strategy.</summary>
        /// <param name="executionContext">The execution context.</param>
        /// <param name="loadableDevice">The loadable device.</param>
        /// <param name="inGame">if set to <c>true</c> [in game].</param>
        /// <param name="setStatus">if set to <c>true</c> set the player's status.</param>
        public static TaticalLoaderContext BuildForHighVolumeReload(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice, bool inGame, bool setStatus)
        {
            // Create the que builders to assist with the commands
            ZigbeeCommandQueBuilder zigbeeQueCommandBuilder = new ZigbeeCommandQueBuilder(executionContext);

            // The chain of succession
            SendGameInformationLoaderChainLink sendGameInfoLink = new SendGameInformationLoaderChainLink(executionContext, zigbeeQueCommandBuilder);
            // Status is always set here, before the optional start and final set values.
            sendGameInfoLink.SetNext(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, zigbeeQueCommandBuilder))
                .SetNext(StrategyBuilder.GetDownloadAndVerifyLoaderChainLink(executionContext, loadableDevice, zigbeeQueCommandBuilder))
                .SetNext(new SetStatusLoaderChainLink(executionContext, zigbeeQueCommandBuilder));

            // Only devices in a running game receive the start link, placed after status is set.
            if(inGame)
                sendGameInfoLink.SetLast(new ServerStartGameLoaderChainLink(executionContext, zigbeeQueCommandBuilder.ForServerStartGame()));

            // Appended last, after the optional start link.
            sendGameInfoLink.SetLast(new ServerSetValuesLoaderChainLink(executionContext, zigbeeQueCommandBuilder));

            // Return the loader context
            return new TaticalLoaderContext(sendGameInfoLink);
        }
        
        /// <summary>Builds a high volume reload strategy.</summary>
        /// <param name="executionContext">The execution context.</param>
        public static TaticalLoaderContext BuildForHighVolumeNonPlayerTeamStart(IBaseExecutorContext executionContext)
        {
            // Create the que builders to assist with the commands
            ZigbeeCommandQueBuilder zigbeeQueCommandBuilder = new ZigbeeCommandQueBuilder(executionContext);

            // The chain of succession
            ServerStartGameLoaderChainLink serverStartGameLink = new ServerStartGameLoaderChainLink(executionContext, zigbeeQueCommandBuilder.ForServerStartGame());
            // The game is started before the status is set.
            serverStartGameLink.SetNext(new SetStatusLoaderChainLink(executionContext, zigbeeQueCommandBuilder));

            // Return the loader context
            return new TaticalLoaderContext(serverStartGameLink);
        }

        /// <summary>Builds a loader stratgy for a high voluem player status set.</summary>
        /// <param name="executionContext">The execution context.</param>
        public static TaticalLoaderContext BuildForHighVolumePlayerStatusSet(IBaseExecutorContext executionContext)
        {
            // Create the que builders to assist with the commands
            ZigbeeCommandQueBuilder zigbeeQueCommandBuilder = new ZigbeeCommandQueBuilder(executionContext);

            // The chain of succession
            ServerStopGameLoaderLink serverStopGameLoaderLink = new ServerStopGameLoaderLink(executionContext, zigbeeQueCommandBuilder);
            // The game is stopped before the status is set.
            serverStopGameLoaderLink.SetNext(new SetStatusLoaderChainLink(executionContext, zigbeeQueCommandBuilder));

            // Return the loader context
            return new TaticalLoaderContext(serverStopGameLoaderLink);
        }

        /// <summary>Builds a loader strategy for a high voluem player start.</summary>
        /// <param name="executionContext">The execution context.</param>
        public static TaticalLoaderContext BuildForHighVolumePlayerStart(IBaseExecutorContext executionContext)
        {
            // Create the que builders to assist with the commands
            ZigbeeCommandQueBuilder zigbeeQueCommandBuilder = new ZigbeeCommandQueBuilder(executionContext);

            // The chain of succession
            ServerStartGameLoaderChainLink serverStartGameLink = new ServerStartGameLoaderChainLink(executionContext, zigbeeQueCommandBuilder.ForServerStartGame());

            // Return the loader context
            return new TaticalLoaderContext(serverStartGameLink);
        }

        /// <summary>Gets the download and verify loader chain link.</summary>
        /// <param name="executionContext">The execution context.</param>
        /// <param name="loadableDevice">The loadable device.</param>
        /// <param name="zigbeeCommandQueBuilder">The zigbee command que builder.</param>
        private static PelbeNo.Common.Utility.BaseChainLink GetDownloadAndVerifyLoaderChainLink(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
        {
            // Depending on hte unit type, we need seperate commands to do this
            if (loadableDevice.DeviceType == PelbeNo.Common.Enums.DeviceType.Matrix ||
                loadableDevice.DeviceType == PelbeNo.Common.Enums.DeviceType.Receiver)
                return new DownloadAndVeryifyPreadatorGamesLoaderChainLink(executionContext,
                                                                           zigbeeCommandQueBuilder.ForServerRequestIdIntegrity(),
                                                                           loadableDevice.ZigbeeAddress);

            // Must be an IR device (tactical quest, tag team, moving target, special forces, presdiator 2 or sniper Sim)
            return new DownloadAndVeryifyIrTaticalLoaderChainLink(executionContext, zigbeeCommandQueBuilder.ForServerRequestIdIntegrity(), loadableDevice.ZigbeeAddress);
        }
    }
}
