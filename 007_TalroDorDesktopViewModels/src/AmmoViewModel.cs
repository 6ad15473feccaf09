/*
 * Plain holder for host device ammo figures. Its auto-properties raise no change notifications,
 * unlike the GetValue/SetValue properties in other view models.
 */
using PelbeNo.Common.Interfaces;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class AmmoViewModel : BaseViewModel<AmmoViewModel>, IHostDeviceAmmo
    {
        public ushort RespawnAmmo { get; set; }
        public ushort StartingAmmo { get; set; }
        public short MagazineCapacity { get; set; }
        public short RoundsInMagazine { get; set; }
        public ushort MaxAmmo { get; set; }
    }
}
