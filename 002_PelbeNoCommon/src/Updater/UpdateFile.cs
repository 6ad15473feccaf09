using System;
using System.Xml.Serialization;
using PelbeNo.Common.Utility;

namespace PelbeNo.Common.Updater
{
    /// <summary>
    /// Serialized to Files.xml under the Files folder, so renaming these constants changes where
    /// existing lists and downloads are looked up.
    /// </summary>
    [Serializable]
    public class UpdateFile : UpdateObject
    {
        public const string XmlFileName = "Files.xml";

        public const string Folder = "Files";

        /// <summary>
        /// Folder where the file should be stored.
        /// </summary>
        public string DestinationFolder { get; set; }

        /// <summary>
        /// Modified date of the file.
        /// </summary>
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Name to rename the file to after downloading it. This is to prevent conflicts with
        /// an executing application.
        /// </summary>
        public string RenameTo { get; set; }

        /// <summary>
        /// Returns a folder path for downloading the current Update Object.
        /// </summary>
        /// <returns>Path to the current location from the possible download location</returns>
        internal override string GetDownloadToLocation(string parentFolder)
        {
            // The result is parentFolder, then the Files folder, then DestinationFolder, so each
            // file keeps its relative destination below one download root.
            return PathValidation.CombineAndGetLocalPath(parentFolder, Folder, DestinationFolder);
        }
    }
}
