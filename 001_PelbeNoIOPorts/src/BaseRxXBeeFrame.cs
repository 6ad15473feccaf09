/*
 * Turns the data bytes of a received XBee API frame into a typed frame object. Factory reads the
 * API identifier from the first byte and picks the subclass whose fixed fields fit in the array.
 * Each subclass hands that identifier to the base constructor. Frames with an unknown identifier,
 * or too short for their type, fall back to UnsupportedRxXBeeFrame.
 */
namespace PelbeNo.IO.Ports
{
    public abstract class BaseRxXBeeFrame
    {
        protected BaseRxXBeeFrame(byte apiId)
        {
            ApiId = apiId;
        }

        public byte ApiId { get; private set; }

        /// <summary>
        /// Returns null for a null or empty array. Each length guard matches the highest index its
        /// subclass constructor reads. For example, a 0x89 frame needs bytes 0–2, so [0x89, 0x01]
        /// becomes UnsupportedRxXBeeFrame instead of throwing.
        /// </summary>
        public static BaseRxXBeeFrame Factory(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            var apiId = bytes[0];
            switch (apiId)
            {
                case RxXBeeFrameTxStatus.Id when bytes.Length >= 3:
                    return new RxXBeeFrameTxStatus(bytes);
                case RxXBeeFrame64BitAddress.Id when bytes.Length >= 11:
                    return new RxXBeeFrame64BitAddress(bytes);
                case RxXBeeFrame16BitAddress.Id when bytes.Length >= 5:
                    return new RxXBeeFrame16BitAddress(bytes);
                case RemoteRxXBeeFrame.Id when bytes.Length >= 15:
                    return new RemoteRxXBeeFrame(bytes);
                case RxXBeeFrameAtCommandResponse.Id when bytes.Length >= 5:
                    return new RxXBeeFrameAtCommandResponse(bytes);
                default:
                    return new UnsupportedRxXBeeFrame(apiId, bytes);
            }
        }
    }
}
