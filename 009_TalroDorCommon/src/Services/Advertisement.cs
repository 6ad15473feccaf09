/*
 * Describes an advertisement by an image URI and an action URI. Each is stored as a string, so
 * XmlSerializer writes only the string form and skips the Uri properties.
 */
using System;
using System.Xml.Serialization;

namespace TalroDor.Common.Services
{
    [Serializable]
    public class Advertisement
    {
        [XmlIgnore]
        public Uri ImageUri
        {
            // Parses on every read. A null or empty string gives null, and so does any text Uri
            // rejects, such as a relative path with no scheme, instead of throwing.
            get
            {
                try
                {
                    return string.IsNullOrEmpty(ImageUriString)
                        ? null
                        : new Uri(ImageUriString);
                }
                catch (Exception) // illegal XML uri, e.g. "relativePath.icb/#updateFocus|icben_US"
                {
                    return null;
                }
            }
            // Stores the Uri's string form, or null when set to null, which the getter turns back
            // into null.
            set => ImageUriString = value?.ToString();
        }

        public string ImageUriString { get; set; }

        [XmlIgnore]
        public Uri ActionUri
        {
            // Same rules as ImageUri: empty, null or unparsable text reads as null.
            get
            {
                try
                {
                    return string.IsNullOrEmpty(ActionUriString)
                        ? null
                        : new Uri(ActionUriString);
                }
                catch (Exception) // illegal XML uri, e.g. "relativePath.icb/#updateFocus|icben_US"
                {
                    return null;
                }
            }
            set => ActionUriString = value?.ToString();
        }

        public string ActionUriString { get; set; }
    }
}
