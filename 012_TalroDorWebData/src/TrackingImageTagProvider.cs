using System;
using TalroDor.Web.Data.Interfaces;

namespace TalroDor.Web.Data
{
    /// <summary>
    /// Builds an HTML img tag whose src is a tracking URL for a given id.
    /// </summary>
    public class TrackingImageTagProvider : ITrackingImageTagProvider
    {
        private const string TrackingImageTagFormat = "<img src='{0}' />";
        private readonly string _trackingUrlFormat;

        public TrackingImageTagProvider(string trackingUrlFormat)
        {
            _trackingUrlFormat = trackingUrlFormat;
        }

        public string GetTrackingTag(Guid trackingId)
        {
            // There are two formatting passes. The Guid goes into _trackingUrlFormat's {0} in
            // hyphenated form, and that result goes into the tag. For example, 'pix/{0}' gives
            // "<img src='pix/…' />". Neither value is encoded.
            return string.Format(TrackingImageTagFormat, string.Format(_trackingUrlFormat, trackingId));
        }
    }
}
