/*
 * Holds one shared Instance, created by the static constructor, which hands out successive packet
 * numbers from a byte counter.
 */
using System.Collections.Concurrent;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public class HailUtility
    {
        private byte _currentPacketNumber;

        static HailUtility()
        {
            Instance = new HailUtility();
        }

        #region Properties
        public static HailUtility Instance { get; private set; }
        #endregion

        public byte GetNextPacketNumber()
        {
            // Post-increment returns the old value, so the first call yields 0, and after 255 the
            // byte wraps to 0.
            return _currentPacketNumber++;
        }
    }
}
