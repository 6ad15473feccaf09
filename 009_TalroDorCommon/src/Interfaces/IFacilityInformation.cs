/*
 * Facility website and a printed note, both settable strings.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IFacilityInformation
    {
        string Website { get; set; }
        string PrintedNote { get; set; }
    }
}
