/*
 * Records a respawn event together with its cause.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchEventRespawnTransportModel : MatchEventTransportModel
    {
        public MatchEventRespawnCauseType CauseType { get; set; }
    }
}
