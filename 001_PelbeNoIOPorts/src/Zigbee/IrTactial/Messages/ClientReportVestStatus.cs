/*
 * Parses a vest status report from the raw data: current health, heart rate, and for each of three
 * guns its remaining ammo, shot count and capacity. Each value is read as a short at a fixed
 * position. Gun values of 32767 or 32766 are stored as 0. A heart rate of -2 leaves HeartRate at
 * 0. Index 0 is not read here.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientReportVestStatus : ZigbeeOldMessage
    {
        /// <summary>
        /// Positions step by two from index 1 to 21, one short per field. The gun fields are
        /// grouped by kind of value, all three guns' ammo first, not by gun.
        /// </summary>
        private const int CurrentHealthDataPosition = 1;
        private const int HeartRateDataPosition = 3;
        private const int Gun1AmmoLeftDataPosition = 5;
        private const int Gun2AmmoLeftDataPosition = 7;
        private const int Gun3AmmoLeftDataPosition = 9;
        private const int Gun1ShotCountDataPosition = 11;
        private const int Gun2ShotCountDataPosition = 13;
        private const int Gun3ShotCountDataPosition = 15;
        private const int Gun1CapacityCountDataPosition = 17;
        private const int Gun2CapacityCountDataPosition = 19;
        private const int Gun3CapacityCountDataPosition = 21;

        /// <summary>
        /// A heart rate equal to this is skipped, so the property keeps its default of 0.
        /// </summary>
        private const int HeartRateOutOfRange = -2;

    

        public ClientReportVestStatus(string sourceAddress, List<byte> data) : base((int)IrTacticalMessageType.ClientReportVestStatus, sourceAddress, data)
        {
            // Health is stored as read, with no mapping.
            CurrentHealth = data.ToInt16(CurrentHealthDataPosition);

            var heartRate = data.ToInt16(HeartRateDataPosition);
            if (heartRate != HeartRateOutOfRange)
                HeartRate = data.ToInt16(HeartRateDataPosition);

            FirstGunRemainingAmmo = AssignGunInformation(data.ToInt16(Gun1AmmoLeftDataPosition));
            SecondGunRemainingAmmo = AssignGunInformation(data.ToInt16(Gun2AmmoLeftDataPosition));
            ThirdGunRemainingAmmo = AssignGunInformation(data.ToInt16(Gun3AmmoLeftDataPosition));

            FirstGunShotCount = AssignGunInformation(data.ToInt16(Gun1ShotCountDataPosition));
            SecondGunShotCount = AssignGunInformation(data.ToInt16(Gun2ShotCountDataPosition));
            ThirdGunShotCount = AssignGunInformation(data.ToInt16(Gun3ShotCountDataPosition));

            FirstGunCapacityCount = AssignGunInformation(data.ToInt16(Gun1CapacityCountDataPosition));
            SecondGunCapacityCount = AssignGunInformation(data.ToInt16(Gun2CapacityCountDataPosition));
            ThirdGunCapacityCount = AssignGunInformation(data.ToInt16(Gun3CapacityCountDataPosition));
        }

        #region Properties
        public short CurrentHealth { get; private set; }
        public short HeartRate { get; private set; }
        public short FirstGunRemainingAmmo { get; private set; }
        public short SecondGunRemainingAmmo { get; private set; }
        public short ThirdGunRemainingAmmo { get; private set; }
        public short FirstGunShotCount { get; private set; }
        public short SecondGunShotCount { get; private set; }
        public short ThirdGunShotCount { get; private set; }
        
        public short FirstGunCapacityCount { get; private set; }
        public short SecondGunCapacityCount { get; private set; }
        public short ThirdGunCapacityCount { get; private set; }
        #endregion

        /// <summary>
        /// Maps the two highest short values to 0: 32766 becomes 0, while 150 stays 150 and
        /// negative values pass through unchanged.
        /// </summary>
        private short AssignGunInformation(short data)
        {
            return data == 32767 ||
                   data == 32766
                ? (short)0
                : data;
        }
    }
}
