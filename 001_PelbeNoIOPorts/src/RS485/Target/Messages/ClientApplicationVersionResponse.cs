/*
 * Reply carrying a target's application version. The constructor decodes three four-byte fields
 * that follow the two-byte message id: major at position 2, minor at 6 and modifier at 10.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    public class ClientApplicationVersionResponse : TargetMessage
    {
        #region Constructors

        public ClientApplicationVersionResponse(string sourceAddress, IList<byte> data)
            : base(TargetMessageType.ClientApplicationVersionResponse, sourceAddress, data)
        {
            MajorVersion = data.ToUInt16FromAscii(MajorVersionDataPosition);
            MinorVersion = data.ToUInt16FromAscii(MinorVersionDataPosition);
            // The modifier is read as a 16-bit number and cast to char, so a value of 98 becomes
            // 'b'.
            Modifier = (char)data.ToUInt16FromAscii(ModifierDataPosition);
        }

        #endregion

        #region Consts

        private const int VersionDataLength = 4;

        private const int MajorVersionDataPosition = PacketDataStartingPosition;

        private const int MinorVersionDataPosition = MajorVersionDataPosition + VersionDataLength;

        private const int ModifierDataPosition = MinorVersionDataPosition + VersionDataLength;

        #endregion

        #region Receiver Properties

        public ushort MajorVersion { get; private set; }

        public ushort MinorVersion { get; private set; }

        public char Modifier { get; private set; }

        public Version Version
        {
            // The modifier becomes the build number through a byte cast, which keeps only its low
            // 8 bits. For example, major 1, minor 4 and modifier 'b' give version 1.4.98.
            get { return new Version(MajorVersion, MinorVersion, (byte)Modifier); }
        }

        #endregion
    }
}
