/*
 * Builds TutorialsPageViewModel against an in-memory licence and checks how its visibility follows
 * the licence's feature components. The event hub, system information service and licence provider
 * are registered in the Container before the view model is made. Each test then changes the
 * licence object they share and publishes LoginSuccessfulLicenseUpdated, so the page checks its
 * feature again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using PelbeNo.Common;
using PelbeNo.Common.Services;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using Xunit;

namespace TalroDor.Windows.ViewModels.Tests
{
    /// <summary>
    /// A page shows only while the licence grants its feature, and a login that updates the licence
    /// shows or hides it again. Licences are built in memory; no key or licence file is made.
    /// </summary>
    public class PageFeatureGateTests
    {
        /// <summary>
        /// Keeps the licence in memory. The provider and the test hold the same object, so changes
        /// the test makes are the ones the page sees.
        /// </summary>
        private sealed class MemoryLicenseDataSource : TalroDorLicenseDataSource
        {
            public CombatLicense Stored { get; set; }
            public CombatLicense Load() => Stored;
            public void Update(CombatLicense combatLicense) => Stored = combatLicense;
        }

        private sealed class MemorySystemInformationService : ISystemInformationService
        {
            private SystemInformation _systemInformation = new SystemInformation();
            public SystemInformation GetSystemInformation() => _systemInformation;
            public void SaveSystemInformation(SystemInformation newSystemInformation) => _systemInformation = newSystemInformation;
        }

        private readonly EventHub _eventHub = new EventHub();

        private TutorialsPageViewModel PageUnder(CombatLicense licence)
        {
            // These registrations come before the view model is built, so it can find them while
            // it is constructed.
            Container.SetObject(_eventHub);
            Container.SetObject(new MemorySystemInformationService());
            Container.SetObject(new LicenseProvider(new MemoryLicenseDataSource { Stored = licence }, licence));
            return new TutorialsPageViewModel((IProcessService)null);
        }

        /// <summary>
        /// Gives a fresh licence this machine's id and a current update time. When no id is set, it
        /// uses the physical addresses of the machine's network interfaces instead.
        /// </summary>
        private static CombatLicense LicenceOnThisMachine()
        {
            var licence = new CombatLicense { LastUpdateDateTime = DateTime.Now };
            licence.UpdateMachineId();
            if (licence.MachineId == null)
            {
                licence.MacAddresses = new Collection<string>(NetworkInterface.GetAllNetworkInterfaces()
                    .Select(x => x.GetPhysicalAddress().ToString()).ToList());
            }
            return licence;
        }

        [Fact]
        public void WithoutALicenceThePageIsHidden()
        {
            // An empty licence grants no feature, so the page starts hidden.
            var page = PageUnder(new CombatLicense());

            Assert.False(page.IsVisible);
        }

        [Fact]
        public void ALoginThatUpdatesTheLicenceShowsOrHidesThePage()
        {
            var licence = LicenceOnThisMachine();
            var page = PageUnder(licence);

            // The feature is added to the shared licence first, and only then is the event
            // published for the page to check again.
            licence.FeatureComponentCollection.Add(page.FeatureComponentId);
            _eventHub.Publish(new LoginSuccessfulLicenseUpdated(false));
            Assert.True(page.IsVisible);

            // A disposed page no longer follows the licence.
            page.Dispose();
            licence.FeatureComponentCollection.Clear();
            _eventHub.Publish(new LoginSuccessfulLicenseUpdated(false));
            Assert.True(page.IsVisible);
        }
    }
}
