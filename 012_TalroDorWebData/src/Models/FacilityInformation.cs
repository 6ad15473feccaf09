/*
 * Holds a facility's website and printed note, copied from a Facility entity or left empty by the
 * parameterless constructor.
 */
using TalroDor.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    public class FacilityInformation : IFacilityInformation
    {
        public FacilityInformation()
        {

        }

        public FacilityInformation(Facility facility)
        {
            // Reads WebAddress from the facility; a null facility throws NullReferenceException.
            Website = facility.WebAddress;
            PrintedNote = facility.PrintedNote;
        }

        #region Public Properties

        public string Website { get; set; }

        public string PrintedNote { get; set; }

        #endregion
    }
}
