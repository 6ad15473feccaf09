using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a firmware page update command that is sent to the device.
    /// </summary>
    public class ServerUpdateDevice : DeviceCommand
    {
        /// <summary>
        /// Represents an instance of the <see cref="ServerUpdateDevice"/>
        /// </summary>
        /// <param name="communicator">The communication method used to transport this message</param>
        /// <param name="pageNumber">The page number used to update the application</param>
        /// <param name="page">The page data for updating</param>
        /// <param name="calculatedCheckSum">The calculated checksum of the <paramref name="page"/> data</param>
        public ServerUpdateDevice(IFentetroCommunicator communicator, byte pageNumber, byte[] page, byte calculatedCheckSum)
            : base(Enums.UsbDeviceCommandType.ServerUpdateDevice, communicator)
        {
            // Page is stored by reference without a null check. A null page makes GetData throw,
            // and a caller changing the array before sending changes what is sent.
            PageNumber = pageNumber;
            Page = page;
            CalculatedCheckSum = calculatedCheckSum;
        }

        #region Properties

        /// <summary>
        /// Represents the instruction to upload a block of data
        /// </summary>
        protected override string Command => "I";

        /// <summary>
        /// Represents the block number to update
        /// </summary>
        private byte PageNumber { get; set; }

        /// <summary>
        /// Represents the block of data to update
        /// </summary>
        private byte[] Page { get; set; }

        /// <summary>
        /// Represents the calculated checksum of the byte block
        /// </summary>
        private byte CalculatedCheckSum { get; set; }
        #endregion

        /// <summary>
        /// Gets the serial message byte array
        /// </summary>
        protected override byte[] GetData()
        {
            // The frame order is fixed: 'I', the page number, the page bytes, then the checksum. A
            // 2-byte page gives 5 bytes in all. The checksum is sent as given and is not
            // recomputed from the page.
            var data = new List<byte>();

            //build the data from the structure.
            data.AddRange(base.GetData());
            data.Add(PageNumber);
            data.AddRange(Page.ToList());
            data.Add(CalculatedCheckSum);
            return data.ToArray();
        }
    }
}
