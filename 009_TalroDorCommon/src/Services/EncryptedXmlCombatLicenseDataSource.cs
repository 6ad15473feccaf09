/*
 * Reads and writes the single CombatLicense file through a GenericEncryptedXmlDataSource, which
 * encrypts the XML with the AES cipher. Load returns null when the file is missing and also when
 * decryption or deserialization fails with one of the errors that loader catches.
 */
using System;
using System.IO;

namespace TalroDor.Common.Services
{
    public class EncryptedXmlCombatLicenseDataSource : TalroDorLicenseDataSource
    {
        /// <summary>
        /// Path.Combine keeps the "..", so the file sits in a Data folder beside the application's
        /// base directory.
        /// </summary>
        private const string LicenseFileRelativePath = @"..\Data\talrodor.lic";

        private readonly GenericEncryptedXmlDataSource<CombatLicense> _genericEncryptedXmlDataSource;

        public EncryptedXmlCombatLicenseDataSource() : this(new GenericEncryptedXmlDataSource<CombatLicense>(GetLicensePath()))
        {
        }

        public EncryptedXmlCombatLicenseDataSource(GenericEncryptedXmlDataSource<CombatLicense> genericEncryptedXmlDataSource)
        {
            _genericEncryptedXmlDataSource = genericEncryptedXmlDataSource;
        }

        /// <summary>
        /// The existence check always uses GetLicensePath, even when the instance was given a data
        /// source built for another path.
        /// </summary>
        public CombatLicense Load()
        {
            if (!LicenseFileExists())
                return null;

            var combatLicense = TryLoadCombatLicense();
            return combatLicense;
        }

        /// <summary>
        /// Overwrites the whole file. The data source creates a missing directory and clears
        /// invalid enum values before serializing.
        /// </summary>
        public void Update(CombatLicense combatLicense)
        {
            _genericEncryptedXmlDataSource.Save(combatLicense);
        }

        public static string GetLicensePath()
        {
            string licenseFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LicenseFileRelativePath);
            return licenseFilePath;
        }

        private static bool LicenseFileExists()
        {
            string licenseFilePath = GetLicensePath();
            return File.Exists(licenseFilePath);
        }

        private CombatLicense TryLoadCombatLicense()
        {
            CombatLicense combatLicense = _genericEncryptedXmlDataSource.TryLoadEntity();
            return combatLicense;
        }
    }
}
