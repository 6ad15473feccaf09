/*
 * Describes an update script stored as XML, keeping its version as text and downloading into a
 * "Scripts" subfolder of the parent folder.
 */
using System;
using System.Xml.Serialization;
using PelbeNo.Common.Utility;

namespace PelbeNo.Common.Updater
{
    [Serializable]
    public class UpdateScript : UpdateObject
    {
        public const string XmlFileName = "Scripts.xml";
        public const string Folder = "Scripts";

        public string VersionString {get;set;}

        /// <summary>
        /// Not serialized; it is derived from VersionString, which holds the stored value.
        /// </summary>
        [XmlIgnore]
        public Version Version
        {
            get
            {
                // Parsed again on each read, so null or malformed text throws here.
                return new Version(VersionString);
            }
        }

        internal override string GetDownloadToLocation(string parentFolder)
        {
            return PathValidation.CombineAndGetLocalPath(parentFolder, Folder);
        }
    }
}
