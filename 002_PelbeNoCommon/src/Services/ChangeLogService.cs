using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.Common.Services
{
    /// <summary>
    /// Read and written by the shared XmlSerializer in ChangeLogService, so renaming public
    /// properties changes the stored XML.
    /// </summary>
    [Serializable]
    public class ChangeLog
    {
        /// <summary>
        /// The collection starts empty so a log with no Versions element still has a usable list.
        /// </summary>
        public ChangeLog()
        {
            Versions = new ObservableCollection<ChangeLogVersion>();
        }

        public string DeviceName { get; set; }
        public ObservableCollection<ChangeLogVersion> Versions { get; set; }
    }

    [Serializable]
    public class ChangeLogVersion
    {
        public ChangeLogVersion()
        {
            Changes = new ObservableCollection<Change>();
        }

        public string VersionString { get; set; }
        public DateTime ReleaseDate { get; set; }

        public ObservableCollection<Change> Changes { get; set; }
    }

    [Serializable]
    public class Change
    {
        /// <summary>
        /// Stored as an XML attribute, not a child element, so existing files depend on this.
        /// </summary>
        [XmlAttribute]
        public string Description { get; set; }
    }

    /// <summary>
    /// Service that parses the latest changelog.xml of an application.
    /// </summary>
    public class ChangeLogService : IChangeLogService
    {
        /// <summary>
        /// Built once and reused because constructing an XmlSerializer is costly and generates a
        /// serialization assembly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof (ChangeLog), new[] { typeof (Change) });

        /// <summary>
        /// Method that parses the changelog of a device
        /// </summary>
        /// <param name="filePath">Absolute path to the XML</param>
        /// <returns>ChangeLog if parsed correctly, otherwise null is returned.</returns>
        public ChangeLog ParseChangeLog(string filePath)
        {
            // Any failure, including a missing file, unreadable content or a root of another type,
            // yields null rather than an exception.
            try
            {
                ChangeLog log;
                using (StreamReader reader = new StreamReader(filePath))
                {
                    log = Serializer.Deserialize(reader) as ChangeLog;
                }
                return log;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Method that writes the changelog
        /// </summary>
        public void SaveChangeLog(string filePath, ChangeLog changeLog)
        {
            // Overwrites the whole file; errors are not caught here, unlike in ParseChangeLog.
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                Serializer.Serialize(writer, changeLog);
            }
        }
    }
}
