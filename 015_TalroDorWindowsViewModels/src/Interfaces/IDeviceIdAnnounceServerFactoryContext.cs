/*
 * Supplies the infrared bank type, the list of 10-bit devices that shoot and the list of all gun
 * devices. The match session id comes from ISuperBaseContext.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IDeviceIdAnnounceServerFactoryContext : ISuperBaseContext
    {
        #region Properties

        InfraredBankType InfraredBankType { get; }

        #endregion Properties

        #region Methods

        IList<ICalnoNexPlayerData> Get10BitDevicesThatShoot();

        IList<IDeviceData> GetAllGunDevices();

        #endregion Methods
    }
}
