/*
 * Decodes the binary status report for a file-transfer write. It reads five consecutive 32-bit
 * fields from payload offsets 0 to 16 and casts the fourth to StatusResultCode.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientFileTransferWriteStatus : DeviceBinaryMessage
    {
        #region Inner Classes
        /// <summary>
        /// Members take their declaration-order values, Success = 0 through LAST_LOCATION = 7, and
        /// the raw code at payload offset 12 is matched against these.
        /// </summary>
        public enum StatusResultCode
        {
            Success,
            Hash_Error,
            End_Point_Error,
            Source_Alignment_Error,
            Transfering_To_Sub,
            Writing,
            Other_Failure,
            LAST_LOCATION
        }
        #endregion Inner Classes

        public int FlashAddress { get; }
        public int Length { get; }
        public int EndPoint { get; }
        public StatusResultCode ResultCode { get; }
        public int Parameter { get; }
        public ClientFileTransferWriteStatus(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceBinaryMessageType.FileTransferWriteStatus, comPort, data)
        {
            FlashAddress = Payload.ToInt32();
            Length = Payload.ToInt32(4);
            EndPoint = Payload.ToInt32(8);
            // The cast does no range check, so a code above 7 is kept as an unnamed enum value.
            ResultCode = (StatusResultCode)Payload.ToInt32(12);
            Parameter = Payload.ToInt32(16);
        }

    }

}
