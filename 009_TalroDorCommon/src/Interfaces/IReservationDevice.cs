/*
 * A device offered for reservation: RFID and Zigbee addresses, device and group names, type, team
 * colour and a settable selection flag.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IReservationDevice
    {
        string RfidAddress { get; }

        string ZigbeeAddress { get; }

        string DeviceName { get; }

        string GroupName { get; }

        DeviceType DeviceType { get; }
        TeamColor Color { get; }

        bool IsSelected { get; set; }
    }
}
