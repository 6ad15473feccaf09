/*
 * Selects which friend icon to show for a player; None is 0.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum PlayerFriendIconDisplay
    {
        None,
        CannotRequest,
        AddFriend,
        ExistingFriend
    }
}
