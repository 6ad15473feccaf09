/*
 * Plain holder for a collection of equipment group transports.
 */
using System.Collections.Generic;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public class EquipmentTransport
    {
        public IEnumerable<EquipmentGroupTransport> EquipmentGroupTransports { get; set; }
    }
}
