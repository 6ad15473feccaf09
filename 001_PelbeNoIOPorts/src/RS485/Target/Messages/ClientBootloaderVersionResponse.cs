/*
 * Parses a target's bootloader version reply. The constructor reads a major and a minor number
 * from the raw data as ASCII-encoded values, and Version combines the two.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    [ExcludeFromCodeCoverage]
    public class ClientBootloaderVersionResponse : TargetMessage
    {
        #region Private member declarations
        /// <summary>
        /// Both offsets index the raw data list passed to the constructor. The major field must
        /// therefore fit between offset 2 and the start of the minor field at 6.
        /// </summary>
        private const int MajorVersionDataPosition = 2;
        private const int MinorVersionDataPosition = 6;
        #endregion

        #region Constructors
        public ClientBootloaderVersionResponse(string sourceAddress, IList<byte> data) : base(TargetMessageType.ClientBootloadVersionResponse, sourceAddress, data)
        {
            MajorVersion = data.ToUInt16FromAscii(MajorVersionDataPosition);
            MinorVersion = data.ToUInt16FromAscii(MinorVersionDataPosition);
        }
        #endregion

        #region Public Properties

        public ushort MajorVersion { get; private set; }
        public ushort MinorVersion { get; private set; }
        /// <summary>
        /// A new System.Version is built on each read. Ushort values always fit its int parameters,
        /// so it never sees negative input.
        /// </summary>
        public System.Version Version { get { return new System.Version(MajorVersion, MinorVersion); } }
        #endregion
    }
}
