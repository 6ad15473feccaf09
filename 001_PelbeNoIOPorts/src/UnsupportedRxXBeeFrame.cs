/*
 * Keeps the API identifier and the whole byte array for frame types that Factory does not parse or
 * that are too short.
 */
namespace PelbeNo.IO.Ports
{
    public class UnsupportedRxXBeeFrame : BaseRxXBeeFrame
    {
        public UnsupportedRxXBeeFrame( byte apiId, byte[] bytes) : base(apiId)
        {
            Bytes = bytes;
        }

        public byte[] Bytes { get; private set; }
    }
}
