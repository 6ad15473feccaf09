using System;

namespace TalroDor.Web.Data.Interfaces
{
    /// <summary>
    /// Interface that is used to return a image tracker link.
    /// </summary>
    public interface ITrackingImageTagProvider
    {
        /// <summary>
        /// The tracking id is a Guid, so each tag can be linked back to a single sent message.
        /// </summary>
        string GetTrackingTag(Guid trackingId);
    }
}
