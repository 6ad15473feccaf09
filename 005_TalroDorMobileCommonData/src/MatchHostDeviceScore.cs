/*
 * Live match figures for one host device, found by Zigbee address: health, score, kills, deaths,
 * ammo as text, and status flags for several modes.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class MatchHostDeviceScore
    {
        public string ZigbeeAddress { get; set; }
        public int CurrentHealth { get; set; }
        public int MaxHealth { get; set; }
        public double Score { get; set; }
        public int Kills { get; set; }
        public int Deaths { get; set; }
        public string Ammo { get; set; }
        public bool IsEliminated { get; set; }
        public bool IsCarryingFlag { get; set; }
        public bool IsJuggernaut { get; set; }
        public bool IsJohnConnor { get; set; }
        public bool HasCapturedTube { get; set; }
        public bool IsMedic { get; set; }
    }
}
