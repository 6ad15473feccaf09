/*
 * Compares facility and company Guids against fixed ids to answer membership questions. Most
 * checks come as a Guid overload and a Guid? overload. For the nullable form, a null id is unequal
 * to every fixed id, so the check returns false. Pipe is a small helper that passes a Guid into a
 * function.
 */
using System;

namespace TalroDor.Common.Extensions
{
    public static class GuidExtensions
    {
        /// <summary>
        /// Fixed IDs of the facilities counted as TalrodorExtreme locations.
        /// </summary>
        private static readonly Guid MadisonFacilityId = Guid.Parse("0b5311ae-c44d-42a9-90b9-a1526ebfe756");
        private static readonly Guid SolrotraFacilityId = Guid.Parse("59ac5ea4-1578-421a-81b5-3896850e190e");
        private static readonly Guid ChicagoWestFacilityId = Guid.Parse("55d7b3a3-cbcf-4c48-bd1a-026f63991f0e");
        private static readonly Guid PosFacilityId = Guid.Parse("ed538235-8eaf-4c05-864f-33550038a1b6");

        /// <summary>
        /// The corporate facility is not part of the TalrodorExtreme facility set.
        /// </summary>
        private static readonly Guid CorporateFacilityId = Guid.Parse("26d024d8-a1f0-4500-8bfa-55c02290f49d");

        /// <summary>
        /// Company id, checked on its own and not part of any facility comparison.
        /// </summary>
        private static readonly Guid TalrodorExtremeCompanyId = Guid.Parse("2bf0c246-689b-496a-b28c-b45aa398aa15");

        /// <summary>
        /// Returns true when the id matches any of the four facility ids above.
        /// </summary>
        public static bool IsTalrodorExtremeFacility(this Guid? facilityId)
        {
            return facilityId == MadisonFacilityId ||
                   facilityId == SolrotraFacilityId ||
                   facilityId == ChicagoWestFacilityId ||
                   facilityId == PosFacilityId;
        }

        /// <summary>
        /// Repeats the same four comparisons as the nullable overload, so any change to the set
        /// must be made in both.
        /// </summary>
        public static bool IsTalrodorExtremeFacility(this Guid facilityId)
        {
            return facilityId == MadisonFacilityId ||
                   facilityId == SolrotraFacilityId ||
                   facilityId == ChicagoWestFacilityId ||
                   facilityId == PosFacilityId;
        }

        /// <summary>
        /// Hands the id to the function, so a call can read left to right: facilityId.Pipe(service.GetGroups).
        /// </summary>
        public static TResult Pipe<TResult>(this Guid value, Func<Guid, TResult> function)
        {
            // The function runs once with the id, and its result or exception goes straight to the
            // caller.
            return function(value);
        }

        /// <summary>
        /// Solrotra is also a member of the extreme set, so this check and
        /// IsTalrodorExtremeFacility both hold for the same id.
        /// </summary>
        public static bool IsSolrotraFacility(this Guid? facilityId)
        {
            return facilityId == SolrotraFacilityId;
        }
        
        public static bool IsSolrotraFacility(this Guid facilityId)
        {
            return facilityId == SolrotraFacilityId;
        }

        public static bool IsMadisonFacility(this Guid? facilityId)
        {
            return facilityId == MadisonFacilityId;
        }

        public static bool IsMadisonFacility(this Guid facilityId)
        {
            return facilityId == MadisonFacilityId;
        }

        public static bool IsChicagoWestFacility(this Guid? facilityId)
        {
            return facilityId == ChicagoWestFacilityId;
        }

        public static bool IsChicagoWestFacility(this Guid facilityId)
        {
            return facilityId == ChicagoWestFacilityId;
        }

        public static bool IsCorporateFacility(this Guid? facilityId)
        {
            return facilityId == CorporateFacilityId;
        }

        public static bool IsCorporateFacility(this Guid facilityId)
        {
            return facilityId == CorporateFacilityId;
        }

        public static bool IsTalrodorExtremeCompany(this Guid? companyId)
        {
            return companyId == TalrodorExtremeCompanyId;
        }

        public static bool IsTalrodorExtremeCompany(this Guid companyId)
        {
            // Casts to Guid? so that the comparison lives in a single overload, unlike the
            // facility checks, which repeat it.
            return IsTalrodorExtremeCompany((Guid?)companyId);
        }
    }
}
