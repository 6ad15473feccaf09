using System;
using TalroDor.Mobile.Common.Data;

namespace TalroDor.Desktop.ViewModels.Mobile.Data
{
    public class ConnectedMobileDevice
    {
        /// <summary>
        /// The connection Id of the device
        /// </summary>
        public string ConnectionId { get; set; }

        /// <summary>
        /// The IP address of the device
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// The time the device connected.
        /// </summary>
        public DateTime ConnectionStartDate { get; set; }

        /// <summary>
        /// The time the device disconnected.
        /// </summary>
        public DateTime? ConnectionEndDate { get; set; }

        /// <summary>
        /// The previous connection Id of the device if it was reconnected since the app started running. Otherwise it is null.
        /// </summary>
        public string PreviousConnectionId { get; set; }

        /// <summary>
        /// true if still connected. Otherwise just represents a record of a previous connection and not the actual connection.
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// The logged in employee
        /// </summary>
        public IceEmployee User { get; set; }

        /// <summary>
        /// Indicates if the user is logged in or not.
        /// </summary>
        public bool IsLoggedIn => User != null;

        /// <summary>
        /// The current state of the device
        /// </summary>
        public PhoneState State { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ConnectedMobileDevice() => ConnectionStartDate = DateTime.Now;

        /// <summary>
        /// Compare this connection to another one
        /// </summary>
        /// <param name="other">The connection to compare</param>
        /// <returns>True if they have the same connection ids</returns>
        protected bool Equals(ConnectedMobileDevice other) => string.Equals(ConnectionId, other.ConnectionId);

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((ConnectedMobileDevice) obj);
        }

        /// <inheritdoc />
        public override int GetHashCode() => ConnectionId != null ? ConnectionId.GetHashCode() : 0;
    }
}
