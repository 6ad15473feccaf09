/*
 * Holds a player's user name with a kill count.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerMatchupTransportModel
    {
        public string UserName { get; set; }
        public int Kills { get; set; }
    }
}
