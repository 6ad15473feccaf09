/*
 * Drawer event kinds: opened, cash added and cash removed, numbered 0 to 2.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    public enum DrawerSessionType
    {
        DrawerOpen = 0,
        CashAdded = 1,
        CashRemoved = 2,
    }
}
