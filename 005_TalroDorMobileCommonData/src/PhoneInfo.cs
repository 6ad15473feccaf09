/*
 * Identifies a connected phone by its connection id, with a display name and a team color.
 */
using TalroDor.Mobile.Common.Data.Enum;
using System;

namespace TalroDor.Mobile.Common.Data
{
    public class PhoneInfo
    {
        public string ConnectionId { get; set; }
        public string Name { get; set; }
        public PhoneTeamColor Color { get; set; }

        /// <summary>
        /// Compares ConnectionId ordinally. Two null ids count as equal, and Name and Color play no
        /// part.
        /// </summary>
        protected bool Equals(PhoneInfo other) => string.Equals(ConnectionId, other.ConnectionId);

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PhoneInfo) obj);
        }

        /// <summary>
        /// A null ConnectionId hashes to 0, which stays consistent with Equals treating null ids as
        /// equal.
        /// </summary>
        public override int GetHashCode() => ConnectionId?.GetHashCode() ?? 0;
    }
}
