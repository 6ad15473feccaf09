/*
 * Picks the DataTemplate used to show a device from a set of template properties on the converter.
 * Several device types share one template, such as the IrM4, IrPistol, headband, wired-target, CCM
 * and card-swiper groups, while the rest get their own. A device with no case, or one whose
 * template property was left null, receives UnknownTemplate, which acts as the catch-all. The
 * class only hands back the templates it was given and creates none itself.
 */
using System.Windows;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class DeviceTypeToTemplate : AbstractConverter<DeviceType, DataTemplate>
    {
        /// <summary>
        /// Template properties do not line up one-to-one with DeviceType members. Some serve
        /// several devices, and some have names that differ from the device they serve. Check the
        /// switch, not the name, before changing one.
        /// </summary>
        public DataTemplate IrM4Template { get; set; }
        public DataTemplate IrPistolTemplate { get; set; }
        public DataTemplate PgGunTemplate { get; set; }
        public DataTemplate ValkyrieTemplate { get; set; }
        public DataTemplate HeroBlastTemplate { get; set; }
        public DataTemplate IceTemplate { get; set; }
        public DataTemplate HeadbandTemplate { get; set; }
        public DataTemplate VestTemplate { get; set; }
        public DataTemplate BandolierTemplate { get; set; }
        public DataTemplate StressXTemplate { get; set; }
        public DataTemplate StressXAdapterTemplate { get; set; }
        public DataTemplate TargetWirelessTemplate { get; set; }
        public DataTemplate TargetWiredTemplate { get; set; }
        public DataTemplate BellTemplate { get; set; }
        public DataTemplate CoreBellTemplate { get; set; }
        public DataTemplate DominationTubeTemplate { get; set; }
        public DataTemplate CCMTemplate { get; set; }
        public DataTemplate CardSwiperTemplate { get; set; }
        /// <summary>
        /// Catch-all result of Convert. If it is also left null, Convert returns null for every
        /// unmatched device.
        /// </summary>
        public DataTemplate UnknownTemplate { get; set; }
        public DataTemplate RfidTemplate { get; set; }
        public DataTemplate RespawnPodTemplate { get; set; }
        public DataTemplate GrenadeTemplate { get; set; }
        public DataTemplate RespawnBoxDataTemplate { get; set; }
        public DataTemplate IrSubMachineGunDataTemplate { get; set; }
        public DataTemplate IrGrenadeDataTemplate { get; set; }
        public DataTemplate LightingControllerDataTemplate { get; set; }
        public DataTemplate EmvReaderDataTemplate { get; set; }
        public DataTemplate StarPrinterDataTemplate { get; set; }
        public DataTemplate CO2FillStationDataTemplate { get; set; }
        public DataTemplate InvictusTemplate { get; set; }
        public DataTemplate IrShotgunTemplate { get; set; }
        public DataTemplate IrSawDataTemplate { get; set; }
        /// <summary>
        /// Maps value to its template property through the switch, then falls back to
        /// UnknownTemplate when the match gives null or there is no match. The result is the
        /// template instance itself, not a copy made here.
        /// </summary>
        protected override DataTemplate Convert(DeviceType value)
        {
            // The null start means any device without a case reaches the fallback on the last
            // line.
            DataTemplate result = null;
            
            switch (value)
            {
                // IRM4r2 and IRTargetMultiHit fall through to the IRM4 case and get the same
                // template.
                case DeviceType.IRM4r2:
                case DeviceType.IRM4:
                case DeviceType.IRTargetMultiHit:
                    result = IrM4Template;
                    break;
                // Four device types, including IRSaber and IRKiller, share the pistol template.
                case DeviceType.IRPistol:
                case DeviceType.IRPistolGaming:
                case DeviceType.IRSaber:
                case DeviceType.IRKiller:
                    result = IrPistolTemplate;
                    break;
                case DeviceType.PGGun:
                    result = PgGunTemplate;
                    break;
                case DeviceType.Valkyrie:
                    result = ValkyrieTemplate;
                    break;
                case DeviceType.HeroBlast:
                    result = HeroBlastTemplate;
                    break;
                case DeviceType.ICE:
                    result = IceTemplate;
                    break;
                case DeviceType.IRBandolier:
                    result = BandolierTemplate;
                    break;
                // ZombieBite reuses the headband template rather than having one of its own.
                case DeviceType.IRHeadband:
                case DeviceType.ZombieBite:
                    result = HeadbandTemplate;
                    break;
                case DeviceType.IRVest:
                    result = VestTemplate;
                    break;
                case DeviceType.StressX:
                    result = StressXTemplate;
                    break;
                case DeviceType.StressXAdapter:
                    result = StressXAdapterTemplate;
                    break;
                case DeviceType.IRTargetWireless:
                    result = TargetWirelessTemplate;
                    break;
                // TCM shares the wired-target template with IRTargetWired.
                case DeviceType.TCM:
                case DeviceType.IRTargetWired:
                    result = TargetWiredTemplate;
                    break;
                case DeviceType.Bell:
                    result = BellTemplate;
                    break;
                case DeviceType.CoreBell:
                    result = CoreBellTemplate;
                    break;
                case DeviceType.DominationBox:
                    result = DominationTubeTemplate;
                    break;
                case DeviceType.CCM:
                case DeviceType.CCMEthernet:
                    result = CCMTemplate;
                    break;
                case DeviceType.CardSwiperIceMode:
                case DeviceType.CardSwiperKioskMode:
                    result = CardSwiperTemplate;
                    break;
                case DeviceType.RfidReader:
                    result = RfidTemplate;
                    break;
                case DeviceType.RespawnPod:
                    result = RespawnPodTemplate;
                    break;
                // IRBomb maps to GrenadeTemplate, while IRGrenade further down has its own
                // IrGrenadeDataTemplate. The two are set separately.
                case DeviceType.IRBomb:
                    result = GrenadeTemplate;
                    break;
                case DeviceType.RespawnBox:
                    result = RespawnBoxDataTemplate;
                    break;
                case DeviceType.IrSubMachineGun:
                    result = IrSubMachineGunDataTemplate;
                    break;
                case DeviceType.Invictus:
                    result = InvictusTemplate;
                    break;
                case DeviceType.IRGrenade:
                    result = IrGrenadeDataTemplate;
                    break;
                case DeviceType.MSC:
                    result = LightingControllerDataTemplate;
                    break;
                // Unknown22 and Unknown23 are matched by their enum names and each get a dedicated
                // template, so they do not land on UnknownTemplate.
                case DeviceType.Unknown22:
                    result = EmvReaderDataTemplate;
                    break;
                case DeviceType.Unknown23:
                    result = StarPrinterDataTemplate;
                    break;
                case DeviceType.CO2FillStation:
                    result = CO2FillStationDataTemplate;
                    break;
                case DeviceType.IrShotgun:
                    result = IrShotgunTemplate;
                    break;
                case DeviceType.IrSaw:
                    result = IrSawDataTemplate;
                    break;
            }
            // Example: Tablet has no case, so result stays null and UnknownTemplate is returned.
            // IRVest with VestTemplate unset also gets UnknownTemplate.
            return result ?? UnknownTemplate;
        }
    }
}
