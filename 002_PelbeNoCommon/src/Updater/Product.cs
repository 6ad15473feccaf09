/*
 * XML-serialized description of a released product: its version text, where its files, scripts and
 * actions lists live, and its news, patch notes and advertisement links.
 */
using System;
using System.Xml.Serialization;

namespace PelbeNo.Common.Updater
{
	[Serializable]
    public class Product
    {
        public const string XmlFileName = "Product.xml";

        public string VersionString { get; set; }
        /// <summary>
        /// Parsed from VersionString on every read and kept out of the XML. It throws when that
        /// text is null or not a valid version.
        /// </summary>
        [XmlIgnore]
        public Version Version
        {
            get
            {
                return new Version(this.VersionString);
            }
        }

        public string FilesSourceUri { get; set; }
        public string ScriptsSourceUri { get; set; }
        public string ActionsSourceUri { get; set; }

        public string PatchNotesUri { get; set; }
        public string AdvertisementUri { get; set; }
        public string NewsUri { get; set; }
    }
}
