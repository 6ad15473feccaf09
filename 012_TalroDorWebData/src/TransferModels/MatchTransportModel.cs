/*
 * Pairs a Match with a separately supplied player count.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class MatchTransportModel
    {
        public Match Match { get; set; }
        public int PlayerCount { get; set; }
    }
}
