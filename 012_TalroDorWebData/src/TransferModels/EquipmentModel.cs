/*
 * Wraps one Equipment record with an admin flag and derives display values from it: per-item tab
 * ids, a labelled name, time-ordered logs, a short last-updated date and mileage text. Each value
 * is computed on every read from the wrapped record, so changes to that record show up without
 * rebuilding the model.
 */
using System.Globalization;
using System.Linq;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
    public class EquipmentModel
    {
        private readonly Equipment _equipment;

        public EquipmentModel(Equipment equipment, bool isAdmin)
        {
            _equipment = equipment;
            IsAdmin = isAdmin;
        }

        public string DetailTabId => "Details_{0}".FormatWith(_equipment.Id);

        public DeviceType DeviceType => _equipment.DeviceType;

        public string DisplayName => "{0} : {1}".FormatWith(DeviceType, _equipment.Name);

        public Equipment Equipment => _equipment;

        public System.Collections.Generic.IEnumerable<EquipmentLog> EquipmentLogs => _equipment.EquipmentLogs.OrderBy(x => x.OccuredOn);

        public string ExtraTabId => "Extra_{0}".FormatWith(_equipment.Id);

        public bool IsAdmin { get; private set; }

        public string LastUpdated => _equipment.LastUpdated.ToShortDateString();

        public string LogTabId => "Logs_{0}".FormatWith(_equipment.Id);

        /// <summary>
        /// Mileage text appears only for the six listed vest, beacon and meeting-point types, and a
        /// missing mileage shows as "0"; any other type yields an empty string. Invariant culture
        /// keeps the number free of culture-specific separators.
        /// </summary>
        public string Mileage => DeviceType.Equals(DeviceType.PhysicalVest) || DeviceType.Equals(DeviceType.MeetingPoint) || DeviceType.Equals(DeviceType.Vest) || DeviceType.Equals(DeviceType.GameVest) || DeviceType.Equals(DeviceType.Beacon) || DeviceType.Equals(DeviceType.GameBeacon)
                                      ? _equipment.Mileage?.ToString(CultureInfo.InvariantCulture) ?? "0"
                                      : string.Empty;
    }
}
