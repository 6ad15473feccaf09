/*
 * Covers how LicenseProvider decides whether a feature is on. The licence must be bound to this
 * machine and not dated in the future, and it must be either within its active window after the
 * last update or inside its offline window. Each test builds a licence with LicenceOnThisMachine,
 * changes one field and wraps it with Provider, which hands the same object to the provider both
 * as the stored licence and as the current one. Only Shows is ever added to a licence, so API
 * serves as the feature that must stay off.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using TalroDor.Common;
using TalroDor.Common.Services;
using Xunit;

namespace TalroDor.Common.Tests
{
    /// <summary>
    /// The rules by which the licence gates features. Licences are built in memory through
    /// CombatLicense's own members; no key or licence file is made.
    /// </summary>
    public class LicenseRulesTests
    {
        private const string LicensedFeature = FeatureComponent.Shows;
        private const string UnlicensedFeature = FeatureComponent.API;

        private sealed class MemoryLicenseDataSource : TalroDorLicenseDataSource
        {
            /// <summary>
            /// Load returns whatever Update last stored, so the provider's saves and reloads stay
            /// in memory.
            /// </summary>
            public CombatLicense Stored { get; set; }
            public CombatLicense Load() => Stored;
            public void Update(CombatLicense combatLicense) => Stored = combatLicense;
        }

        /// <summary>
        /// Binds the licence the way the program does after a login; where the machine has no id,
        /// through the legacy list of its MAC addresses.
        /// </summary>
        private static CombatLicense LicenceOnThisMachine(DateTime lastUpdate)
        {
            var licence = new CombatLicense { LastUpdateDateTime = lastUpdate };
            licence.UpdateMachineId();
            if (licence.MachineId == null)
            {
                // This branch runs only when UpdateMachineId leaves MachineId null. The physical
                // address of every network interface goes in, as the text that ToString gives.
                licence.MacAddresses = new Collection<string>(NetworkInterface.GetAllNetworkInterfaces()
                    .Select(x => x.GetPhysicalAddress().ToString()).ToList());
            }
            licence.FeatureComponentCollection.Add(LicensedFeature);
            return licence;
        }

        private static LicenseProvider Provider(CombatLicense licence) =>
            new LicenseProvider(new MemoryLicenseDataSource { Stored = licence }, licence);

        [Fact]
        public void WithoutALicenceFileEveryFeatureIsOff()
        {
            // The parameterless constructor reads the licence from the default path, so this test
            // only means something on a machine that has no licence file there.
            Assert.False(System.IO.File.Exists(EncryptedXmlCombatLicenseDataSource.GetLicensePath()));

            var provider = new LicenseProvider();

            Assert.False(provider.IsFeatureEnabled(LicensedFeature));
            Assert.Equal(TimeSpan.Zero, provider.GetTimeRemaining());
            Assert.False(provider.IsValidOffline());
        }

        [Fact]
        public void ACurrentLicenceOnThisMachineEnablesOnlyItsFeatures()
        {
            var provider = Provider(LicenceOnThisMachine(DateTime.Now));

            Assert.True(provider.IsFeatureEnabled(LicensedFeature));
            Assert.False(provider.IsFeatureEnabled(UnlicensedFeature));
            // A licence updated just now has about 15 days left. The lower bound of 14.9 days
            // allows for the time that passes between DateTime.Now here and the provider's own
            // clock reading.
            Assert.InRange(provider.GetTimeRemaining(), TimeSpan.FromDays(14.9), TimeSpan.FromDays(15));
        }

        /// <summary>
        /// First case: 16 days after the update with a maximum of 14, the window is max(15, 14) =
        /// 15 days, which has already passed. Second case: 20 days after the update with a maximum
        /// of 30, the window is 30 days, so features stay on.
        /// </summary>
        [Theory]
        [InlineData(16, 14, false)]
        [InlineData(20, 30, true)]
        public void TheActiveWindowIsTheLongerOfFifteenDaysAndTheCustomersMaximum(int daysSinceUpdate, int maxDaysForUpdate, bool enabled)
        {
            var licence = LicenceOnThisMachine(DateTime.Now.AddDays(-daysSinceUpdate));
            licence.Customer.MaxDaysForUpdate = maxDaysForUpdate;

            var provider = Provider(licence);

            Assert.Equal(enabled, provider.IsFeatureEnabled(LicensedFeature));
            Assert.Equal(enabled, provider.GetTimeRemaining() > TimeSpan.Zero);
        }

        [Fact]
        public void ALicenceDatedInTheFutureIsRefused()
        {
            // A last update one day ahead of the clock gets no features and no remaining time.
            var provider = Provider(LicenceOnThisMachine(DateTime.Now.AddDays(1)));

            Assert.False(provider.IsFeatureEnabled(LicensedFeature));
            Assert.Equal(TimeSpan.Zero, provider.GetTimeRemaining());
        }

        [Fact]
        public void ALicenceBoundToAnotherMachineIsRefused()
        {
            var licence = LicenceOnThisMachine(DateTime.Now);
            licence.MachineId = "another-machine";

            Assert.False(Provider(licence).IsFeatureEnabled(LicensedFeature));
        }

        [Fact]
        public void InsideTheOfflineWindowFeaturesStayOnUntilItEnds()
        {
            // Thirty days after the update the active window has passed, so here only
            // ValidOfflineDateTime keeps the feature on.
            var licence = LicenceOnThisMachine(DateTime.Now.AddDays(-30));
            licence.ValidOfflineDateTime = DateTime.Now.AddHours(1);
            var inside = Provider(licence);

            Assert.True(inside.IsValidOffline());
            Assert.True(inside.IsFeatureEnabled(LicensedFeature));
            Assert.InRange(inside.GetValidOfflineTimeRemaining(), TimeSpan.FromMinutes(59), TimeSpan.FromHours(1));

            // The same licence object is changed and a new provider is built, so only the end of
            // the offline window differs between the two halves.
            licence.ValidOfflineDateTime = DateTime.Now.AddHours(-1);
            var past = Provider(licence);

            Assert.False(past.IsValidOffline());
            Assert.False(past.IsFeatureEnabled(LicensedFeature));
            Assert.Equal(TimeSpan.Zero, past.GetValidOfflineTimeRemaining());
        }

        [Fact]
        public void InitDropsAStoredLicenceOfAnotherMachineEvenInsideItsOfflineWindow()
        {
            var licence = LicenceOnThisMachine(DateTime.Now);
            licence.MachineId = "another-machine";
            licence.ValidOfflineDateTime = DateTime.Now.AddHours(1);
            // The current licence is empty, so Init has only the stored one to restore. Because
            // that one belongs to another machine, it is refused even though its offline window is
            // still running.
            var provider = new LicenseProvider(new MemoryLicenseDataSource { Stored = licence }, new CombatLicense());

            Assert.False(provider.Init());
            Assert.False(provider.IsFeatureEnabled(LicensedFeature));
            Assert.False(provider.IsValidOffline());
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void AskingForNoFeatureThrows(string featureComponentId)
        {
            var provider = Provider(LicenceOnThisMachine(DateTime.Now));

            // A null or empty id ends in a NullReferenceException, not in a false result.
            Assert.Throws<NullReferenceException>(() => provider.IsFeatureEnabled(featureComponentId));
        }
    }
}
