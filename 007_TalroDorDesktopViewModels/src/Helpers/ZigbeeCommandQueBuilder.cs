/*
 * Builds a ZigbeeCommandQue for each phase of loading a game onto devices. Each For method takes
 * the context's loadable devices, filters them with a predicate from ExecutorPredicates
 * (ForServerStartGame takes them all), and pairs every device with a command made by a matching
 * Make method. Commands that need per-match values read the session id, refresh times or countdown
 * from the context at the moment each is built. The local id range is read once in the constructor
 * and handed to both factories.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class ZigbeeCommandQueBuilder
    {
        private readonly DeviceIdAnnounceServerFactory _announceCommandFactory;
        private readonly IBaseExecutorContext _baseExecutorContext;
        private readonly GameInformationCommandFactory _gameInformationCommandFactory;

        public ZigbeeCommandQueBuilder(IBaseExecutorContext baseExecutorContext)
        {
            _baseExecutorContext = baseExecutorContext;
            // Read once here, so a later change to system information does not reach these
            // factories; that takes a new builder.
            short localIdRange = GetLocalIdRange();
            _gameInformationCommandFactory = new GameInformationCommandFactory(_baseExecutorContext, localIdRange);
            _announceCommandFactory = new DeviceIdAnnounceServerFactory(_baseExecutorContext, localIdRange);
        }

        public ZigbeeCommandQue ForAnnounceDeviceIdDownload()
        {
            return FillZigbeeCommandQueFromMakePredicate(_baseExecutorContext.AllLoadableDevices.Where(ExecutorPredicates.AnnounceDeviceIdPredicate),
                MakeFromAnnounceCommandFactory);
        }

        public ZigbeeCommandQue ForSendGameInformation()
        {
            return FillZigbeeCommandQueFromMakePredicate(_baseExecutorContext.AllLoadableDevices.Where(ExecutorPredicates.SendGameInformationPredicate),
                MakeFromGameInformationCommandFactory);
        }

        public ZigbeeCommandQue ForServerRequestDeviceRegistration()
        {
            return FillZigbeeCommandQueFromMakePredicate(_baseExecutorContext.AllLoadableDevices.Where(ExecutorPredicates.RequestSlaveDevicesPredicate),
                MakeServerRequestDeviceRegistration);
        }

        public ZigbeeCommandQue ForServerRequestIdIntegrity()
        {
            return FillZigbeeCommandQueFromMakePredicate(
                _baseExecutorContext.AllLoadableDevices.Where(ExecutorPredicates.IsNotDominationBoxOrAssaultPodOrRespawnPod), MakeServerRequestIdIntegrity);
        }

        public ZigbeeCommandQue ForServerSetStatus()
        {
            return FillZigbeeCommandQueFromMakePredicate(
                _baseExecutorContext.AllLoadableDevices.Where(ExecutorPredicates.SetStatusPredicate), MakeServerSetStatus);
        }

        public ZigbeeCommandQue ForServerStopGame()
        {
            return FillZigbeeCommandQueFromMakePredicate(_baseExecutorContext.AllLoadableDevices.Where(ExecutorPredicates.IsNotDominationBoxOrAssaultPodOrRespawnPod), MakeServerStopGame);
        }

        public ZigbeeCommandQue ForServerStartGame()
        {
            // Unlike the other phases, no filter is applied: every loadable device gets a start
            // command.
            return FillZigbeeCommandQueFromMakePredicate(_baseExecutorContext.AllLoadableDevices, MakeServerStartGame);
        }

        public ZigbeeCommandQue ForServerSetValues()
        {
            return FillZigbeeCommandQueFromMakePredicate(
                _baseExecutorContext.AllLoadableDevices.Where(ExecutorPredicates.ServerSetValuesDevicesPredicate), MakeServerSetValues);
        }

        /// <summary>
        /// makePredicate is called once per device and its result becomes that device's command; a
        /// device appearing twice in the sequence makes ZigbeeCommandQue.Add throw.
        /// </summary>
        private static ZigbeeCommandQue FillZigbeeCommandQueFromMakePredicate(IEnumerable<ILoadableDevice> loadableDevices, System.Func<ILoadableDevice, ZigbeeHailCommand> makePredicate)
        {
            var zigbeeCommandQue = new ZigbeeCommandQue();
            // Commands are created eagerly for all devices before the queue is returned.
            loadableDevices.ForEach(x => zigbeeCommandQue.Add(x, makePredicate(x)));
            return zigbeeCommandQue;
        }

        private static ZigbeeHailCommand MakeServerRequestDeviceRegistration(ILoadableDevice loadableDevice)
        {
            // Needs only the device address and no context values.
            return new ServerRequestDeviceRegistration(loadableDevice.ZigbeeAddress);
        }

        private ZigbeeHailCommand MakeFromAnnounceCommandFactory(ILoadableDevice loadableDevice)
        {
            return _announceCommandFactory.Build(loadableDevice);
        }

        private ZigbeeHailCommand MakeFromGameInformationCommandFactory(ILoadableDevice loadableDevice)
        {
            return _gameInformationCommandFactory.Build(loadableDevice);
        }

        private ZigbeeHailCommand MakeServerRequestIdIntegrity(ILoadableDevice loadableDevice)
        {
            // The match session id is read per device, so each command carries the value current
            // while the queue is being built.
            return new ServerRequestIdIntegrity(loadableDevice.ZigbeeAddress, _baseExecutorContext.GetMatchSessionId());
        }

        private ZigbeeHailCommand MakeServerSetStatus(ILoadableDevice loadableDevice)
        {
            // Carries the session id plus the minimum and maximum refresh times, all taken from
            // the context for each device.
            return new ServerSetStatus(loadableDevice.ZigbeeAddress,
                                       _baseExecutorContext.GetMatchSessionId(),
                                       _baseExecutorContext.GetMinimumRefreshTime(),
                                       _baseExecutorContext.GetMaximumRefreshTime());
        }

        private ZigbeeHailCommand MakeServerStopGame(ILoadableDevice loadableDevice)
        {
            // The session id goes in through an object initializer rather than the constructor.
            return new ServerStopGame(loadableDevice.ZigbeeAddress) {SessionId = _baseExecutorContext.GetMatchSessionId()};
        }

        private ZigbeeHailCommand MakeServerStartGame(ILoadableDevice loadableDevice)
        {
            // The countdown in milliseconds is a constructor argument, and the session id is set
            // afterwards through the initializer.
            return new ServerStartGame(loadableDevice.ZigbeeAddress,
                                       _baseExecutorContext.GetMatchCountdownMilliseconds()) {SessionId = _baseExecutorContext.GetMatchSessionId()};
        }

        private ZigbeeHailCommand MakeServerSetValues(ILoadableDevice loadableDevice)
        {
            // Uses the device's own GunOutputMode, so values can differ per device.
            return new ServerSetValues(loadableDevice.ZigbeeAddress, loadableDevice.GunOutputMode);
        }

        private short GetLocalIdRange()
        {
            // The range comes from the system information service resolved from the container.
            LocalIdRange localIdRange = Container.GetObject<TalroDor.Data.Services.ISystemInformationService>().GetSystemInformation().LocalIdRange;
            // Maps the enum to a number: FiveHundred gives 500, Thousand 1000,
            // OneThousandFiveHundred 1500, and any other value gives 4.
            switch (localIdRange)
            {
                case LocalIdRange.FiveHundred:
                    return 500;

                case LocalIdRange.Thousand:
                    return 1000;

                case LocalIdRange.OneThousandFiveHundred:
                    return 1500;

                default:
                    return 4;
            }
        }
    }
}
