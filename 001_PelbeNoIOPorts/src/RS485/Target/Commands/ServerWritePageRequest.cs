/*
 * Asks a target to start writing a page and expects ClientWritePageRequestResponse, with the
 * response timeout raised to 1500 ms. The payload is the write-page-request code followed by five
 * bytes: the page number and four more bytes, all passed through GenerateAndFillCrc.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerWritePageRequest : TargetCommand
    {
        #region Constructors
        public ServerWritePageRequest(string destinationAddress, byte pageSegment) : base(destinationAddress, TargetMessageType.ClientWritePageRequestResponse)
        {
            PageNumber = pageSegment;
            ResponseTimeoutMilliseconds = 1500;
        }
        #endregion

        #region Public Properties
        public byte PageNumber { get; private set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte) TargetCommandType.ServerWritePageRequest);

            // The four zero bytes give GenerateAndFillCrc room in the same array. Because crcData
            // itself is read afterwards and no return value is used, the call has to work on this
            // array in place.
            var crcData = new byte[] { PageNumber, 0x00, 0x00, 0x00, 0x00 };
            crcData.GenerateAndFillCrc(true);
            // Each of the five bytes is appended separately through AddAsciiByte.
            foreach (var datum in crcData)
            {
                data.AddAsciiByte(datum);
            }
            
            return data.ToArray();
        }
        #endregion
    }
}
