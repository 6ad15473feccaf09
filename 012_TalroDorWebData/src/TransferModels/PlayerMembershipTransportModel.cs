/*
 * Pairs a Player with a WebPagesMembership for transfer between layers.
 */
namespace TalroDor.Web.Data.TransferModels
{
	using Models;

	public class PlayerMembershipTransportModel
	{
		public Player Player { get; set; }
		public WebPagesMembership Membership { get; set; }
	}
}
