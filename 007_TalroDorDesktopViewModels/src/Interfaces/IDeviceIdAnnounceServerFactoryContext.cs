/*
 * Supplies the infrared bank type, entity and id counts, gun devices and host devices on top of
 * the session id from ISuperBaseContext; the gun and host lists use different element interfaces.
 */
using System.Collections.Generic;
using TalroDor.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IDeviceIdAnnounceServerFactoryContext : ISuperBaseContext
    {
        InfraredBankType InfraredBankType { get; }

        short NumberOfEntities { get; }

        short NumberOfIds { get; }

        IList<IDeviceData> GetAllGunDevices();

        IList<ILoadableDevice> GetAllHostDevices();
    }
}
