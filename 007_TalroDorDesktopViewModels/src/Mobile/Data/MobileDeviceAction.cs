/*
 * Four actions with values 0 to 3: one get and three updates.
 */
namespace TalroDor.Desktop.ViewModels.Mobile.Data
{
    public enum MobileDeviceAction
    {
        GetEquipmentAssignmentTeams,
        UpdateEquipmentAssignmentTeams,
        UpdateMissionCards,
        UpdateShowCards
    }
}
