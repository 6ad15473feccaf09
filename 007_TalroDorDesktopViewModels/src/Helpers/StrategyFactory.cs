/*
 * Builds GameLoader chains for loading games onto devices. Each factory method creates one
 * ZigbeeCommandQueBuilder over the given context and shares it across its links. Links are
 * appended in a fixed order: send game information, announce device-id download, download and
 * verify, set status, and optionally start the game. The reload, live and high-volume variants
 * verify a single device by its Zigbee address and set OverrideAndDisableBenchmark.
 */
using TalroDor.Desktop.ViewModels.Interfaces;
using System.Windows;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
	public class StrategyFactory
	{
		/// <summary>
		/// When enabled, the respawn pod information link is placed first. Verification uses the
		/// broadcast link rather than a per-address one, the status link is optional, and the
		/// benchmark is not overridden.
		/// </summary>
		public static GameLoader BuildForNormalLoad(IBaseExecutorContext executionContext, bool setStatus, bool enableAutoRespawnPod)
		{
			var queBuilder = new ZigbeeCommandQueBuilder(executionContext);
			var strategy = new GameLoader();
			if (enableAutoRespawnPod) strategy.Add(new SendRespawnPodGameInformationChainLink(executionContext));
			strategy.Add(new SendGameInformationLoaderChainLink(executionContext, queBuilder));
			strategy.Add(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, queBuilder));
			// The verify link gets the builder returned by ForServerRequestIdIntegrity instead of
			// the shared builder used by the other links.
			strategy.Add(new DownloadAndVerifyBroadcastLoaderChainLink(executionContext, queBuilder.ForServerRequestIdIntegrity()));
			if (setStatus) strategy.Add(new SetStatusLoaderChainLink(executionContext, queBuilder));
			return strategy;
		}

		/// <summary>
		/// loadableDevice is dereferenced for its Zigbee address, so it must not be null. The start
		/// link is added only when start is true.
		/// </summary>
		public static GameLoader BuildForReload(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice, bool start)
		{
			var queBuilder = new ZigbeeCommandQueBuilder(executionContext);
			var strategy = new GameLoader { OverrideAndDisableBenchmark = true };
			strategy.Add(new SendGameInformationLoaderChainLink(executionContext, queBuilder));
			strategy.Add(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, queBuilder));
			strategy.Add(new DownloadAndVerifyIdLoaderChainLink(executionContext, queBuilder.ForServerRequestIdIntegrity(), loadableDevice.ZigbeeAddress));
			strategy.Add(new SetStatusLoaderChainLink(executionContext, queBuilder));
			if (start) strategy.Add(new ServerStartGameLoaderChainLink(executionContext, queBuilder.ForServerStartGame()));
			return strategy;
		}

		/// <summary>
		/// Builds the same chain as BuildForReload, with the start link controlled by isLiveMatch.
		/// </summary>
		public static GameLoader BuildForLiveLoad(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice, bool isLiveMatch)
		{
			var queBuilder = new ZigbeeCommandQueBuilder(executionContext);
			var strategy = new GameLoader { OverrideAndDisableBenchmark = true };
			strategy.Add(new SendGameInformationLoaderChainLink(executionContext, queBuilder));
			strategy.Add(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, queBuilder));
			strategy.Add(new DownloadAndVerifyIdLoaderChainLink(executionContext, queBuilder.ForServerRequestIdIntegrity(), loadableDevice.ZigbeeAddress));
			strategy.Add(new SetStatusLoaderChainLink(executionContext, queBuilder));
			if (isLiveMatch) strategy.Add(new ServerStartGameLoaderChainLink(executionContext, queBuilder.ForServerStartGame()));
			return strategy;
		}

		/// <summary>
		/// The status link is always added, and the start link is added only when inGame is true.
		/// </summary>
		public static GameLoader BuildForHighVolumeReload(IBaseExecutorContext executionContext, ILoadableDevice loadableDevice, bool inGame, bool setStatus)
		{
			var queBuilder = new ZigbeeCommandQueBuilder(executionContext);
			var strategy = new GameLoader() { OverrideAndDisableBenchmark = true };
			strategy.Add(new SendGameInformationLoaderChainLink(executionContext, queBuilder));
			strategy.Add(new AnnounceDeviceIdDownloadLoaderChainLink(executionContext, queBuilder));
			strategy.Add(new DownloadAndVerifyIdLoaderChainLink(executionContext, queBuilder.ForServerRequestIdIntegrity(), loadableDevice.ZigbeeAddress));
			strategy.Add(new SetStatusLoaderChainLink(executionContext, queBuilder));
			if (inGame) strategy.Add(new ServerStartGameLoaderChainLink(executionContext, queBuilder.ForServerStartGame()));
			return strategy;
		}

		/// <summary>
		/// Sends only a stop followed by a status set. No game information is sent and no download
		/// takes place.
		/// </summary>
		public static GameLoader BuildForHighVolumePlayerStatusSet(IBaseExecutorContext executionContext)
		{
			var queBuilder = new ZigbeeCommandQueBuilder(executionContext);
			var strategy = new GameLoader() { OverrideAndDisableBenchmark = true };
			strategy.Add(new ServerStopGameLoaderLink(executionContext, queBuilder));
			strategy.Add(new SetStatusLoaderChainLink(executionContext, queBuilder));
			return strategy;
		}
	}
}
