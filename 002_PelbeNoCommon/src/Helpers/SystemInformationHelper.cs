using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using Microsoft.Win32;

namespace PelbeNo.Common.Helpers
{
    /// <summary>
    /// Identifies this computer: the machine id a licence is bound to, and the hardware details
    /// stored with the facility computer.
    /// </summary>
    public static class SystemInformationHelper
    {
        private const string CryptographyKey = @"SOFTWARE\Microsoft\Cryptography";
        private const string MachineGuidValue = "MachineGuid";
        private static readonly string[] UnixMachineIdFiles = { "/etc/machine-id", "/var/lib/dbus/machine-id" };

        /// <summary>
        /// The id Windows gives the installation (the 64-bit registry view, so a 32-bit process
        /// reads the same value); elsewhere the system's machine-id file. Null when there is none.
        /// </summary>
        public static string GetMachineGuid()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var key = baseKey.OpenSubKey(CryptographyKey))
                {
                    return key?.GetValue(MachineGuidValue)?.ToString();
                }
            }

            var file = UnixMachineIdFiles.FirstOrDefault(File.Exists);
            return file == null ? null : File.ReadAllText(file).Trim();
        }

        /// <summary>
        /// Reads the details through WMI; throws where WMI is not available.
        /// </summary>
        public static SystemInformation GetSystemInformation()
        {
            var totalMemory = Query("Win32_ComputerSystem", "TotalPhysicalMemory").Select(Convert.ToUInt64).Sum(x => (double)x);
            var totalStorage = Query("Win32_DiskDrive", "Size").Where(x => x != null).Select(Convert.ToUInt64).Sum(x => (double)x);

            return new SystemInformation
            {
                WindowsVersion = Query("Win32_OperatingSystem", "Caption").FirstOrDefault()?.ToString(),
                Processor = Query("Win32_Processor", "Name").FirstOrDefault()?.ToString()?.Trim(),
                InstalledRAM = $"{totalMemory / (1L << 30):0.#} GB",
                GraphicsCards = Query("Win32_VideoController", "Name").Select(x => x?.ToString()).ToList(),
                Storage = $"{totalStorage / (1L << 30):0.#} GB"
            };
        }

        private static IEnumerable<object> Query(string wmiClass, string property)
        {
            using (var searcher = new ManagementObjectSearcher($"SELECT {property} FROM {wmiClass}"))
            using (var results = searcher.Get())
            {
                return results.Cast<ManagementBaseObject>().Select(x => x[property]).ToList();
            }
        }
    }

    public class SystemInformation
    {
        public string WindowsVersion { get; set; }
        public string Processor { get; set; }
        public string InstalledRAM { get; set; }
        public IEnumerable<string> GraphicsCards { get; set; }
        public string Storage { get; set; }
    }
}
