/*
 * Describes a shooting gallery device for a WPF view: a settable Name, a SwapCommand, a group-id
 * comparison, and UpdateDevice to refresh it from an IArmoryDevice.
 */
using System;
using System.Windows.Input;

namespace TalroDor.Common.Interfaces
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
