/*
 * Carries swiped card track data with billing address, zip code and a save-card flag. All
 * properties can be set, or filled in through the four-argument constructor.
 */
namespace TalroDor.Web.Data.TransferModels
{
	public class CreditCardSwipeTransportModel
	{
		public CreditCardSwipeTransportModel() { }

		public CreditCardSwipeTransportModel(string trackData, string address, string zipCode, bool saveCreditCard)
		{
			TrackData = trackData;
			Address = address;
			ZipCode = zipCode;
			SaveCreditCard = saveCreditCard;
		}

		public string TrackData { get; set; }
		public string Address { get; set; }
		public string ZipCode { get; set; }
		public bool SaveCreditCard { get; set; }
	}
}
