/*
 * Pins the damage, healing, ammo and auto-shoot values that DamageUtility and its extension
 * methods compute from a device type, a weapon subtype and a player mode. The settings these
 * methods read are static, so the constructor resets them before each test, and tests that change
 * a setting rely on that reset to keep the others at the defaults. Negative values in the data are
 * the heal amounts that GetHealAmountFor also returns, for example -50 for RangePredator.
 */
using PelbeNo.Common.Enums;
using TalroDor.Common.Helpers;
using Xunit;

namespace TalroDor.Common.Tests
{
    /// <summary>
    /// DamageUtility's settings are static, so every test here starts from the defaults.
    /// </summary>
    public class DamageUtilityTests
    {
        public DamageUtilityTests()
        {
            // xUnit makes a new instance for each test, so this reset runs before every test and
            // undoes the settings changed in ChangedSettingsApplyUntilReset and in the auto-shoot
            // test.
            DamageUtility.ResetSettings();
        }

        /// <summary>
        /// Each row is one case of the override order. RangePredator with M4WithLaser gives 50 in
        /// Normal mode but its heal value of -50 when an administrator forces medic. The Elite Hero
        /// subtypes replace the weapon's damage with 100 or 0, while a plain M4WithLaser on that
        /// device gives 1.
        /// </summary>
        [Theory]
        [InlineData(DeviceType.RangePredator, SubType.M4WithLaser, HostDevicePlayerMode.Normal, 50)]
        [InlineData(DeviceType.RangePredator, SubType.M4WithLaser, HostDevicePlayerMode.MedicForcedByAdministrator, -50)]
        [InlineData(DeviceType.RangePredator, SubType.M4WithLaser, HostDevicePlayerMode.RespawnFunction, -1)]
        [InlineData(DeviceType.RangeTarget, SubType.M4WithLaser, HostDevicePlayerMode.Zombie, 100)]
        [InlineData(DeviceType.RangeBlueTagger, SubType.M4WithLaser, HostDevicePlayerMode.Respawn, 0)]
        [InlineData(DeviceType.RangeBlueTagger, SubType.M4WithLaser, HostDevicePlayerMode.Normal, -1)]
        [InlineData(DeviceType.RangeSilencedM4, SubType.LRSAPLight, HostDevicePlayerMode.Normal, 34)]
        [InlineData(DeviceType.RangeEliteHeroTagger, SubType.RangeEliteHeroTaggerTitan, HostDevicePlayerMode.Medic, 100)]
        [InlineData(DeviceType.RangeEliteHeroTagger, SubType.RangeEliteHeroTaggerMedic, HostDevicePlayerMode.Normal, 0)]
        [InlineData(DeviceType.RangeEliteHeroTagger, SubType.M4WithLaser, HostDevicePlayerMode.Normal, 1)]
        public void NormalDamageComesFromTheWeaponUnlessTheFamilyOrModeOverridesIt(DeviceType deviceType, SubType subType, HostDevicePlayerMode mode, short expected)
        {
            Assert.Equal(expected, deviceType.GetNormalDamage(subType, mode));
        }

        /// <summary>
        /// Friendly fire decides only positive damage. The silenced M4 gives a teammate 0 without
        /// it and 50 with it. The negative heal values of Redeemer mode and of the Invictus supply
        /// subtype come through even with friendly fire off.
        /// </summary>
        [Theory]
        [InlineData(DeviceType.RangeSilencedM4, SubType.M4WithLaser, HostDevicePlayerMode.Normal, false, 0)]
        [InlineData(DeviceType.RangeSilencedM4, SubType.M4WithLaser, HostDevicePlayerMode.Normal, true, 50)]
        [InlineData(DeviceType.RangePredator, SubType.M4WithLaser, HostDevicePlayerMode.Redeemer, false, -50)]
        [InlineData(DeviceType.RangeTarget, SubType.M4WithLaser, HostDevicePlayerMode.Respawn, false, -1)]
        [InlineData(DeviceType.RangeInvictusTagger, SubType.RangeInvictusTaggerSupply, HostDevicePlayerMode.Normal, false, -20)]
        [InlineData(DeviceType.RangeInvictusTagger, SubType.RangeInvictusTaggerTitan, HostDevicePlayerMode.Normal, true, 100)]
        public void TeammatesAreOnlyHurtWithFriendlyFireButHealingAlwaysPasses(DeviceType deviceType, SubType subType, HostDevicePlayerMode mode, bool friendlyFire, short expected)
        {
            Assert.Equal(expected, deviceType.GetTeamDamage(subType, mode, friendlyFire));
        }

        [Fact]
        public void ChangedSettingsApplyUntilReset()
        {
            // CalnoNexDamage is the setting behind the 50 that RangePredator with M4WithLaser
            // gives in Normal mode, as the two asserts show.
            DamageUtility.CalnoNexDamage = 75;
            Assert.Equal(75, DeviceType.RangePredator.GetNormalDamage(SubType.M4WithLaser, HostDevicePlayerMode.Normal));

            DamageUtility.ResetSettings();
            Assert.Equal(50, DeviceType.RangePredator.GetNormalDamage(SubType.M4WithLaser, HostDevicePlayerMode.Normal));
        }

        /// <summary>
        /// A subtype's capacity wins over the device's. RangePistol gives 15 with M4WithoutLaser
        /// but 5 with M4WithLaserSniper, and RangePredator with M4WithLaser gives byte.MaxValue.
        /// </summary>
        [Theory]
        [InlineData(DeviceType.RangeSmg, SubType.M4WithLaser, 30)]
        [InlineData(DeviceType.RangePistol, SubType.M4WithoutLaser, 15)]
        [InlineData(DeviceType.RangePistol, SubType.M4WithLaserSniper, 5)]
        [InlineData(DeviceType.RangePredator, SubType.M4WithLaser, byte.MaxValue)]
        public void AmmoCapacityFollowsSubtypeThenDevice(DeviceType deviceType, SubType subType, byte expected)
        {
            Assert.Equal(expected, deviceType.GetAmmoCapacity(subType));
        }

        [Theory]
        [InlineData(HostDevicePlayerMode.Browser, 0u)]
        [InlineData(HostDevicePlayerMode.Zombie, 400u)]
        [InlineData(HostDevicePlayerMode.Medic, 300u)]
        public void AutoShootIsOffForBrowsersAndOtherwiseTheZombieOrMedicPeriod(HostDevicePlayerMode mode, uint expected)
        {
            // The periods are set in the test itself so that 400 and 300 do not depend on the
            // defaults, and the constructor reset restores them for the next test. Browser mode
            // gives 0 whatever these periods are.
            DamageUtility.AutoShootPeriodZombie = 400;
            DamageUtility.AutoShootPeriodMedic = 300;

            Assert.Equal(expected, mode.ToAutoShootMilliseconds());
        }

        [Theory]
        [InlineData(HostDevicePlayerMode.Respawn, true)]
        [InlineData(HostDevicePlayerMode.Redeemer, true)]
        [InlineData(HostDevicePlayerMode.Zombie, false)]
        public void RespawnAndRedeemerCountAsMedicModes(HostDevicePlayerMode mode, bool expected)
        {
            Assert.Equal(expected, mode.IsHostDevicePlayerModeMedic());
        }

        [Theory]
        [InlineData(DeviceType.RangeInvictusTagger, -20)]
        [InlineData(DeviceType.RangeEliteHeroTagger, -20)]
        [InlineData(DeviceType.RangePredator, -50)]
        public void HealAmountIsTheFamilysMedicValueOrTheHeadbands(DeviceType deviceType, short expected)
        {
            // RangeInvictusTagger and RangeEliteHeroTagger both give -20, the same value the
            // Invictus supply row of the team test expects.
            Assert.Equal(expected, DamageUtility.GetHealAmountFor(deviceType));
        }
    }
}
