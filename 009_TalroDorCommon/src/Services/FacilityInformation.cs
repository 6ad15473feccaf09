/*
 * Holds a facility website and printed note, copied from an IFacilityInformation or left null by
 * the parameterless constructor that XML loading of CombatLicense uses.
 */
using TalroDor.Common.Interfaces;

namespace TalroDor.Common.Services
{
    public class FacilityInformation
    {
        public FacilityInformation()
        {}

        public FacilityInformation(IFacilityInformation facilityInformation)
        {
            Website = facilityInformation.Website;
            PrintedNote = facilityInformation.PrintedNote;
        }

        public string Website { get; set; }
        public string PrintedNote { get; set; }
    }
}
