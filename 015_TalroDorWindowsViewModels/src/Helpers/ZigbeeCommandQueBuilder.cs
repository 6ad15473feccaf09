/*
 * Builds a fresh ZigbeeCommandQue for each step of device loading and of starting and stopping a
 * game. Each For method filters the context's AllLoadableDevices with an ExecutorPredicates
 * member, or takes them all, and hands a per-device maker to
 * FillZigbeeCommandQueFromMakePredicate, which builds one command per device right away. Makers
 * either call one of the two factories created in the constructor or construct a command from the
 * device's Zigbee address plus values read from the context, such as the match session id. Those
 * values are passed in when the queue is built, so a changed session id needs a newly built queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Windows.ViewModels.Helpers {
    public class ZigbeeCommandQueBuilder {
        /// <summary>
        /// Built once in the constructor and reused by every announce queue this builder makes.
        /// </summary>
        private readonly DeviceIdAnnounceServerFactory _announceCommandFactory;
        private readonly IBaseExecutorContext _baseExecutorContext;
        private readonly GameInformationCommandFactory _gameInformationCommandFactory;

        /// <summary>
        /// Both factories are created here from the same context the maker methods read.
        /// </summary>
        public ZigbeeCommandQueBuilder(IBaseExecutorContext baseExecutorContext) {
            _baseExecutorContext = baseExecutorContext;

            _gameInformationCommandFactory = new GameInformationCommandFactory(_baseExecutorContext);
            _announceCommandFactory = new DeviceIdAnnounceServerFactory(_baseExecutorContext);
        }

        /// <summary>
        /// One announce command for each device that passes AnnounceDeviceIdPredicate.
        /// </summary>
        public ZigbeeCommandQue ForAnnounceDeviceIdDownload() {
            return
                FillZigbeeCommandQueFromMakePredicate(
                                                      _baseExecutorContext.AllLoadableDevices.Where(
                                                                                                    ExecutorPredicates
                                                                                                        .AnnounceDeviceIdPredicate),
                                                      MakeFromAnnounceCommandFactory);
        }

        /// <summary>
        /// One game information command for each device that passes SendGameInformationPredicate.
        /// </summary>
        public ZigbeeCommandQue ForSendGameInformation() {
            return
                FillZigbeeCommandQueFromMakePredicate(
                                                      _baseExecutorContext.AllLoadableDevices.Where(
                                                                                                    ExecutorPredicates
                                                                                                        .SendGameInformationPredicate),
                                                      MakeFromGameInformationCommandFactory);
        }

        /// <summary>
        /// Shares RequestDevicesPredicate with ForServerSetValues, so both queues cover the same
        /// devices while the context's device list is unchanged.
        /// </summary>
        public ZigbeeCommandQue ForServerRequestDeviceRegistration() {
            return
                FillZigbeeCommandQueFromMakePredicate(
                                                      _baseExecutorContext.AllLoadableDevices.Where(
                                                                                                    ExecutorPredicates
                                                                                                        .RequestDevicesPredicate),
                                                      MakeServerRequestDeviceRegistration);
        }

        /// <summary>
        /// Uses the same filter as ForServerStopGame: devices that pass
        /// IsNotDominationBoxOrAssaultPodOrRespawnPod.
        /// </summary>
        public ZigbeeCommandQue ForServerRequestIdIntegrity() {
            return
                FillZigbeeCommandQueFromMakePredicate(
                                                      _baseExecutorContext.AllLoadableDevices.Where(
                                                                                                    ExecutorPredicates
                                                                                                        .IsNotDominationBoxOrAssaultPodOrRespawnPod),
                                                      MakeServerRequestIdIntegrity);
        }

        /// <summary>
        /// One status command for each device that passes SetStatusPredicate.
        /// </summary>
        public ZigbeeCommandQue ForServerSetStatus() {
            return
                FillZigbeeCommandQueFromMakePredicate(
                                                      _baseExecutorContext.AllLoadableDevices.Where(
                                                                                                    ExecutorPredicates
                                                                                                        .SetStatusPredicate),
                                                      MakeServerSetStatus);
        }

        public ZigbeeCommandQue ForServerStopGame() {
            return
                FillZigbeeCommandQueFromMakePredicate(
                                                      _baseExecutorContext.AllLoadableDevices.Where(
                                                                                                    ExecutorPredicates
                                                                                                        .IsNotDominationBoxOrAssaultPodOrRespawnPod),
                                                      MakeServerStopGame);
        }

        /// <summary>
        /// The only builder method with no filter: every loadable device gets a start command.
        /// </summary>
        public ZigbeeCommandQue ForServerStartGame() {
            return FillZigbeeCommandQueFromMakePredicate(_baseExecutorContext.AllLoadableDevices, MakeServerStartGame);
        }

        public ZigbeeCommandQue ForServerSetValues() {
            return
                FillZigbeeCommandQueFromMakePredicate(
                                                      _baseExecutorContext.AllLoadableDevices.Where(
                                                                                                    ExecutorPredicates
                                                                                                        .RequestDevicesPredicate),
                                                      MakeServerSetValues);
        }

        /// <summary>
        /// The device sequence is enumerated once here, so any filter runs now and makePredicate is
        /// called once per device to build its command; an empty sequence yields a queue whose
        /// IsEmpty is true, and a device appearing twice makes ZigbeeCommandQue.Add throw.
        /// </summary>
        private static ZigbeeCommandQue FillZigbeeCommandQueFromMakePredicate(
            IEnumerable<ILoadableDevice> loadableDevices,
            Func<ILoadableDevice, ZigbeeHailCommand> makePredicate) {
            var taskQue = new ZigbeeCommandQue();

            loadableDevices.ForEach(x => { taskQue.Add(x, makePredicate.Invoke(x)); });

            return taskQue;
        }

        /// <summary>
        /// Needs only the device's Zigbee address.
        /// </summary>
        private static ZigbeeHailCommand MakeServerRequestDeviceRegistration(
            ILoadableDevice loadableDevice) {
            return new ServerRequestDeviceRegistration(loadableDevice.ZigbeeAddress);
        }

        private ZigbeeHailCommand MakeFromAnnounceCommandFactory(ILoadableDevice loadableDevice) {
            return _announceCommandFactory.Build(loadableDevice);
        }

        private ZigbeeHailCommand MakeFromGameInformationCommandFactory(ILoadableDevice loadableDevice) {
            return _gameInformationCommandFactory.Build(loadableDevice);
        }

        /// <summary>
        /// The session id is read from the context once per device, as each command is built.
        /// </summary>
        private ZigbeeHailCommand MakeServerRequestIdIntegrity(ILoadableDevice loadableDevice) {
            return new ServerRequestIdIntegrity(loadableDevice.ZigbeeAddress, _baseExecutorContext.GetMatchSessionId());
        }

        /// <summary>
        /// Carries the session id and the context's minimum and maximum refresh times, each read
        /// once per device.
        /// </summary>
        private ZigbeeHailCommand MakeServerSetStatus(ILoadableDevice loadableDevice) {
            return new ServerSetStatus(loadableDevice.ZigbeeAddress,
                                       _baseExecutorContext.GetMatchSessionId(),
                                       _baseExecutorContext.GetMinimumRefreshTime(),
                                       _baseExecutorContext.GetMaximumRefreshTime());
        }

        /// <summary>
        /// The session id is set through an object initializer after construction.
        /// </summary>
        private ZigbeeHailCommand MakeServerStopGame(ILoadableDevice loadableDevice) {
            return new ServerStopGame(loadableDevice.ZigbeeAddress) {SessionId = _baseExecutorContext.GetMatchSessionId()};
        }

        /// <summary>
        /// Countdown in milliseconds and session id both come from the context at build time.
        /// </summary>
        private ZigbeeHailCommand MakeServerStartGame(ILoadableDevice loadableDevice) {
            return new ServerStartGame(loadableDevice.ZigbeeAddress, _baseExecutorContext.GetMatchCountdownMilliseconds())
                       {SessionId = _baseExecutorContext.GetMatchSessionId()};
        }

        /// <summary>
        /// Uses the device's own GunOutputMode rather than a context value.
        /// </summary>
        private ZigbeeHailCommand MakeServerSetValues(ILoadableDevice loadableDevice) {
            return new ServerSetValues(loadableDevice.ZigbeeAddress, loadableDevice.GunOutputMode);
        }
    }
}
