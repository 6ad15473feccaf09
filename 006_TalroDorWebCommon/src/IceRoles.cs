/*
 * Defines the application's role names as string constants, comma-joined combinations of those
 * names, and a lookup from a single role name to the IceRole enum. The combinations are built from
 * the single-name constants, so renaming a base role updates every list that contains it. Because
 * they are const, they can be used wherever C# requires a constant expression, such as an
 * attribute argument.
 */
namespace TalroDor.Web.Common
{
	public static class IceRoles
	{
		/// <summary>
		/// Each value is the same text as its member name. GetIceRole matches these exact strings,
		/// so editing one changes which input maps to which IceRole.
		/// </summary>
		public const string Administrator = "Administrator";
		public const string Kiosk = "Kiosk";
		public const string Player = "Player";
		public const string FacilityManager = "FacilityManager";
		public const string FacilityUser = "FacilityUser";
		public const string CompanyOverseer = "CompanyOverseer";
		public const string DashboardUser = "DashboardUser";
		public const string LicenseReportViewer = "LicenseReportViewer";
		public const string Translator = "Translator";
		public const string NewProductRequestor = "NewProductRequestor";
		public const string SurveyViewer = "SurveyViewer";
		public const string OrderCreate = "OrderCreate";
		public const string OrderGet = "OrderGet";
		public const string FacilityUserSessionEdit = "FacilityUserSessionEdit";

		/// <summary>
		/// Combinations are comma-separated with no spaces. For example, this one is
		/// "Player,FacilityUser,CompanyOverseer".
		/// </summary>
		public const string PlayerOrFacilityUserOrCompanyOverseer = Player + "," + FacilityUser + "," + CompanyOverseer;
		public const string AdministratorOrLicenseReportViewer = Administrator + "," + LicenseReportViewer;
		public const string FacilityManagerOrFacilityUser = FacilityManager + "," + FacilityUser;
		public const string FacilityManagerOrFacilityUserSessionEdit = FacilityManager + "," + FacilityUserSessionEdit;
		public const string CompanyOverseerOrFacilityManager = CompanyOverseer + "," + FacilityManager;
		public const string CompanyOverseerOrFacilityManagerOrFacilityUser = CompanyOverseer + "," + FacilityManager + "," + FacilityUser;
		public const string CompanyOverseerOrSurveyViewer = CompanyOverseer + "," + SurveyViewer;
		public const string AdministratorOrCompanyOverseer = Administrator + "," + CompanyOverseer;
		public const string AdministratorOrCompanyOverseerOrFacilityManager = Administrator + "," + CompanyOverseer + "," + FacilityManager;
		public const string AdministratorOrCompanyOverseerOrFacilityManagerOrFacilityUserSessionEdit = Administrator + "," + CompanyOverseer + "," + FacilityManager + "," + FacilityUserSessionEdit;
		public const string AdministratorOrCompanyOverseerOrFacilityManagerOrLicenseReportViewer = Administrator + "," + CompanyOverseer + "," + FacilityManager + "," + LicenseReportViewer;
		public const string AdministratorOrCompanyOverseerOrFacilityManagerOrDashboardUser = Administrator + "," + CompanyOverseer + "," + FacilityManager + "," + DashboardUser;
		public const string AdministratorOrCompanyOverseerOrFacilityManagerOrFacilityUser = Administrator + "," + CompanyOverseer + "," + FacilityManager + "," + FacilityUser;
		public const string AdministratorOrCompanyOverseerOrFacilityManagerOrFacilityUserOrDashboardUser = Administrator + "," + CompanyOverseer + "," + FacilityManager + "," + FacilityUser + "," + DashboardUser;
		public const string AdministratorOrCompanyOverseerOrFacilityManagerOrFacilityUserOrDashboardUserOrLicenseReportViewer = Administrator + "," + CompanyOverseer + "," + FacilityManager + "," + FacilityUser + "," + DashboardUser + "," + LicenseReportViewer;
		public const string AdministratorOrCompanyOverseerOrFacilityManagerOrPlayer = Administrator + "," + CompanyOverseer + "," + FacilityManager + "," + Player;
		public const string AdministratorOrCompanyOverseerOrSurveyViewer = Administrator + "," + CompanyOverseer + "," + SurveyViewer;
		public const string AdministratorOrTranslator = Administrator + "," + Translator;

		// Convert the TalroDor role string to an IceRole value.
		public static IceRole GetIceRole(string role)
		{
			// Matching is exact and case-sensitive. Null, differently cased text, a combined list
			// such as AdministratorOrTranslator, OrderCreate and OrderGet have no arm of their
			// own, so they all give IceRole.NOROLE.
			return (role) switch
			{
				Administrator => IceRole.Administrator,
				Kiosk => IceRole.Kiosk,
				Player => IceRole.Player,
				FacilityManager => IceRole.FacilityManager,
				FacilityUser => IceRole.FacilityUser,
				CompanyOverseer => IceRole.CompanyOverseer,
				DashboardUser => IceRole.DashboardUser,
				LicenseReportViewer => IceRole.LicenseReportViewer,
				Translator => IceRole.Translator,
				NewProductRequestor => IceRole.NewProjectRequestor,
				SurveyViewer => IceRole.SurveyViewer,
				FacilityUserSessionEdit => IceRole.FacilityUserSessionEdit,
				_ => IceRole.NOROLE,
			};
		}
	}
}
