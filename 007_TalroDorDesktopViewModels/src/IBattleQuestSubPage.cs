/*
 * Lifecycle callbacks for a sub page: load, unload, selection with an optional reselect flag, and
 * deselection.
 */
namespace TalroDor.Desktop.ViewModels
{
    public interface IBattleQuestSubPage
    {
        void PageLoaded();
        void PageUnloaded();
        void PageSelected(bool isReselect = false);
        void PageDeselected();
    }
}
