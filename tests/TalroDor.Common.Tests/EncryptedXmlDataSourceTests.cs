/*
 * Checks that GenericEncryptedXmlDataSource writes an entity to a file that cannot be read as
 * plain XML and reads it back, and that a plain XML file loads as null rather than as an entity.
 * Each test gets its own folder under the temp path, because xUnit creates a new instance for each
 * test, and Dispose deletes that folder with its contents.
 */
using System;
using System.IO;
using TalroDor.Common.Enums;
using TalroDor.Common.Services;
using Xunit;

namespace TalroDor.Common.Tests
{
    public class EncryptedXmlDataSourceTests : IDisposable
    {
        /// <summary>
        /// The random folder name keeps tests and runs from sharing a file. Save is expected to
        /// create the folder, since the first test never creates it.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "talrodor.lic");

        public void Dispose()
        {
            // Directory.Delete throws if the folder is missing, so each test has to leave it in
            // place.
            Directory.Delete(Path.GetDirectoryName(_path), true);
        }

        [Fact]
        public void ALicenceSavedEncryptedLoadsBackWithItsFieldsAndUnknownGroupingsDropped()
        {
            var licence = new CombatLicense
            {
                MachineId = "machine",
                LastUpdateDateTime = new DateTime(2026, 5, 4, 3, 2, 1),
                ValidOfflineDateTime = new DateTime(2026, 6, 1),
                Credentials = new Credentials { Username = "front-desk", Password = "pw" }
            };
            licence.FeatureComponentCollection.Add(FeatureComponent.Shows);
            licence.FeatureGroupingsCollection.Add(LicenseFeatureGrouping.Tactical);
            // 99 is not a named grouping. The load is expected to drop it and keep only Tactical.
            licence.FeatureGroupingsCollection.Add((LicenseFeatureGrouping)99);
            var dataSource = new GenericEncryptedXmlDataSource<CombatLicense>(_path);

            dataSource.Save(licence);
            var saved = File.ReadAllText(_path);
            var loaded = dataSource.TryLoadEntity();

            // Neither the username nor the root element name appears in the file, so the saved
            // text is not the plain XML serialisation.
            Assert.DoesNotContain("front-desk", saved);
            Assert.DoesNotContain("CombatLicense", saved);
            Assert.Equal("machine", loaded.MachineId);
            Assert.Equal(licence.LastUpdateDateTime, loaded.LastUpdateDateTime);
            Assert.Equal(licence.ValidOfflineDateTime, loaded.ValidOfflineDateTime);
            Assert.Equal("front-desk", loaded.Credentials.Username);
            Assert.Equal(new[] { FeatureComponent.Shows }, loaded.FeatureComponentCollection);
            Assert.Equal(LicenseFeatureGrouping.Tactical, Assert.Single(loaded.FeatureGroupingsCollection));
        }

        [Fact]
        public void AFileThatIsNotTheCiphersOutputLoadsAsNoLicence()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, "<CombatLicense><MachineId>x</MachineId></CombatLicense>");

            Assert.Null(new GenericEncryptedXmlDataSource<CombatLicense>(_path).TryLoadEntity());
        }
    }
}
