/*
 * User roles with explicit numbers from 0 to 14, so each member's value is fixed; NOROLE is 0, the
 * value an unset role holds.
 */
namespace TalroDor.Web.Common
{
    public enum IceRole
    {
        NOROLE = 0,
        Player = 1,
        Kiosk = 2,
        IceUser = 3,
        FacilityManager = 4,
        FacilityUser = 5,
        FacilityMarketing = 6,
        CompanyOverseer = 7,
        Administrator = 8,
        DashboardUser = 9,
        Translator = 10,
        NewProjectRequestor = 11,
        LicenseReportViewer = 12,
        SurveyViewer = 13,
        FacilityUserSessionEdit = 14,
    }
}
