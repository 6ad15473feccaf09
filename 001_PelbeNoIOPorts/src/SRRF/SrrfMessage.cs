/*
 * Holds the fields shared by received SRRF messages: both addresses, the raw data and the message
 * type. All are set once in the constructor, with no validation.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF
{
    public abstract class SrrfMessage : ISerialMessage
    {
        #region Protected Data Constants
        /// <summary>
        /// These are index constants for derived classes that read Data, pointing at positions 0
        /// and 1.
        /// </summary>
        protected const int DataStartingIndex = 0;
        protected const int DataMostSignificantBitIndex = 0;
        protected const int DataLeastSignificantBitIndex = 1;
        #endregion

        #region Constructor
        protected SrrfMessage(string destinationAddress, string sourceAddress, IEnumerable<byte> data, SrrfMessageType srrfMessageType)
        {
            DestinationAddress = destinationAddress;
            SourceAddress = sourceAddress;
            // The data sequence is stored as the reference passed in, not copied.
            Data = data;
            SrrfMessageType = srrfMessageType;
        }
        #endregion

        #region Public Properties
        public string SourceAddress { get; private set; }
        public IEnumerable<byte> Data { get; private set; }
        public string DestinationAddress { get; private set; }        
        public SrrfMessageType SrrfMessageType { get; private set; }
        #endregion
    }
}
