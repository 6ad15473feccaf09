/*
 * A shooting gallery device in an armory group. It has a settable name, a CanEditDeviceName flag,
 * a swap command, a group id check and a way to update itself from an armory device record.
 */
using System;
using System.Windows.Input;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IShootingGalleryDevice
    {
        Guid ArmoryDeviceGroupId { get; }

        bool CanEditDeviceName { get; }

        Guid Id { get; }

        bool IsShootingGalleryEquipment { get; }

        string Name { get; set; }

        short ShootingGalleryTeamColorId { get; }

        ICommand SwapCommand { get; }

        bool ArmoryDeviceGroupIdEquals(Guid armoryDeviceGroupId);

        void UpdateDevice(IArmoryDevice device);
    }
}
