/*
 * Counts one game mode type. SetPercentage stores Count over totalCount as a whole-number percent
 * string, dividing by 1 when totalCount is not positive; 3 of 12 gives 25%.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Web.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
    public class GameModeTypeCountTransportModel
    {
        public int Count { get; set; }
        public GameModeType Type { get; set; }
        public string MissionTypeDisplay => Type.OutputDisplayName().ToString();

        public string Percentage { get; set; }

        public void SetPercentage(int totalCount)
        {
            Percentage = ((decimal)Count / (totalCount>0?totalCount:1)).ToString("P0");
        }
    }
}
