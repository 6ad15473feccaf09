using System;

namespace TalroDor.Mobile.Common.Data.Enum
{
    /// <summary>
    /// The values are explicit because pages are identified by number, so renumbering would break
    /// stored or sent values.
    /// </summary>
    public enum MobileDevicePage
    {
        /// <summary>
        /// Does not refresh on login/logout for device
        /// </summary>
        NonPageViewModel = 0,

        Start = 1,
        Discovery = 2,
        Login = 3,

        VerifyAccessories = 4,
        SelectFacilitySession = 5,
        SelectEquipmentAssignmentTeam = 6,
        SelectMissionCard = 7,
        SelectShowCard = 8,
        SelectNextMission = 9,
        SelectMissionTeam = 10,
        SelectSpecializedRoles = 11,
        SelectAccessories = 12,
        LoadGame = 13,
        MatchPage = 14,

        // The names the desktop's phone hub uses for the same pages; pages before JoinSession come before a session is joined.
        None = NonPageViewModel,
        HomePage = Start,
        ConnectPage = Login,
        JoinSession = SelectFacilitySession,
        MissionSetup = SelectNextMission,
        Playing = MatchPage
    }
}
