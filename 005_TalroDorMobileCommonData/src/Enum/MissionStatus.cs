using System;

namespace TalroDor.Mobile.Common.Data.Enum
{
    /// <summary>
    /// The numeric values are fixed explicitly so stored or transmitted values keep their meaning.
    /// </summary>
    public enum MissionStatus
    {
        NotChosen = 0,
        Chosen = 1,
        HasPlayed = 2,

        // The names the desktop's phone hub uses for the same states.
        Setup = NotChosen,
        NoMissionsSelected = NotChosen,
        MissionsSelected = Chosen,
        COMPLETE = HasPlayed
    }
}
