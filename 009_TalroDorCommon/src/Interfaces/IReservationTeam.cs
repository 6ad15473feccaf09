/*
 * Exposes a team's color as a WPF Brush for drawing reservation teams.
 */
using System.Windows.Media;

namespace TalroDor.Common.Interfaces
{
    public interface IReservationTeam
    {
        Brush TeamColorBrush { get; }
    }
}
