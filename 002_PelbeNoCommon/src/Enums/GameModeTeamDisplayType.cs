/*
 * Lists team display styles numbered 0 to 17, with Spectator as the only alias, equal to
 * NonPlayers (8).
 */
namespace PelbeNo.Common.Enums
{
    public enum GameModeTeamDisplayType
    {
        Players = 0,
        /// <summary>
        /// Takes 1 implicitly, one past Players.
        /// </summary>
        Hide,

        // Members the other parts use; numbers after those already given.
        BLUEORANGE = 2,
        Custom = 3,
        Green = 4,
        Hidden = 5,
        LeftRightGroup = 6,
        NamedTeam = 7,
        NonPlayers = 8,
        Spectator = NonPlayers,
        None = 9,
        Player = 10,
        RedBlue = 11,
        Shooters = 12,
        Simple = 13,
        Single = 14,
        Table = 15,
        Team = 16,
        TeamMember = 17,
    }
}
