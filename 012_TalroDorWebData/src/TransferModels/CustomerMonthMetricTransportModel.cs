/*
 * Counts new and returning customers for one month. Year and month are set at construction, and
 * both counts start at zero.
 */
namespace TalroDor.Web.Data.TransferModels
{
	public class CustomerMonthMetricTransportModel
	{
		public CustomerMonthMetricTransportModel(int year, int month)
		{
			Year = year;
			Month = month;
		}
		public int Year { get; set; }
		public int Month { get; set; }
		public int NewCustomers { get; set; }
		public int ReturnCustomers { get; set; }
	}
}
