using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write Red Green Blue command that is sent to the device.
    /// </summary>
    public class ServerWriteRedGreenBlue : DeviceCommand
    {
        /// <summary>
        /// Represents a table holding the relationship between <see cref="TeamColor"/> and command
        /// input values.
        /// </summary>
        public static readonly Dictionary<TeamColor, string> TeamColorMap = new Dictionary<TeamColor, string>
                                                                                    {
                                                                                        { TeamColor.Blue, "0 0 255" },
                                                                                        { TeamColor.Green, "0 128 0" },
                                                                                        { TeamColor.Red, "255 0 0" },
                                                                                        { TeamColor.Yellow, "255 255 0" },
                                                                                        { TeamColor.Purple, "128 0 128" },
                                                                                        { TeamColor.Orange, "255 128 0" },
                                                                                        { TeamColor.Silver, "128 128 128" },
                                                                                        { TeamColor.White, "255 255 255" },
                                                                                    };
        /// <summary>
        /// Instantiates a serial command with specified communication method and Red Green Blue value.
        /// </summary>
        /// <param name="communicator">The communication method for writing Red Green Blue</param>
        /// <param name="teamColor">The <see cref="TeamColor"/> that will be set on the device</param>
        public ServerWriteRedGreenBlue(IFentetroCommunicator communicator, TeamColor teamColor)
            : base(UsbDeviceCommandType.ServerWriteRedGreenBlue, communicator)
        {
            // The colour is not checked here. Command indexes TeamColorMap directly, so a
            // TeamColor missing from the map throws KeyNotFoundException when the command text is
            // built. TeamColor.Orange gives "RGB 255 128 0\r".
            TeamColor = teamColor;
        }

        /// <summary>
        /// Represents the <see cref="TeamColor"/> written to the device as Red Green Blue
        /// </summary>
        public TeamColor TeamColor { get; }

        /// <summary>
        /// The command text for the write Red Green Blue command created by appending the value associated
        /// with the <see cref="TeamColor"/> to the RGB Header text.
        /// </summary>
        protected override string Command => "RGB " + TeamColorMap[TeamColor] + "\r";
    }
}
