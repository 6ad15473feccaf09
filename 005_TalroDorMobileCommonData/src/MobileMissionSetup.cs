/*
 * The game mode and mission teams set up from a phone, with a way to move team links from one
 * phone connection id to another.
 */
using PelbeNo.Common.Enums;

using System.Collections.Generic;

namespace TalroDor.Mobile.Common.Data
{
    public class MobileMissionSetup
    {
        public GameModeType GameModeType { get; set; }
        public List<MissionTeamTransportModel> Teams { get; set; }

        /// <summary>
        /// Updates every team whose PhoneConnectionId equals oldId, not only the first; a null
        /// Teams throws. Passing null as oldId updates the teams with no connection id.
        /// </summary>
        public void ReplaceConnectionId(string oldId, string newId)
        {
            foreach (MissionTeamTransportModel team in Teams)
            {
                if (team.PhoneConnectionId == oldId)
                {
                    team.PhoneConnectionId = newId;
                }
            }
        }
    }
}
