/*
 * Wraps a hail message with an expiry time one second after creation, so a new message can be
 * checked against recent ones. Equality and hashing depend only on the wrapped message and ignore
 * the time.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public class PerishableZigbeeHailMessage : IEquatable<PerishableZigbeeHailMessage>
    {
        /// <summary>
        /// Set from the local clock when the object is created.
        /// </summary>
        public DateTime DateTime { get; set; } = DateTime.Now.AddSeconds(1);

        public PerishableZigbeeHailMessage(ZigbeeHailMessage zigbeeHailMessage)
        {
            ZigbeeHailMessage = zigbeeHailMessage;
        }

        #region Remaining Time
        /// <summary>
        /// One millisecond or less remaining counts as expired, so 0.8 ms left is already expired.
        /// </summary>
        public bool HasExpired => RemainingTime.TotalMilliseconds <= 1;
        public TimeSpan RemainingTime => DateTime - DateTime.Now;
        #endregion

        #region Properties
        public ZigbeeHailMessage ZigbeeHailMessage { get; }
        #endregion

        #region Equatable
        public bool Equals(PerishableZigbeeHailMessage other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The static object.Equals returns true when both wrapped messages are null, and
            // otherwise calls the wrapped message's Equals.
            return Equals(ZigbeeHailMessage, other.ZigbeeHailMessage);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) 
                return false;

            if (ReferenceEquals(this, obj)) 
                return true;

            if (obj.GetType() != GetType()) 
                return false;

            return Equals((PerishableZigbeeHailMessage) obj);
        }

        public override int GetHashCode()
        {
            // A null wrapped message hashes to 0.
            return ZigbeeHailMessage?.GetHashCode() ?? 0;
        }
        #endregion
    }
}
