/*
 * Builds a ServerDownloadAnnounce command addressed to one loadable device. It combines the match
 * session and the entity and ID counts, read from the context at build time, with a starting gun
 * ID fixed when the factory is created.
 */
#region

using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Desktop.ViewModels.Interfaces;

#endregion

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class DeviceIdAnnounceServerFactory
    {
        private readonly IDeviceIdAnnounceServerFactoryContext _deviceIdAnnounceServerFactoryContext;

        private readonly short _irTechThreeStartingGunId;

        public DeviceIdAnnounceServerFactory(IDeviceIdAnnounceServerFactoryContext deviceIdAnnounceServerFactoryContext, short irTechThreeStartingGunId)
        {
            _deviceIdAnnounceServerFactoryContext = deviceIdAnnounceServerFactoryContext;

            _irTechThreeStartingGunId = irTechThreeStartingGunId;
        }

        /// <summary>
        /// Context values are read on each call, so commands built at different times carry
        /// different counts if the context changes between calls.
        /// </summary>
        public ZigbeeHailCommand Build(ILoadableDevice loadableDevice)
        {
            _deviceIdAnnounceServerFactoryContext.GetAllGunDevices();

            return new ServerDownloadAnnounce(loadableDevice.ZigbeeAddress, _deviceIdAnnounceServerFactoryContext.GetMatchSessionId(),
                                              _deviceIdAnnounceServerFactoryContext.NumberOfEntities,
                                              _deviceIdAnnounceServerFactoryContext.NumberOfIds, _irTechThreeStartingGunId);
        }
    }
}
