using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    [ExcludeFromCodeCoverage]
    public class ClientHitRequestResponse : TargetMessage
    {
        #region Private member declarations
        /// <summary>
        /// Everything from this offset to the end of the data becomes the gun ID, with no fixed
        /// length.
        /// </summary>
        private const int GunIdDataPosition = 2;

        /// <summary>
        /// IsHit compares the whole string against this value, so any extra trailing bytes count as
        /// a hit.
        /// </summary>
        private const string NoGun = "00000000";
        #endregion

        #region Constructors
        public ClientHitRequestResponse(string sourceAddress, IList<byte> data) : base(TargetMessageType.ClientHitInformationResponse, sourceAddress, data)
        {
            GunId = System.Text.Encoding.ASCII.GetString(data.Skip(GunIdDataPosition).ToArray());
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// ASCII uplink transmissions channel ID information for a gun that hit the target
        /// </summary>
        /// <example>
        /// "00000000" = No gun
        /// "00000064" = Gun with ID 64
        /// </example>
        public string GunId { get; private set; }
        /// <summary>
        /// A convenience property for determining if the target was hit
        /// </summary>
        public bool IsHit { get { return GunId != NoGun; } }
        #endregion
    }
}
