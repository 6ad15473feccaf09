/*
 * A device as a reservation sees it: its RFID and Zigbee addresses, name, type and team color.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IReservationDevice
    {
        string RfidAddress { get; }

        string ZigbeeAddress { get; }

        string DeviceName { get; }

        DeviceType DeviceType { get; }

        TeamColor Color { get; }
    }
}
