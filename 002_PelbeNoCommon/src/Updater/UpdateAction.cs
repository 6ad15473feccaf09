using Microsoft.Win32;
using System;
using System.Xml.Serialization;

namespace PelbeNo.Common.Updater
{
    using PelbeNo.Common.Utility;

    [Serializable]
    public class UpdateAction : UpdateObject
    {
        private const string ClassesRoot = "HKEY_CLASSES_ROOT";
        private const string CurrentUser = "HKEY_CURRENT_USER";
        private const string LocalMachine = "HKEY_LOCAL_MACHINE";
        private const string Users = "HKEY_USERS";
        private const string CurrentConfig = "HKEY_CURRENT_CONFIG";

        public const string Folder = "Actions";
        public const string XmlFileName = "Actions.xml";

        #region [Properties]

        /// <summary>
        /// Gets or sets the arguments to use when running an update file.
        /// </summary>
        public string Arguments { get; set; }

        /// <summary>
        /// Gets or sets the version threshold that the version needs to be less than before running the object.
        /// </summary>
        public string ExecuteOnVersionLessThan { get; set; }

        /// <summary>
        /// Gets or sets the version threshold that the version needs to be less than or equal to before running the object.
        /// </summary>
        public string ExecuteOnVersionLessThanEqual { get; set; }

        /// <summary>
        /// Gets or sets the version that the version needs to be equal to before running the object.
        /// </summary>
        public string ExecuteOnVersionEqual { get; set; }

        /// <summary>
        /// Gets or sets the version threshold that the version needs to be greater than or equal to before running the object.
        /// </summary>
        public string ExecuteOnVersionGreaterThanEqual { get; set; }

        /// <summary>
        /// Gets or sets the version threshold that the version needs to be greater than before running the object.
        /// </summary>
        public string ExecuteOnVersionGreaterThan { get; set; }

        /// <summary>
        /// Gets or sets whether to run the update file if the registry key (no value tag) exists.
        /// </summary>
        public string ExecuteOnRegistryKeyExists { get; set; }

        /// <summary>
        /// Gets or sets whether to run the update file if the registry key (no value tag) does not exist.
        /// </summary>
        public string ExecuteOnRegistryKeyNotExists { get; set; }

        /// <summary>
        /// Gets or sets whether to run the update file on only a 32-bit operating system.
        /// </summary>
        public bool Windows32BitOnly { get; set; }

        /// <summary>
        /// Gets or sets whether to run the update file on only a 64-bit operating system.
        /// </summary>
        public bool Windows64BitOnly { get; set; }

        /// <summary>
        /// Gets or sets whether to throw an exception if the update file returns a non-zero exit code.
        /// </summary>
        public bool VerifyExitCode { get; set; }

        #endregion

        internal override string GetDownloadToLocation(string parentFolder)
        {
            return PathValidation.CombineAndGetLocalPath(parentFolder, Folder);
        }

        public bool RequiresExecution(Version currentVerison)
        {
            if (this.Windows64BitOnly && !Environment.Is64BitOperatingSystem)
            {
                return false;
            }
            if (this.Windows32BitOnly && Environment.Is64BitOperatingSystem)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(this.ExecuteOnVersionLessThan) && currentVerison < new Version(this.ExecuteOnVersionLessThan))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(this.ExecuteOnVersionLessThanEqual) && currentVerison <= new Version(this.ExecuteOnVersionLessThanEqual))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(this.ExecuteOnVersionEqual) && currentVerison == new Version(this.ExecuteOnVersionEqual))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(this.ExecuteOnVersionGreaterThanEqual) && currentVerison >= new Version(this.ExecuteOnVersionGreaterThanEqual))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(this.ExecuteOnVersionGreaterThan) && currentVerison > new Version(this.ExecuteOnVersionGreaterThan))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(this.ExecuteOnRegistryKeyExists) && this.RegisteryKeyExists(this.ExecuteOnRegistryKeyExists))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(this.ExecuteOnRegistryKeyNotExists) && !this.RegisteryKeyExists(this.ExecuteOnRegistryKeyNotExists))
            {
                return true;
            }

            return false;
        }

        private bool RegisteryKeyExists(string key)
        {
            if (!Environment.Is64BitOperatingSystem)
            {
                return this.RegisteryKeyExists(key, RegistryView.Registry32);
            }

            return this.RegisteryKeyExists(key, RegistryView.Registry64) || this.RegisteryKeyExists(key, RegistryView.Registry32);
        }

        private bool RegisteryKeyExists(string key, RegistryView registryView)
        {
            RegistryKey rootKey = null;
            if (key.StartsWith(ClassesRoot))
            {
                rootKey = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, registryView);
                key = key.Replace(@"HKEY_CLASSES_ROOT\", string.Empty);
            }
            else if (key.StartsWith(CurrentUser))
            {
                rootKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, registryView);
                key = key.Replace(@"HKEY_CURRENT_USER\", string.Empty);
            }
            else if (key.StartsWith(LocalMachine))
            {
                rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
                key = key.Replace(@"HKEY_LOCAL_MACHINE\", string.Empty);
            }
            else if (key.StartsWith(Users))
            {
                rootKey = RegistryKey.OpenBaseKey(RegistryHive.Users, registryView);
                key = key.Replace(@"HKEY_USERS\", string.Empty);
            }
            else if (key.StartsWith(CurrentConfig))
            {
                rootKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentConfig, registryView);
                key = key.Replace(@"HKEY_CURRENT_CONFIG\", string.Empty);
            }

            return rootKey != null && rootKey.OpenSubKey(key) != null;
        }
    }
}
