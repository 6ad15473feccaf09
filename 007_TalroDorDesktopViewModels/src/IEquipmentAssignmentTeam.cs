using System.Collections.Generic;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// A session team on the equipment assignment page, seen through its reservations.
    /// </summary>
    public interface IEquipmentAssignmentTeam
    {
        List<ISessionReservation> Reservations { get; }
    }
}
