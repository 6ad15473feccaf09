/*
 * Four icon states for a friend display, with None as 0.
 */
namespace TalroDor.Web.Data.Enums
{
    public enum PlayerFriendIconDisplay
    {
        None = 0,
        CannotRequest = 1,
        AddFriend = 2,
        ExistingFriend = 3,
    }
}
