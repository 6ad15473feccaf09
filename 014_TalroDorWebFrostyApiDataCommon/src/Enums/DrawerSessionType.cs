/*
 * Drawer session events: DrawerOpen is 0, CashAdded 1, CashRemoved 2.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum DrawerSessionType
    {
        DrawerOpen = 0,
        CashAdded,
        CashRemoved
    }
}
