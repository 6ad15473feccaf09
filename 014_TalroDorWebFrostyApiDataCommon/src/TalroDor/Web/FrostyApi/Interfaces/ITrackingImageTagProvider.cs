using System;

namespace TalroDor.Web.FrostyApi.Interfaces
{
    /// <summary>
    /// Used to generate the url for tracking pixel.
    /// </summary>
    public interface ITrackingImageTagProvider
    {
        #region Public Methods

        /// <summary>
        /// Converts tracking id into markup.
        /// </summary>
        /// <param name="trackingId">Id representing a unique email or other message delivery.</param>
        /// <returns>Markup for tracking pixel.</returns>
        string GetTrackingTag(Guid trackingId);

        #endregion
    }
}
