using System;
using System.Xml.Serialization;

namespace PelbeNo.Common.Updater
{
    /// <summary>
    /// Class that is inherited by <see cref="UpdateFile"/> and extended
    /// to keep track of downloaded files.
    /// </summary>
    public abstract class UpdateObject
    {
        /// <summary>
        /// Every new instance gets a fresh Id; when read back from XML the serializer calls this
        /// constructor first, so a stored Id then overwrites the generated one.
        /// </summary>
        protected UpdateObject()
        {
            // Id has a public setter so XML deserialization can restore it; a missing Id element
            // leaves the new random value.
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Unique identifier of the <see cref="UpdateObject"/>.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Source URL of the update.
        /// </summary>
        public string SourceUri { get; set; }

        /// <summary>
        /// Name of the file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Returns whether the <see cref="UpdateObject"/> is downloaded.
        /// </summary>
        [XmlIgnore]
        internal bool Downloaded { get; set; }

        /// <summary>
        /// Returns a folder path for downloading the current Update Object.
        /// </summary>
        /// <returns>Path to the current location from the possible download location</returns>
        internal abstract string GetDownloadToLocation(string parentFolder);
    }
}
