/*
 * Display strings for a session's name, slot, time and field, plus a flag for unranked sessions.
 */
namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IFacilitySessionModel
    {
        string Name { get; }

        string SlotDisplay { get; }

        string TimeDisplay { get; }

        string FieldName { get; }
        bool IsUnrankedSession { get; }
    }
}
