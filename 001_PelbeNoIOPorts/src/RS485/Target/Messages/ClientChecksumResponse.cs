using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    [ExcludeFromCodeCoverage]
    public class ClientChecksumResponse : TargetMessage
    {
        #region Private member declarations
        /// <summary>
        /// The checksum is decoded from ASCII starting at this offset of the raw data.
        /// </summary>
        private const int CrcResponseDataPosition = 2;
        #endregion

        #region Constructors
        /// <summary>
        /// Decoding happens in the constructor, so a short or malformed payload fails when the
        /// message is built, not when the property is read.
        /// </summary>
        public ClientChecksumResponse(string sourceAddress, IList<byte> data) : base(TargetMessageType.ClientChecksumResponse, sourceAddress, data)
        {
            CrcResponse = data.ToUInt32FromAscii(CrcResponseDataPosition);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The complement CRC32 code of application image.
        /// </summary>
        public uint CrcResponse { get; private set; }
        /// <summary>
        /// A convenience property for determining if application image is correct.
        /// </summary>
        public bool CrcCorrect { get { return CrcResponse == 0x00000000; } }
        #endregion
    }
}
