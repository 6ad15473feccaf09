/*
 * Builds the hail announce command for one loadable device, with the command type chosen by the
 * device's type. Rifles and miniguns get a gun id announce carrying the match session id, a start
 * id derived from the infrared bank type, and a weighted count of 10-bit shooting devices. Vests,
 * headbands, Simon Says devices and wireless targets get a tactical announce listing the device
 * ids of all gun devices. Every value is read from the context at each Build call, so the result
 * reflects the context's state at that moment.
 */
using System;
using System.Linq;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Common.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>Builds device id announce commands for loadable devices.</summary>
    public class DeviceIdAnnounceServerFactory
    {
        /// <summary>Implementation of class need to build <see cref="ZigbeeHailCommand" /> instances.</summary>
        private readonly IDeviceIdAnnounceServerFactoryContext _deviceIdAnnounceServerFactoryContext;

        /// <summary>Creates a new instance of a <see cref="DeviceIdAnnounceServerFactory" />.</summary>
        /// <param name="deviceIdAnnounceServerFactoryContext">Implementation of <see cref="IDeviceIdAnnounceServerFactoryContext" />.</param>
        public DeviceIdAnnounceServerFactory(IDeviceIdAnnounceServerFactoryContext deviceIdAnnounceServerFactoryContext)
        {
            _deviceIdAnnounceServerFactoryContext = deviceIdAnnounceServerFactoryContext;
        }

        /// <summary>Builds a <see cref="ZigbeeHailCommand" /> based on the given <see cref="ILoadableDevice" />.</summary>
        /// <param name="loadableDevice"><see cref="ILoadableDevice" /> to build a message for.</param>
        /// <returns><see cref="ZigbeeHailCommand" /> instance.</returns>
        public ZigbeeHailCommand Build(ILoadableDevice loadableDevice)
        {
            switch (loadableDevice.DeviceType)
            {
                case DeviceType.Rifle:
                case DeviceType.Minigun:
                {
                    // Each non-minigun shooter counts once and each minigun counts four times. For
                    // example, 3 rifles and 2 miniguns give 3 + 2 * 4 = 11, which is then cast to
                    // short. The device list is requested twice, once for each count.
                    var ptValue = _deviceIdAnnounceServerFactoryContext.Get10BitDevicesThatShoot().Count(x => x.DeviceType != DeviceType.Minigun);
                    ptValue += _deviceIdAnnounceServerFactoryContext.Get10BitDevicesThatShoot().Count(x => x.DeviceType == DeviceType.Minigun) * 4;
                    return new ServerCalnoNexGunIdAnnounce(
                        loadableDevice.ZigbeeAddress,
                        _deviceIdAnnounceServerFactoryContext.GetMatchSessionId(), 
                        _deviceIdAnnounceServerFactoryContext.InfraredBankType.ToStartId(),
                        (short)ptValue);
                }
                case DeviceType.Vest:
                case DeviceType.Headband:
                case DeviceType.SimonSays:
                case DeviceType.TargetWireless:
                    // ToList copies the gun ids into a new list when the command is built.
                    return new ServerIrTacticalIdAnnounce(
                        loadableDevice.ZigbeeAddress,
                        _deviceIdAnnounceServerFactoryContext.GetMatchSessionId(),
                        _deviceIdAnnounceServerFactoryContext.GetAllGunDevices().Select(x => x.DeviceId).ToList());
            }
            // Any device type not listed in the switch ends up here and throws.
            throw new ArgumentOutOfRangeException();
        }
    }
}
