/*
 * Maps an IcePageType to a feature component name string for five page types.
 */
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels.Extensions
{
    public static class IcePageTypeExtensions
    {
        public static string ToFeatureComponent(this IcePageType icePageType)
        {
            switch (icePageType)
            {
                case IcePageType.RankedSessionPage:
                    return "SessionManagementPageViewModel";

                case IcePageType.UnrankedSessionPage:
                    return "SessionManagementUnrankedPageViewModel";

                case IcePageType.EquipmentAssignmentPage:
                    return "EquipmentAssignmentPageViewModel";

                case IcePageType.PointOfSalesPage:
                    return "PointOfSales";

                case IcePageType.ShowsPage:
                    return "Shows";
            }

            // Any page type without a case, including undefined enum values, falls out of the
            // switch and gets this name.
            return "BasicFeature";
        }
    }
}
