/*
 * Describes one information file to fetch: its source, the folder and name to save it under, and
 * whether it has arrived. Its new Guid is the download's user state, which is how a completion
 * finds it. ValidInformationFile needs all three strings to be non-empty.
 */
using System;

namespace PelbeNo.Common.Updater
{
    public class InformationFile
    {
        public InformationFile(string sourceUri, string fileName, string saveLocation)
        {
            this.Id = Guid.NewGuid();
            this.SourceUri = sourceUri;
            this.FileName = fileName;
            this.SaveLocation = saveLocation;
        }

        public Guid Id { get; set; }
        public string SourceUri { get; set; }
        public string SaveLocation { get; set; }
        public string FileName { get; set; }

        public bool ValidInformationFile
        {
            get
            {
                return !string.IsNullOrEmpty(this.SourceUri) && !string.IsNullOrEmpty(this.FileName) && !string.IsNullOrEmpty(this.SaveLocation);
            }
        }

        public bool Downloaded { get; set; }
    }
}
